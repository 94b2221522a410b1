/*
 * Event data that carries how many commands ran. The count is fixed when the object is built and
 * exposed through a read-only property, so handlers cannot change what the raiser reported.
 */
using System;

namespace Taldario.Core.Component
{
    public class TickedEventArgs : EventArgs
    {
        /// <summary>
        /// 実行したコマンド数
        /// </summary>
        public int ExecutedCommandCount
        {
            get
            {
                return this._ExecutedCommandCount;
            }
        }
        /// <summary>
        /// 実行したコマンド数
        /// </summary>
        private int _ExecutedCommandCount = 0;

        /// <summary>
        /// コンストラクタ 
        /// </summary>
        /// <param name="executedCommandCount">実行したコマンドの数</param>
        public TickedEventArgs(int executedCommandCount)
        {
            // Any int is stored as given, including zero or a negative number; there is no range
            // check.
            this._ExecutedCommandCount = executedCommandCount;
        }
    }
}
