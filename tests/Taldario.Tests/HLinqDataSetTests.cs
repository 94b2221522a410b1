/*
 * Exercises the schema dataset: version conversion, XML round-tripping and column lookups. A
 * shared builder makes a beta schema with a Customer and a Log table. Conversion must step through
 * V001 before V002, and each step both adds rows or values and changes what the version checks
 * report.
 */
using System;
using System.IO;
using Taldario.HLinq;
using Xunit;

namespace Taldario.Tests
{
    public class HLinqDataSetTests
    {
        /// <summary>
        /// A beta schema: one table with a timestamp column, an Id and a date stamped by the database.
        /// </summary>
        private static HLinqDataSet CreateSchema()
        {
            var schema = HLinqDataSet.CreateInstance();
            schema.Database.AddRow("SqlServer", "Shop", "Shop.Data", "ShopDatabase", "", HLinqDataSet.Version.Beta);
            // The Log table differs from Customer and Audit in its first flag, false here, and
            // only Log is left without a timestamp column after conversion.
            schema.Table.AddRow("Customer", 0, "顧客", true, true, null, "Master", "");
            schema.Table.AddRow("Log", 1, "ログ", false, true, null, "Master", "");
            // Customer's columns have ordinals 1 and 2, so the conversion places the added column
            // at ordinal 3.
            schema.Column.AddRow("Customer", "Id", 1, "ID", "int", null, null, true, false, true, "", true,
                false, null, false, null, true, "Default", "", null, false, null, false, "");
            schema.Column.AddRow("Customer", "UpdatedAt", 2, "更新日時", "datetime", null, null, false, false, false, "", true,
                true, null, true, null, false, "Default", "", null, false, null, false, "");
            schema.Column.AddRow("Log", "Id", 1, "ID", "int", null, null, true, false, true, "", true,
                false, null, false, null, true, "Default", "", null, false, null, false, "");
            return schema;
        }

        [Fact]
        public void ConvertToV001AddsConfigurationAndTheTimeStampColumn()
        {
            var schema = CreateSchema();
            // Audit has no columns at all, so its timestamp column takes ordinal 1.
            schema.Table.AddRow("Audit", 2, "監査", true, true, null, "Master", "");
            Assert.True(schema.IsBetaVersion());

            // The class name comes from the fourth value of the database row.
            schema.ConvertVersion(HLinqDataSet.Version.V001);

            Assert.False(schema.IsBetaVersion());
            Assert.True(schema.IsV001Version());
            Assert.Equal("ShopDatabase", schema.Configuration.ClassName);
            var timeStamp = schema.Column.SelectBy_PrimaryKey("Customer", "TimeStampColumn");
            // Ordinals are compared as doubles, 3.0 rather than 3.
            Assert.Equal(3.0, timeStamp["Ordinal"]);
            Assert.Equal("Timestamp", timeStamp["ColumnType"]);
            Assert.Null(schema.Column.SelectBy_PrimaryKey("Log", "TimeStampColumn"));
            Assert.Equal(1.0, schema.Column.SelectBy_PrimaryKey("Audit", "TimeStampColumn")["Ordinal"]);
        }

        [Fact]
        public void ConvertToV002SetsTheLockOptionAndDatabaseDates()
        {
            var schema = CreateSchema();
            schema.ConvertVersion(HLinqDataSet.Version.V001);

            schema.ConvertVersion(HLinqDataSet.Version.V002);

            Assert.Equal(HLinqDataSet.Version.V002, schema.Configuration.Version);
            // The version checks are exact, so a V002 schema no longer reports V001.
            Assert.False(schema.IsV001Version());
            Assert.Equal("WITH(NOLOCK)", schema.Table.Rows.Find("Customer")["LockOption"]);
            var updatedAt = schema.Column.SelectBy_PrimaryKey("Customer", "UpdatedAt");
            // Only UpdatedAt, the datetime column, gets GETDATE() for insert and update; Id keeps
            // DBNull.
            Assert.Equal("GETDATE()", updatedAt["InsertOption"]);
            Assert.Equal("GETDATE()", updatedAt["UpdateOption"]);
            Assert.Equal(DBNull.Value, schema.Column.SelectBy_PrimaryKey("Customer", "Id")["UpdateOption"]);
        }

        [Fact]
        public void WrittenXmlReadsBackIntoANewInstance()
        {
            var schema = CreateSchema();
            schema.ConvertVersion(HLinqDataSet.Version.V001);
            var xml = new StringWriter();
            schema.WriteXml(xml);

            var read = HLinqDataSet.CreateInstance();
            read.ReadXml(new StringReader(xml.ToString()));

            // The count is three built columns plus Customer's added timestamp column, four in
            // all, with Log still empty.
            Assert.Equal(2, read.Table.Rows.Count);
            Assert.Equal(4, read.Column.Rows.Count);
            Assert.Equal(HLinqDataSet.Version.V001, read.Configuration.Version);
            Assert.Equal("顧客", read.Table.GetAliasName("Customer"));
        }

        [Fact]
        public void ColumnLookupsFollowTheOrdinal()
        {
            var schema = CreateSchema();

            // The rows come back in ordinal order. GetColumnIndex is zero-based, so UpdatedAt at
            // ordinal 2 is index 1, and an unknown column gives -1.
            Assert.Equal(new[] { "Id", "UpdatedAt" }, Array.ConvertAll(schema.Column.SelectBy_TableName("Customer"), r => r["ColumnName"]));
            Assert.Equal(1, schema.Column.GetColumnIndex("Customer", "UpdatedAt"));
            Assert.Equal(-1, schema.Column.GetColumnIndex("Customer", "Name"));
            // A name containing a quote matches no rows rather than failing.
            Assert.Empty(schema.Column.SelectBy_TableName("Customer's"));
            // Index 0 is Id, and selecting by position 1 gives UpdatedAt.
            Assert.Equal(new[] { 0 }, schema.Column.GetPrimaryKeyColumnIndexBy_TableName("Customer"));
            Assert.Equal("UpdatedAt", schema.Column.SelectBy_PrimaryKey("Customer", 1)["ColumnName"]);
            // Both tables share the type name Master, which is listed once.
            Assert.Equal(new[] { "Master" }, schema.Table.GetTableTypeNameList());
        }

        [Fact]
        public void AliasOfAnUnknownTableThrowsArgumentException()
        {
            Assert.Throws<ArgumentException>(() => CreateSchema().Table.GetAliasName("Order"));
        }
    }
}
