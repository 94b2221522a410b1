/*
 * Runs the library once from the command line and prints each result. It cuts a string by byte
 * count, taking the first argument or a built-in sample. It prints a date in day-month-year order
 * and checks two zip code candidates. It then builds a schema data set holding one database, one
 * table and two columns, and converts it step by step. Calls must run in order: V001 comes before
 * V002, and the final reads of the added column row and the table's LockOption depend on both
 * steps having run.
 */
using System;
using System.Data;
using System.Text;
using Taldario.Core;
using Taldario.Extensions;
using Taldario.HLinq;

namespace Taldario.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Shift-JIS from the CodePages provider: Mono's own CP932 decoder breaks LeftB.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            // With no argument the Japanese sample is used, so the byte cut falls among multi-byte
            // characters.
            var text = args.Length > 0 ? args[0] : "東京都千代田区";
            string rest;
            // LeftB takes a 5-byte cut from the front and hands back the part after the cut
            // through rest.
            var left = text.LeftB(5, out rest);
            Console.WriteLine("LeftB(\"{0}\", 5) = \"{1}\", remainder \"{2}\"", text, left, rest);

            var date = new DateTime(2026, 12, 18);
            Console.WriteLine("ToString(ddMMyyyy, \".\") = {0}", date.ToString(DateFormat.ddMMyyyy, "."));

            // Both samples hold the same digits, with the hyphen after the third and after the
            // fourth, so the output shows how its position is judged.
            foreach (var zip in new[] { "100-0001", "1000-001" })
            {
                Console.WriteLine("IsZipCode(\"{0}\") = {1}", zip, Validator.IsZipCode(zip));
            }

            var schema = HLinqDataSet.CreateInstance();
            schema.Database.AddRow("SqlServer", "Shop", "Shop.Data", "ShopDatabase", "", HLinqDataSet.Version.Beta);
            schema.Table.AddRow("Customer", 0, "Customer", true, true, null, "Master", "");
            schema.Column.AddRow("Customer", "Id", 1, "ID", "int", null, null, true, false, true, "", true,
                false, null, false, null, true, "Default", "", null, false, null, false, "");
            schema.Column.AddRow("Customer", "Name", 2, "Name", "nvarchar", 50, null, false, false, false, "", true,
                false, null, false, null, true, "Default", "", null, false, null, false, "");
            Console.WriteLine("Beta: {0}", schema.IsBetaVersion());

            // The two conversion steps are called one by one and in order.
            schema.ConvertVersion(HLinqDataSet.Version.V001);
            schema.ConvertVersion(HLinqDataSet.Version.V002);
            // The lookup is by table name and column name and expects the V002 step to have added
            // this row to Customer.
            DataRow timeStamp = schema.Column.SelectBy_PrimaryKey("Customer", "TimeStampColumn");
            Console.WriteLine("Version: {0}", schema.Configuration.Version);
            Console.WriteLine("Added column: {0}.{1}, ordinal {2}, type {3}",
                timeStamp["TableName"], timeStamp["ColumnName"], timeStamp["Ordinal"], timeStamp["ColumnType"]);
            Console.WriteLine("LockOption: {0}", schema.Table.Rows.Find("Customer")["LockOption"]);
        }
    }
}
