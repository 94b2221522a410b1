/*
 * Per-table record operations. Each write takes an isolation level and a params array and returns
 * the count of affected rows. Save passes one record at a time and reads a count of zero from
 * update or delete as a timestamp conflict.
 */
using System.Data;

namespace Taldario.Core
{
    /// <summary>
    /// テーブルのレコードを読み書きするサービス
    /// </summary>
    public interface ITableRecordService
    {
        IDatabaseRecord[] SelectAll();

        /// <summary>
        /// レコードを追加し、影響を受けたレコード数を返す。
        /// </summary>
        int Insert(IsolationLevel isolationLevel, params IDatabaseRecord[] records);

        /// <summary>
        /// レコードを更新し、影響を受けたレコード数を返す。
        /// </summary>
        int Update(IsolationLevel isolationLevel, params IDatabaseRecord[] records);

        /// <summary>
        /// レコードを削除し、影響を受けたレコード数を返す。
        /// </summary>
        int Delete(IsolationLevel isolationLevel, params IDatabaseRecord[] records);
    }
}
