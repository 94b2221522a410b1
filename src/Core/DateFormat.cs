/*
 * Lists all six orders of year, month and day; each member name spells its order.
 */
namespace Taldario.Core
{
    /// <summary>
    /// 年・月・日の並び順
    /// </summary>
    public enum DateFormat
    {
        yyyyMMdd,
        MMddyyyy,
        ddMMyyyy,
        yyyyddMM,
        MMyyyydd,
        ddyyyyMM,
    }
}
