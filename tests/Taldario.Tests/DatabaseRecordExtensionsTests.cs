/*
 * Tests the record extensions in two groups: data readers built from records through a small
 * schema, and Save against test databases. Each Save test registers its own class name with a
 * Default and a Branch database, and its records point at Branch. A save that reaches the wrong
 * database therefore shows up as an unchanged Branch table. Error handling is checked for rethrown
 * and for kept exceptions, and for the SQL Server error numbers that set the constraint flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class DatabaseRecordExtensionsTests
    {
        /// <summary>
        /// Knows only Customer, with Id then Name columns. Any other name yields null, which the
        /// extensions treat as an unknown table.
        /// </summary>
        private class Schema : IDataTableSchema
        {
            public DataTable CreateDataTable(string tableName)
            {
                if (tableName != "Customer")
                {
                    return null;
                }
                var table = new DataTable(tableName);
                table.Columns.Add("Id", typeof(int));
                table.Columns.Add("Name", typeof(string));
                return table;
            }
        }

        /// <summary>
        /// Reads each row as "id:name", so Id 1 and Name Taro give "1:Taro". Column 0 must hold an
        /// int and column 1 a string.
        /// </summary>
        private static List<string> Names(IDataReader reader)
        {
            var names = new List<string>();
            while (reader.Read())
            {
                names.Add(reader.GetInt32(0) + ":" + reader.GetString(1));
            }
            return names;
        }

        [Fact]
        public void ToDataReaderReadsTheRecordsOfOneTable()
        {
            var records = new[] { new TestRecord { Id = 1, Name = "Taro" }, new TestRecord { Id = 2, Name = "Jiro" } };

            Assert.Equal(new[] { "1:Taro", "2:Jiro" }, Names(records.ToDataReader(new Schema(), "Customer")));
            // Order is unknown to the schema, so the single-table overload returns null instead of
            // a reader.
            Assert.Null(records.ToDataReader(new Schema(), "Order"));
        }

        [Fact]
        public void ToDataReaderPerTableSkipsATableTheSchemaDoesNotKnow()
        {
            // The middle record belongs to Order, which the schema rejects, so skipping it must
            // keep the Customer rows in input order.
            var records = new[]
            {
                new TestRecord { Id = 1, Name = "Taro" },
                new TestRecord { Id = 7, Name = "Pen", TableName = "Order" },
                new TestRecord { Id = 2, Name = "Jiro" },
            };

            var readers = records.ToDataReader(new Schema());

            // A table the schema rejects gets no key at all, not an empty reader.
            Assert.Equal(new[] { "Customer" }, readers.Keys);
            Assert.Equal(new[] { "1:Taro", "2:Jiro" }, Names(readers["Customer"]));
        }

        /// <summary>
        /// HLinqDatabases is filled through a static call, so each test uses its own class name to
        /// keep its registration apart. Default is a second, unused database, and the Customer
        /// table returned belongs to Branch, where the records go.
        /// </summary>
        private static TestTable Register(string className)
        {
            var database = new TestDatabase();
            HLinqDatabases.SetDatabase(className, new Dictionary<string, IHLinqDatabase> { { "Default", new TestDatabase() }, { "Branch", database } });
            return database.Table("Customer");
        }

        private static TestRecord Record(string className, int id, DataRowState mode)
        {
            // Name records the mode, so the stored row shows which operation last wrote it.
            return new TestRecord { Id = id, Name = mode.ToString(), Mode = mode, DatabaseClassName = className, DatabaseKey = "Branch" };
        }

        [Fact]
        public void SaveInsertsUpdatesAndDeletesByMode()
        {
            var table = Register("SaveByMode");

            var inserted = Record("SaveByMode", 1, DataRowState.Added).Save<Exception>();
            Assert.Equal(1, inserted.AffectedRecordCount);
            Assert.Equal("Added", table.Records.Single().Name);

            var updated = Record("SaveByMode", 1, DataRowState.Modified).Save<Exception>();
            Assert.Equal(1, updated.AffectedRecordCount);
            Assert.False(updated.TimeStampConflict);
            Assert.Equal("Modified", table.Records.Single().Name);

            // Unchanged matches no case in Save, so nothing runs and the count stays 0.
            var unchanged = Record("SaveByMode", 1, DataRowState.Unchanged).Save<Exception>();
            Assert.Equal(0, unchanged.AffectedRecordCount);
            Assert.Equal("Modified", table.Records.Single().Name);

            var deleted = Record("SaveByMode", 1, DataRowState.Deleted).Save<Exception>();
            Assert.Equal(1, deleted.AffectedRecordCount);
            Assert.False(deleted.TimeStampConflict);
            Assert.Empty(table.Records);
            // Every call Save made to the service passed ReadCommitted.
            Assert.All(table.IsolationLevels, level => Assert.Equal(IsolationLevel.ReadCommitted, level));
        }

        [Fact]
        public void UpdateOrDeleteThatAffectsNoRecordIsATimeStampConflict()
        {
            Register("SaveConflict");

            // No row with id 5 exists, so both calls affect 0 rows and are flagged as conflicts,
            // with no exception.
            var updated = Record("SaveConflict", 5, DataRowState.Modified).Save<Exception>();
            var deleted = Record("SaveConflict", 5, DataRowState.Deleted).Save<Exception>();

            Assert.True(updated.TimeStampConflict);
            Assert.True(deleted.TimeStampConflict);
            Assert.Null(updated.Exception);
        }

        [Fact]
        public void SaveKeepsTheExceptionOrBreaksOff()
        {
            var failure = new InvalidOperationException("broken");
            Register("SaveFailure").Failure = failure;
            var record = Record("SaveFailure", 1, DataRowState.Added);

            // In kept mode the service's exception is stored as is. It is not a SqlException, so
            // both constraint flags stay false.
            var kept = record.Save<InvalidOperationException>(true);
            Assert.Same(failure, kept.Exception);
            Assert.False(kept.UniqueConstraintException);
            Assert.False(kept.ForeignKeyException);

            // The default overload and an explicit false both rethrow the same instance.
            Assert.Same(failure, Assert.Throws<InvalidOperationException>(() => record.Save<InvalidOperationException>()));
            Assert.Same(failure, Assert.Throws<InvalidOperationException>(() => record.Save<InvalidOperationException>(false)));
            // Catching is limited to T. An InvalidOperationException is not an ArgumentException,
            // so it escapes even with true.
            Assert.Same(failure, Assert.Throws<InvalidOperationException>(() => record.Save<ArgumentException>(true)));
        }
    
        /// <summary>
        /// SqlException has no public constructor: this builds one with the given error number through the
        /// runtime's own internal factory.
        /// </summary>
        private static SqlException SqlError(int number)
        {
            const BindingFlags Internal = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            // GetConstructor and GetMethod return null when no member matches the given signature,
            // which makes the following Invoke throw.
            var error = typeof(SqlError).GetConstructor(Internal, null,
                new[] { typeof(int), typeof(byte), typeof(byte), typeof(string), typeof(string), typeof(string), typeof(int), typeof(Exception) }, null)
                .Invoke(new object[] { number, (byte)0, (byte)16, "server", "error " + number, "procedure", 1, null });
            var errors = (SqlErrorCollection)Activator.CreateInstance(typeof(SqlErrorCollection), true);
            typeof(SqlErrorCollection).GetMethod("Add", Internal).Invoke(errors, new[] { error });
            return (SqlException)typeof(SqlException).GetMethod("CreateException", Internal, null,
                new[] { typeof(SqlErrorCollection), typeof(string) }, null).Invoke(null, new object[] { errors, "11.0" });
        }

        [Fact]
        public void SqlErrorNumbersTellTheConstraintThatFailed()
        {
            var table = Register("SaveSqlError");
            var record = Record("SaveSqlError", 1, DataRowState.Added);

            // 1205 is a number that sets neither flag, showing that other errors leave both false.
            foreach (var number in new[] { 2627, 2601, 547, 1205 })
            {
                table.Failure = SqlError(number);

                // With true, the built SqlException is caught and kept, so its Number can be read
                // back from the result.
                var result = record.Save<SqlException>(true);

                Assert.Equal(number, result.Exception.Number);
                Assert.Equal(number == 2627 || number == 2601, result.UniqueConstraintException);
                Assert.Equal(number == 547, result.ForeignKeyException);
            }
        }
    }
}
