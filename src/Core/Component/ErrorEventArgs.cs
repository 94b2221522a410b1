/*
 * Event data that pairs a scheduled command with the exception its run raised. Both values are set
 * once in the constructor and exposed read-only, stored exactly as passed, so a null argument
 * stays null.
 */
using System;

namespace Taldario.Core.Component
{
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// 例外が発生したコマンド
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
        /// 発生した例外
        /// </summary>
        public Exception Exception
        {
            get
            {
                return this._Exception;
            }
        }
        private Exception _Exception = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="command">例外が発生したコマンド</param>
        /// <param name="exception">発生した例外</param>
        public ErrorEventArgs(IScheduleCommand command, Exception exception)
        {
            this._Command = command;
            this._Exception = exception;
        }
    }
}
