/*
 * Extends DateTime and DateTimeOffset with month-boundary and weekday arithmetic, integer packing
 * of dates, and formatting in a DateFormat order of year, month and day. The nth-weekday lookup
 * builds on the first-weekday search, which uses NextDay to step forward to a weekday. Every
 * DateFormat overload gets its date pattern from GetDateFormatString, so a separator or order rule
 * changed there changes them all. Nullable overloads turn null into an empty string before
 * delegating to the non-nullable ones.
 */
using System;
using System.Linq;
using Taldario.Core;

namespace Taldario.Extensions
{
	public static class DateTimeExtensions
	{
		/// <summary>
		/// Printf
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public static string ToString(this DateTime? dateTime, string format)
		{
			// A null value yields an empty string rather than an exception; otherwise format goes
			// straight to the framework ToString.
			if ( dateTime == null )
				return "";
			else
				return dateTime.Value.ToString(format);
		}

		/// <summary>
		/// Printf
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public static string ToString(this DateTimeOffset? dateTime, string format)
		{
			if ( dateTime == null )
				return "";
			else
				return dateTime.Value.ToString(format);
		}

		/// <summary>
		/// その月の第１日目を取得します。
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime FirstDayOfMonth(this DateTime dateTime)
		{
			// Subtracts Day - 1 days, so the time of day and Kind are kept: day 17 at 09:30
			// becomes day 1 at 09:30.
			return dateTime.AddDays(1 - dateTime.Day);
		}

		/// <summary>
		/// その月の第１日目(指定された曜日)を取得します。
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime FirstDayOfMonth(this DateTime dateTime, DayOfWeek dayOfWeek)
		{
			// Unlike the one-argument overload, this result is at midnight, because the year/month
			// overload builds a new DateTime.
			return FirstDayOfMonth(dateTime.Year, dateTime.Month, dayOfWeek);
		}

		/// <summary>
		/// その月の最終日(指定された曜日)を取得します。
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime LastDayOfMonth(this DateTime dateTime, DayOfWeek dayOfWeek)
		{
			var value = LastDayOfMonth(dateTime.Year, dateTime.Month);
			// Steps back 0 to 6 days from the month's last day: with the last day a Thursday (4)
			// and Monday (1) wanted, (4 - 1 + 7) % 7 = 3 days back; the + 7 keeps the dividend
			// non-negative when the target's number is larger.
			return value.AddDays((((int)value.DayOfWeek - (int)dayOfWeek + 7) % 7) * -1);
		}

		public static DateTime FirstDayOfMonth(int year, int month, DayOfWeek dayOfWeek)
		{
			// Starts at midnight on day 1; an invalid year or month throws
			// ArgumentOutOfRangeException from the DateTime constructor.
			DateTime dt = new DateTime(year, month, 1, 0, 0, 0);

			// 最初の１日目が指定した曜日でない場合
			if ( dt.DayOfWeek != dayOfWeek )
			{
				// 指定した最初に来る曜日に移動
				dt = NextDay(dt, dayOfWeek);
			}

			// The result always falls on days 1 to 7 of the month, because NextDay moves at most 6
			// days when the weekdays differ.
			return dt;
		}

		public static DateTime LastDayOfMonth(int year, int month)
		{
			int lastDay = DateTime.DaysInMonth(year, month);

			DateTime dt = new DateTime(year, month, 1, 0, 0, 0);

			// Adds DaysInMonth - 1 to day 1, giving midnight on the last day, e.g. day 29 in a
			// 29-day month.
			return dt.AddDays(lastDay - 1);
		}

		/// <summary>
		/// 指定曜日の次の日付を取得します。
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="dayOfWeek"></param>
		/// <returns></returns>
		public static DateTime NextDay(this DateTime dateTime, DayOfWeek dayOfWeek)
		{
			// Difference of weekday numbers (Sunday 0 to Saturday 6), ranging from -6 to 6.
			int nextOffset = (int)dayOfWeek - (int)dateTime.DayOfWeek;

			// 1 ～ 7 になるようにオフセットを計算
			if ( nextOffset <= 0 )
			{
				// Maps the difference into 1 to 7, so a matching weekday moves a full week ahead
				// rather than returning the same day; from Friday (5) to Monday (1), -4 + 7 = 3
				// days.
				nextOffset += 7;
			}

			return dateTime.AddDays(nextOffset);
		}

