/*
 * Mutable holder for a time of day as hour, minute and second, each starting at zero. The setters
 * store any int without a range check, so values such as 25 or -1 are kept as given.
 */
namespace Taldario.Core.Component
{
    /// <summary>
    /// 一日の中の時刻（時・分・秒）
    /// </summary>
    public class Time
    {
        public int Hour
        {
            get { return this._Hour; }
            set { this._Hour = value; }
        }

        public int Minute
        {
            get { return this._Minute; }
            set { this._Minute = value; }
        }

        public int Second
        {
            get { return this._Second; }
            set { this._Second = value; }
        }

        private int _Hour = 0;
        private int _Minute = 0;
        private int _Second = 0;
    }
}
