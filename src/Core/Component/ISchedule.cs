using System;

namespace Taldario.Core.Component
{
    /// <summary>
    /// 実行スケジュール
    /// </summary>
    public interface ISchedule
    {
        /// <summary>
        /// 指定の日時に実行するかどうか判定する
        /// </summary>
        bool IsExecute(DateTime datetime);
    }
}