		/// <summary>
		/// weekIndex counts occurrences of the weekday from 1, not calendar weeks; the first
		/// occurrence comes from FirstDayOfMonth and each later one is 7 days further.
		/// </summary>
		public static DateTime? DayOfWeekOfMonth(int year, int month, int weekIndex, DayOfWeek dayOfWeek)
		{
			DateTime firstDay = DateTime.MinValue;

			// 指定月の第１週目の指定した曜日
			firstDay = FirstDayOfMonth(year, month, dayOfWeek);

			// オフセットを計算
			// (指定する第number週 - 1) * 7
			// (第１週目 - 1) * 7 = 0
			// (第２週目 - 1) * 7 = 7
			// (第３週目 - 1) * 7 = 14
			// (第４週目 - 1) * 7 = 21 
			// (第５週目 - 1) * 7 = 28
			int addDays = 7 * (weekIndex - 1);

			// 指定月に存在しない日付の場合
			if ( (addDays + firstDay.Day) > DateTime.DaysInMonth(year, month) )
			{
				// Null means the requested occurrence does not exist, e.g. a fifth Monday when the
				// first Monday is day 6: 28 + 6 = 34 exceeds any month length.
				return null;
			}

			return firstDay.AddDays(addDays);
		}

		/// <summary>
		/// yyyymm 形式の 6桁の数値に変換します。 
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static int ToYearMonth(this DateTime dateTime)
		{
			// Packs year and month so month 3 gives a value ending in 03; results compare in
			// calendar order as plain integers.
			return (dateTime.Year * 100) + dateTime.Month;
		}

		/// <summary>
		/// yyyymmdd 形式の数値に変換します。 
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static int ToYearMonthDay(this DateTime dateTime)
		{
			// Same packing with the day in the last two digits, giving eight digits for years 1000
			// and up.
			return (dateTime.Year * 10000) + (dateTime.Month * 100) + (dateTime.Day);
		}
		
		/// <summary>
		/// mmdd 形式の数値に変換します。 
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static int ToMonthDay(this DateTime dateTime)
		{
			// Month times 100 plus day, so month 1 day 5 yields 105, with no leading zero.
			return (dateTime.Month * 100) + (dateTime.Day);
		}

		/// <summary>
		/// The '/' passed here is the custom-format date separator specifier, so the output shows
		/// the current culture's date separator, not necessarily a slash.
		/// </summary>
		public static string ToString(this DateTime datetime, DateFormat dateFormat)
		{
			return ToString(datetime, dateFormat, "/");
		}

		public static string ToString(this DateTime? datetime, DateFormat dateFormat)
		{
			if ( datetime == null )
				return "";

			return ToString(datetime.Value, dateFormat, "/");
		}

		/// <summary>
		/// dateSeparator is placed between the parts as given, so ToString reads any format letters
		/// in it as specifiers.
		/// </summary>
		public static string ToString(this DateTime datetime, DateFormat dateFormat, string dateSeparator)
		{
			return datetime.ToString(GetDateFormatString(dateFormat, dateSeparator));
		}

		public static string ToString(this DateTime? datetime, DateFormat dateFormat, string dateSeparator)
		{
			if ( datetime == null )
				return "";

			return datetime.Value.ToString(GetDateFormatString(dateFormat, dateSeparator));
		}

		public static string ToString(this DateTimeOffset datetime, DateFormat dateFormat)
		{
			return ToString(datetime, dateFormat, "/");
		}

		public static string ToString(this DateTimeOffset? datetime, DateFormat dateFormat)
		{
			if ( datetime == null )
				return "";

			return ToString(datetime.Value, dateFormat, "/");
		}

