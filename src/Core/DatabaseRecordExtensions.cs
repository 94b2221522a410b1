/*
 * Entry points for saving a record by its own Mode, and for turning records into data readers
 * through a schema that builds empty tables. Both Save overloads end in the three-argument Save of
 * the same partial class. The reader methods add each record's GetValues array as one row, so the
 * array must follow the schema table's column order.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace Taldario.Core
{
    /// <summary>
    /// IDatabaseRecordインターフェイスの拡張機能
    /// </summary>
    public static partial class DatabaseRecordExtensions
    {
        /// <summary>
        /// データベースに保存する。
        /// </summary>
        /// <remarks>
        /// エラーが発生した場合、保存処理が中断される。
        /// </remarks>
        public static SaveResult<T> Save<T>(this IDatabaseRecord records)
            where T : Exception
        {
            // Passing false means an exception of type T is rethrown to the caller.
            return Save<T>(records, false);
        }

        /// <summary>
        /// データベースに保存する。
        /// </summary>
        /// <remarks>
        /// inCatchExceptionがfalseの場合、エラーが発生した場合、保存処理が中断されるが、
        /// trueの場合は保存処理を中断せず、最後まで続ける。
        /// </remarks>
        public static SaveResult<T> Save<T>(this IDatabaseRecord records, bool inCatchException)
            where T : Exception
        {
            // The record's own Mode picks insert, update or delete.
            return Save<T>(records, records.Mode, inCatchException);
        }

        /// <summary>
        /// Puts every record into the named table whatever its own TableName. An unknown table name
        /// returns null instead of a reader.
        /// </summary>
        public static IDataReader ToDataReader(
            this IEnumerable<IDatabaseRecord> records,
            IDataTableSchema schema,
            string tableName
            )
        {
            DataTable dt = schema.CreateDataTable(tableName);

            if (dt == null)
            {
                return null;
            }

            foreach (IDatabaseRecord record in records)
            {
                // Rows.Add with an object array places the values by column position.
                dt.Rows.Add(record.GetValues());
            }

            return dt.CreateDataReader();
        }

        /// <summary>
        /// Groups records by TableName and creates each table once, on first sight. Records whose
        /// table the schema does not know are skipped. A null table is not cached, so the schema is
        /// asked again for each such record.
        /// </summary>
        public static Dictionary<string, IDataReader> ToDataReader(
            this IEnumerable<IDatabaseRecord> records,
            IDataTableSchema schema
            )
        {
            Dictionary<string, IDataReader> result = new Dictionary<string, IDataReader>();
            Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>();
            DataTable dt = null;
            
            foreach (IDatabaseRecord record in records)
            {
                if (tables.ContainsKey(record.TableName))
                {
                    dt = tables[record.TableName];
                }
                else
                {
                    dt = schema.CreateDataTable(record.TableName);
                    if (dt != null)
                    {
                        tables[record.TableName] = dt;
                    }
                }

                if (dt == null)
                {
                    continue;
                }

                dt.Rows.Add(record.GetValues());
            }

            // Readers are made only after every row is added, one per known table. An empty input
            // gives an empty dictionary.
            foreach (string tableName in tables.Keys)
            {
                result[tableName] = tables[tableName].CreateDataReader();
            }
            return result;
        }
    }
}
