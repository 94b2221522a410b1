/*
 * Used when no schedule is set: IsExecute returns false for every time, so nothing ever runs.
 */
using System;

namespace Taldario.Core.Component
{
    /// <summary>
    /// スケジュールが設定されていない場合に利用する
    /// </summary>
    public class DefaultSchedule : Taldario.Core.Component.ISchedule
    {
        public bool IsExecute(DateTime time)
        {
            return false;
        }
    }
}
