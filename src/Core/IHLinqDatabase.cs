/*
 * Hands out a table's record service by name, which Save then calls.
 */
namespace Taldario.Core
{
    /// <summary>
    /// テーブルごとのサービスを持つデータベース
    /// </summary>
    public interface IHLinqDatabase
    {
        ITableRecordService this[string tableName] { get; }
    }
}
