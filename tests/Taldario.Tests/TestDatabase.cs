using System.Collections.Generic;
using Taldario.Core;

namespace Taldario.Tests
{
    /// <summary>
    /// A caller's database: one TestTable a table name, made when first asked for.
    /// </summary>
    internal class TestDatabase : IHLinqDatabase
    {
        public Dictionary<string, TestTable> Tables { get; } = new Dictionary<string, TestTable>();

        public ITableRecordService this[string tableName]
        {
            get { return Table(tableName); }
        }

        public TestTable Table(string tableName)
        {
            if (!Tables.ContainsKey(tableName))
            {
                Tables[tableName] = new TestTable();
            }
            return Tables[tableName];
        }
    }
}