		public static string ToString(this DateTimeOffset datetime, DateFormat dateFormat, string dateSeparator)
		{
			return datetime.ToString(GetDateFormatString(dateFormat, dateSeparator));
		}

		public static string ToString(this DateTimeOffset? datetime, DateFormat dateFormat, string dateSeparator)
		{
			if ( datetime == null )
				return "";

			return datetime.Value.ToString(GetDateFormatString(dateFormat, dateSeparator));
		}

		/// <summary>
		/// Builds the time pattern inline with the same cases as GetTimeFormatString, except that
		/// an unlisted TimeFormat leaves the time part empty, so the result ends in a space.
		/// </summary>
		public static string ToString(this DateTime datetime, DateFormat dateFormat, string dateSeparator, bool showDayOfWeek, TimeFormat timeFormat, string timeSeparator)
		{
			String dateFormatString = GetDateFormatString(dateFormat, dateSeparator);
			String timeFormatString = "";

			switch ( timeFormat )
			{
			case TimeFormat.hhmmdd:
				timeFormatString = String.Format("HH{0}mm{0}ss", timeSeparator);
				break;

			case TimeFormat.hhmm:
				timeFormatString = String.Format("HH{0}mm", timeSeparator);
				break;
			}

			if ( showDayOfWeek )
			{
				// (ddd) inserts the culture's abbreviated day name right after the date, before
				// the space and time.
				return datetime.ToString(String.Format("{0}(ddd) {1}", dateFormatString, timeFormatString));
			}

			return datetime.ToString(String.Format("{0} {1}", dateFormatString, timeFormatString));
		}

		public static string ToString(this DateTime? datetime, DateFormat dateFormat, string dateSeparator, bool showDayOfWeek, TimeFormat timeFormat, string timeSeparator)
		{
			if ( datetime == null )
				return "";

			return ToString(datetime.Value, dateFormat, dateSeparator, showDayOfWeek, timeFormat, timeSeparator);
		}

		public static string ToString(this DateTimeOffset datetime, DateFormat dateFormat, bool showDayOfWeek, TimeFormat timeFormat)
		{
			// Supplies the '/' and ':' specifiers, which ToString replaces with the current
			// culture's date and time separators.
			return ToString(datetime, dateFormat, "/", showDayOfWeek, timeFormat, ":");
		}

		public static string ToString(this DateTimeOffset? datetime, DateFormat dateFormat, bool showDayOfWeek, TimeFormat timeFormat)
		{
			if ( datetime == null )
				return "";

			return ToString(datetime.Value, dateFormat, "/", showDayOfWeek, timeFormat, ":");
		}

		public static string ToString(this DateTimeOffset datetime, DateFormat dateFormat, string dateSeparator, bool showDayOfWeek, TimeFormat timeFormat, string timeSeparator)
		{
			String dateFormatString = GetDateFormatString(dateFormat, dateSeparator);
			// Unlike the DateTime overload, an unlisted TimeFormat falls back to HH:mm:ss here.
			String timeFormatString = GetTimeFormatString(timeFormat, timeSeparator);

			if ( showDayOfWeek )
			{
				return datetime.ToString(String.Format("{0}(ddd) {1}", dateFormatString, timeFormatString));
			}

			return datetime.ToString(String.Format("{0} {1}", dateFormatString, timeFormatString));
		}

		public static string ToString(this DateTimeOffset? datetime, DateFormat dateFormat, string dateSeparator, bool showDayOfWeek, TimeFormat timeFormat, string timeSeparator)
		{
			if ( datetime == null )
				return "";

			return ToString(datetime.Value, dateFormat, dateSeparator, showDayOfWeek, timeFormat, timeSeparator);
		}

		/// <summary>
		/// Returns a month/day pattern without the year, putting day first exactly when dd precedes
		/// MM in the format's name; unlisted values fall back to MM/dd.
		/// </summary>
		public static string ToMMdd(this DateFormat dateFormat)
		{
			switch ( dateFormat )
			{
			case DateFormat.yyyyMMdd:
				return "MM/dd";

			case DateFormat.MMddyyyy:
				return "MM/dd";

			case DateFormat.ddMMyyyy:
				return "dd/MM";

			case DateFormat.yyyyddMM:
				return "dd/MM";

			case DateFormat.MMyyyydd:
				return "MM/dd";

			case DateFormat.ddyyyyMM:
				return "dd/MM";

			default:
				return "MM/dd";
			}
		}

