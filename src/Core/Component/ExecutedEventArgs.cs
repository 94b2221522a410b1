/*
 * Event data naming the scheduled command that has just run; it is set once in the constructor,
 * exposed read-only and stored as passed.
 */
using System;

namespace Taldario.Core.Component
{
    public class ExecutedEventArgs : EventArgs
    {
        /// <summary>
        /// 実行したコマンド
        /// </summary>
        public IScheduleCommand Command
        {
            get
            {
                return this._Command;
            }
        }
        private IScheduleCommand _Command = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="command">実行したコマンド</param>
        public ExecutedEventArgs(IScheduleCommand command)
        {
            this._Command = command;
        }
    }
}
