using System.Data;

namespace Taldario.Core
{
    /// <summary>
    /// テーブル名から空の DataTable を作成するスキーマ
    /// </summary>
    public interface IDataTableSchema
    {
        /// <summary>
        /// 空の DataTable を作成する。存在しないテーブル名の場合は null を返す。
        /// </summary>
        DataTable CreateDataTable(string tableName);
    }
}
