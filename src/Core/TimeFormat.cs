namespace Taldario.Core
{
    /// <summary>
    /// 時刻の書式
    /// </summary>
    public enum TimeFormat
    {
        /// <summary>
        /// 時・分・秒
        /// </summary>
        hhmmdd,

        /// <summary>
        /// 時・分
        /// </summary>
        hhmm,
    }
}
