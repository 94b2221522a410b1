/*
 * Looks up validation error messages by table and column, loaded from an XML file into a typed
 * message data set. The constructor reads the base file and keys its InvalidValueMessageList table
 * on its first two columns. LoadCustomMessage can then override message text for keys already
 * present, and AddMessage appends new rows. Lookups go either by the table and column key or by
 * position among a table's rows sorted by Ordinal. The list variants add a new line after each
 * matched message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;

namespace Taldario.Core
{
    /// <summary>
    /// 入力バリエーションチェック
    /// </summary>
    public class HLinqMessageManager
    {
        /// <summary>
        /// Holds the whole loaded set; the GetMessage overloads read the message table from here by
        /// name, not through zDataTable.
        /// </summary>
        private MessageDataSet zDataSet = null;
        /// <summary>
        /// Same table object as the one inside zDataSet, or null when the file has no
        /// InvalidValueMessageList table.
        /// </summary>
        private DataTable zDataTable = null;

        public HLinqMessageManager(string filePath)
        {
            this.zDataSet = new MessageDataSet();
            // FileShare.ReadWrite lets the file be opened even while another process has it open
            // for writing.
            using (System.IO.FileStream FileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                this.zDataSet.ReadXml(FileStream);
            }
            DataTable tbl = this.zDataSet.Tables["InvalidValueMessageList"];

            if (tbl != null)
            {
                // Rows.Find needs a primary key: the first two columns, table name then column
                // name. Setting the key throws if the loaded rows repeat a pair.
                tbl.PrimaryKey = new DataColumn[] { tbl.Columns[0], tbl.Columns[1] };
            }
            this.zDataTable = tbl;
        }

        public void LoadCustomMessage(string filePath)
        {
            DataRow tempRow = null;
            // The custom file is read into a plain DataSet, so its columns are inferred from the
            // XML. Column 2 is taken as the message.
            DataSet customDataSet = new DataSet();
            using (System.IO.FileStream FileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                customDataSet.ReadXml(FileStream);
            }
            DataTable tbl = customDataSet.Tables["InvalidValueMessageList"];

            if (tbl != null)
            {
                for (int rowIndex = 0; rowIndex < tbl.Rows.Count; rowIndex++)
                {
                    // Only pairs already in the base table are overridden. For example, a custom
                    // row for (Customer, Name) replaces that message, but a row for (Customer,
                    // Fax) is dropped if the base has no such pair.
                    tempRow = this.zDataTable.Rows.Find(new object[] { tbl.Rows[rowIndex][0], tbl.Rows[rowIndex][1] });
                    if (tempRow != null)
                    {
                        tempRow[2] = tbl.Rows[rowIndex][2];
                    }
                }
            }

            // AcceptChanges makes the overridden rows the new baseline, so they no longer count as
            // modified.
            this.zDataTable.AcceptChanges();
        }

        public void AddMessage(string tableName, string columnName, string message)
        {
            // Values fill columns in order: table name, column name, message. Further columns keep
            // their defaults, and an existing key pair throws a constraint error.
            this.zDataTable.Rows.Add(new object[] { tableName, columnName, message });
        }

        /// <summary>
        /// テーブル名、カラム名からメッセージを取得します。
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public string GetMessage(string tableName, string columnName)
        {
            DataRow resultDataRow = null;
            resultDataRow = this.zDataSet.Tables["InvalidValueMessageList"].Rows.Find(new object[] { tableName, columnName });
            // A missing key gives an empty string, not null.
            if (resultDataRow == null)
            {
                return "";
            }
            else
            {
                return resultDataRow["Message"].ToString();
            }
        }

        /// <summary>
        /// テーブル名、エラー項目の序数からメッセージを取得します。
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="inColumnOrdinal"></param>
        /// <returns></returns>
        public string GetMessage(string tableName, Int32 inColumnOrdinal)
        {
            DataRow[] resultDataRows = null;

            // Single quotes are doubled so a name such as O'Brien stays one literal in the filter
            // expression; a null name is treated as empty.
            resultDataRows = this.zDataSet.Tables["InvalidValueMessageList"].Select(string.Format("TableName = '{0}'", (tableName ?? "").Replace("'", "''")), "Ordinal asc");

            // inColumnOrdinal is a position in the table's rows sorted by Ordinal, not an Ordinal
            // value. With Ordinals 1, 2 and 5, index 2 gives the row whose Ordinal is 5, while 3
            // or -1 give an empty string.
            if (inColumnOrdinal > -1 && inColumnOrdinal < resultDataRows.Length)
            {
                return resultDataRows[inColumnOrdinal]["Message"].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// テーブル名、エラー項目の序数リストからメッセージを取得します。
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="inColumnOrdinalList"></param>
        /// <returns></returns>
        public string GetMessage(string tableName, List<Int32> inColumnOrdinalList)
        {
            StringBuilder messageBuilder = new StringBuilder();
            DataRow[] resultDataRows = null;

            resultDataRows = this.zDataSet.Tables["InvalidValueMessageList"].Select(string.Format("TableName = '{0}'", (tableName ?? "").Replace("'", "''")), "Ordinal asc");

            // Positions are used in list order and each in-range one appends its message and a new
            // line. A duplicated position repeats its message, and positions out of range are
            // skipped.
            for (int inColumnOrdinalIndex = 0; inColumnOrdinalIndex < inColumnOrdinalList.Count; inColumnOrdinalIndex++)
            {
                if (inColumnOrdinalList[inColumnOrdinalIndex] > -1 && inColumnOrdinalList[inColumnOrdinalIndex] < resultDataRows.Length)
                {
                    messageBuilder.Append(resultDataRows[inColumnOrdinalList[inColumnOrdinalIndex]]["Message"].ToString());
                    messageBuilder.Append(Environment.NewLine);
                }
            }
            return messageBuilder.ToString();
        }


        /// <summary>
        /// テーブル名、検証結果リストからメッセージを取得します。
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="validationResultList"></param>
        /// <returns></returns>
        public string GetMessage(string tableName, List<ValidationResult> validationResultList)
        {
            StringBuilder messageBuilder = new StringBuilder();
            DataRow[] resultDataRows = null;

            resultDataRows = this.zDataSet.Tables["InvalidValueMessageList"].Select(string.Format("TableName = '{0}'", (tableName ?? "").Replace("'", "''")), "Ordinal asc");

            // Output follows the table's Ordinal order, not the list's order. Each message appears
            // at most once even if several results name its column. Column names are matched as
            // exact, case-sensitive strings.
            for (int i = 0; i < resultDataRows.Length; i++)
            {
                if (validationResultList.Exists(v => v.ColumnName == resultDataRows[i]["ColumnName"].ToString()))
                {
                    messageBuilder.Append(resultDataRows[i]["Message"].ToString());
                    messageBuilder.Append(Environment.NewLine);
                }
            }
            return messageBuilder.ToString();
        }

    }
}
