/*
 * Saves one record to its database by choosing an insert, update or delete from the requested row
 * state, with every statement run at ReadCommitted. The database is found by the record's class
 * name and key, and the table service by the record's table name. Failures of type T are either
 * rethrown or kept in the result, where SQL Server error numbers become constraint flags.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Taldario.Core
{
    public static partial class DatabaseRecordExtensions
    {
        /// <summary>
        /// 指定した保存の種類でデータベースに保存する。
        /// </summary>
        /// <remarks>
        /// inCatchExceptionがfalseの場合、T型の例外は呼び出し元に投げられ、保存処理が中断される。
        /// trueの場合は例外をSaveResult.Exceptionに保持する。
        /// </remarks>
        public static SaveResult<T> Save<T>(this IDatabaseRecord record, DataRowState mode, bool inCatchException)
            where T : Exception
        {
            SaveResult<T> result = new SaveResult<T>();

            try
            {
                IHLinqDatabase database = HLinqDatabases.GetDatabase(record.DatabaseClassName, record.DatabaseKey);
                ITableRecordService service = database[record.TableName];

                // Any other state, such as Unchanged, runs no statement and returns the result
                // untouched.
                switch (mode)
                {
                    case DataRowState.Added:
                        result.AffectedRecordCount = service.Insert(IsolationLevel.ReadCommitted, record);
                        break;
                    case DataRowState.Modified:
                        result.AffectedRecordCount = service.Update(IsolationLevel.ReadCommitted, record);
                        // An update that touches no row is reported as a timestamp conflict rather
                        // than as an error; the same holds for delete below.
                        result.TimeStampConflict = (result.AffectedRecordCount == 0);
                        break;
                    case DataRowState.Deleted:
                        result.AffectedRecordCount = service.Delete(IsolationLevel.ReadCommitted, record);
                        result.TimeStampConflict = (result.AffectedRecordCount == 0);
                        break;
                }
            }
            catch (T ex)
            {
                if (inCatchException == false)
                {
                    // throw; keeps the original stack trace. Exceptions that are not of type T
                    // never reach this catch and always propagate.
                    throw;
                }

                result.Exception = ex;

                SqlException sqlException = (Exception)ex as SqlException;
                if (sqlException != null)
                {
                    // 2627 and 2601 are SQL Server's duplicate-key errors for a unique constraint
                    // and a unique index, and 547 is a constraint conflict such as a foreign key.
                    // Any other number, such as 1205, leaves both flags false.
                    result.UniqueConstraintException = (sqlException.Number == 2627 || sqlException.Number == 2601);
                    result.ForeignKeyException = (sqlException.Number == 547);
                }
            }

            return result;
        }
    }
}
