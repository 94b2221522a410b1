namespace Taldario.Core.Component
{
    /// <summary>
    /// スケジュールに従って Scheduler が実行するコマンド
    /// </summary>
    public interface IScheduleCommand
    {
        /// <summary>
        /// 実行スケジュール
        /// </summary>
        ISchedule Schedule { get; }

        /// <summary>
        /// コマンドを実行する
        /// </summary>
        void Execute();
    }
}