		/// <summary>
		/// Same day/month choice as ToMMdd, with the abbreviated day name appended after a space.
		/// </summary>
		public static string ToMMdd_ddd(this DateFormat dateFormat)
		{
			switch ( dateFormat )
			{
			case DateFormat.yyyyMMdd:
				return "MM/dd (ddd)";

			case DateFormat.MMddyyyy:
				return "MM/dd (ddd)";

			case DateFormat.ddMMyyyy:
				return "dd/MM (ddd)";

			case DateFormat.yyyyddMM:
				return "dd/MM (ddd)";

			case DateFormat.MMyyyydd:
				return "MM/dd (ddd)";

			case DateFormat.ddyyyyMM:
				return "dd/MM (ddd)";

			default:
				return "MM/dd (ddd)";
			}
		}


		/// <summary>
		/// Returns year, month and day reordered as the format names them, e.g. ddMMyyyy turns (y,
		/// m, d) into [d, m, y].
		/// </summary>
		public static T[] SortYearMonthDay<T>(this DateFormat format, T year, T month, T day)
		{
			// An unlisted format returns this array of three default(T) values.
			T[] result = new T[3];

			switch ( format )
			{
			case DateFormat.yyyyMMdd:
				result = new T[]
				{
					year,
					month,
					day,
				};
				break;

			case DateFormat.yyyyddMM:
				result = new T[]
				{
					year,
					day,
					month,
				};
				break;

			case DateFormat.MMddyyyy:
				result = new T[]
				{
					month,
					day,
					year,
				};
				break;
			case DateFormat.MMyyyydd:

				result = new T[]
				{
					month,
					year,
					day,
				};
				break;
			case DateFormat.ddMMyyyy:

				result = new T[]
				{
					day,
					month,
					year,
				};
				break;
			case DateFormat.ddyyyyMM:

				result = new T[]
				{
					day,
					year,
					month,
				};
				break;
			}

			return result;
		}


		private static String GetDateFormatString(DateFormat dateFormat, String dateSeparator)
		{
			// Separators containing '{' are rejected with ArgumentException; a null separator
			// throws NullReferenceException at Contains.
			if ( dateSeparator.Contains("{") )
			{
				throw new ArgumentException("{ char does not allowed");
			}

			switch ( dateFormat )
			{
			case DateFormat.yyyyMMdd:
				return String.Format( "yyyy{0}MM{0}dd", dateSeparator);

			case DateFormat.MMddyyyy:
				return String.Format("MM{0}dd{0}yyyy", dateSeparator);

			case DateFormat.ddMMyyyy:
				return String.Format("dd{0}MM{0}yyyy", dateSeparator);

			case DateFormat.yyyyddMM:
				return String.Format("yyyy{0}dd{0}MM", dateSeparator);

			case DateFormat.MMyyyydd:
				return String.Format("MM{0}yyyy{0}dd", dateSeparator);

			case DateFormat.ddyyyyMM:
				return String.Format("dd{0}yyyy{0}MM", dateSeparator);

			// Unlisted values ignore dateSeparator and use the fixed yyyy/MM/dd pattern.
			default:
				return "yyyy/MM/dd";
			}
		}


		private static String GetTimeFormatString(TimeFormat timeFormat, String timeSeparator)
		{
			switch ( timeFormat )
			{
			// TimeFormat.hhmmdd yields an hour, minute and second pattern.
			case TimeFormat.hhmmdd:
				return String.Format("HH{0}mm{0}ss", timeSeparator);

			case TimeFormat.hhmm:
				return String.Format("HH{0}mm", timeSeparator);

			default:
				// Unlisted values use ':' regardless of timeSeparator.
				return "HH:mm:ss";
			}
		}
	}
}
