/*
 * Weekly schedule that holds one daily schedule per weekday and decides whether a moment is due by
 * passing it to the daily schedule for that moment's weekday. Each day starts with its own empty
 * DairySchedule object. The indexer reads or replaces a day by DayOfWeek, the named properties
 * only read, and SetTimes adds one list of times to several days at once. IsExecute passes the
 * full date and time to the chosen day, not just the time of day.
 */
using System;
using System.Collections.Generic;

namespace Taldario.Core.Component
{
    /// <summary>
    /// 週単位で実行スケジュールを管理し、実行に必要なデータを提供する
    /// </summary>
    public class WeeklySchedule : ISchedule
    {
        /// <summary>
        /// 月曜日のスケジュール
        /// </summary>
        public DairySchedule Monday
        {
            get { return this._Monday; }
        }

        /// <summary>
        /// 火曜日のスケジュール
        /// </summary>
        public DairySchedule Tuesday
        {
            get { return this._Tuesday; }
        }

        /// <summary>
        /// 水曜日のスケジュール
        /// </summary>
        public DairySchedule Wedensday
        {
            get { return this._Wednesday; }
        }

        /// <summary>
        /// 木曜日のスケジュール
        /// </summary>
        public DairySchedule Thursday
        {
            get { return this._Thursday; }
        }

        /// <summary>
        /// 金曜日のスケジュール
        /// </summary>
        public DairySchedule Friday
        {
            get { return this._Friday; }
        }

        /// <summary>
        /// 土曜日のスケジュール
        /// </summary>
        public DairySchedule Saturday
        {
            get { return this._Saturday; }
        }

        /// <summary>
        /// 日曜日のスケジュール
        /// </summary>
        public DairySchedule Sunday
        {
            get { return this._Sunday; }
        }

        /// <summary>
        /// Maps a DayOfWeek to its backing field, so this[DayOfWeek.Wednesday] and the Wedensday
        /// property return the same object. The getter hands out the live object, so changes made
        /// to it change this schedule.
        /// </summary>
        public DairySchedule this[DayOfWeek dayOfWeek]
        {
            get
            {
                switch (dayOfWeek)
                {
                    case DayOfWeek.Monday:
                        return this._Monday;
                    case DayOfWeek.Tuesday:
                        return this._Tuesday;
                    case DayOfWeek.Wednesday:
                        return this._Wednesday;
                    case DayOfWeek.Thursday:
                        return this._Thursday;
                    case DayOfWeek.Friday:
                        return this._Friday;
                    case DayOfWeek.Saturday:
                        return this._Saturday;
                    case DayOfWeek.Sunday:
                        return this._Sunday;
                    default:
                        // Only a value outside the seven defined days, such as (DayOfWeek)7,
                        // reaches here and gives null.
                        return null;
                }
            }
            set
            {
                // An undefined DayOfWeek matches no case, so the assignment is silently dropped. A
                // null value is stored as is, and after that IsExecute and SetTimes throw for that
                // day.
                switch (dayOfWeek)
                {
                    case DayOfWeek.Monday:
                        this._Monday = value;
                        break;
                    case DayOfWeek.Tuesday:
                        this._Tuesday = value;
                        break;
                    case DayOfWeek.Wednesday:
                        this._Wednesday = value;
                        break;
                    case DayOfWeek.Thursday:
                        this._Thursday = value;
                        break;
                    case DayOfWeek.Friday:
                        this._Friday = value;
                        break;
                    case DayOfWeek.Saturday:
                        this._Saturday = value;
                        break;
                    case DayOfWeek.Sunday:
                        this._Sunday = value;
                        break;
                }
            }
        }

        /// <summary>
        /// 月曜日のスケジュール
        /// </summary>
        private DairySchedule _Monday = new DairySchedule();

        /// <summary>
        /// 火曜日のスケジュール
        /// </summary>
        private DairySchedule _Tuesday = new DairySchedule();

        /// <summary>
        /// 水曜日のスケジュール
        /// </summary>
        private DairySchedule _Wednesday = new DairySchedule();

        /// <summary>
        /// 木曜日のスケジュール
        /// </summary>
        private DairySchedule _Thursday = new DairySchedule();

        /// <summary>
        /// 金曜日のスケジュール
        /// </summary>
        private DairySchedule _Friday = new DairySchedule();

        /// <summary>
        /// 土曜日のスケジュール
        /// </summary>
        private DairySchedule _Saturday = new DairySchedule();

        /// <summary>
        /// 日曜日のスケジュール
        /// </summary>
        private DairySchedule _Sunday = new DairySchedule();

        /// <summary>
        /// 指定の日時にスケジュールが実行中であるかどうか判定する
        /// </summary>
        /// <param name="datetime">判定したい日時</param>
        /// <returns>判定結果</returns>
        public bool IsExecute(DateTime datetime)
        {
            // Dispatches on the weekday of the given moment. For example, a Tuesday 09:30 value is
            // answered entirely by the Tuesday schedule, whatever the other days contain.
            switch (datetime.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    return this._Monday.IsExecute(datetime);
                case DayOfWeek.Tuesday:
                    return this._Tuesday.IsExecute(datetime);
                case DayOfWeek.Wednesday:
                    return this._Wednesday.IsExecute(datetime);
                case DayOfWeek.Thursday:
                    return this._Thursday.IsExecute(datetime);
                case DayOfWeek.Friday:
                    return this._Friday.IsExecute(datetime);
                case DayOfWeek.Saturday:
                    return this._Saturday.IsExecute(datetime);
                case DayOfWeek.Sunday:
                    return this._Sunday.IsExecute(datetime);
                default:
                    // Reached only for an undefined DayOfWeek, which a DateTime's DayOfWeek never
                    // produces.
                    return false;
            }
        }

        /// <summary>
        /// 複数の曜日にタイムスケジュールを設定する
        /// </summary>
        public void SetTimes(List<Time> times, params DayOfWeek[] dayOfWeeks)
        {
            foreach (var day in dayOfWeeks)
            {
                // AddRange runs once per listed day, so a day named twice gets the times twice,
                // and an empty day list changes nothing.
                this[day].Times.AddRange(times);
            }
            
        }
    }
}
