/*
 * Describes the outcome of saving records: the number of affected rows, the exception of type T if
 * one occurred, and flags for a timestamp conflict, a unique constraint violation and a foreign
 * key violation. The setters are internal, so only code in this assembly fills it in.
 */
using System;

namespace Taldario.Core
{
    /// <summary>
    /// レコードをデータベースに保存した結果情報
    /// </summary>
    /// <typeparam name="T">保存時に発生した例外型</typeparam>
    public class SaveResult<T>
        where T : Exception
    {
        /// <summary>
        /// 影響を受けたレコード数を取得する。
        /// </summary>
        public int AffectedRecordCount { get; internal set; }

        /// <summary>
        /// 保存時に発生した例外情報を取得する。
        /// </summary>
        public T Exception { get; internal set; }

        /// <summary>
        /// 保存時にタイムスタンプの競合が発生したかを伝える値を取得する。
        /// </summary>
        public bool TimeStampConflict { get; internal set; }

        /// <summary>
        /// 保存時にユニーク制約違反が発生したかを伝える値を取得する。
        /// </summary>
        public bool UniqueConstraintException { get; internal set; }

        /// <summary>
        /// 保存時に外部キー制約違反が発生したかを伝える値を取得する。
        /// </summary>
        public bool ForeignKeyException { get; internal set; }

        /// <summary>
        /// SaveResultクラスのインスタンスを初期化する。
        /// </summary>
        public SaveResult()
        {
            // Starts with zero rows, no exception and every flag false. These equal the type
            // defaults, so the assignments only make the starting state explicit.
            AffectedRecordCount = 0;
            Exception = null;
            TimeStampConflict = false;
            UniqueConstraintException = false;
            ForeignKeyException = false;
        }
    }
}
