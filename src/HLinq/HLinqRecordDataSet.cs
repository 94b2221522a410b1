/*
 * Holds display and connection settings in a DataSet of three tables. The first row of
 * Configuration supplies seven string settings, among them file names, class names and the
 * connection string. Table, keyed by TableName, holds an enable flag and a display column index
 * for each table; Column, keyed by TableName and ColumnName, holds a constraint type and a
 * multi-line flag. The constructor only creates the empty tables, so rows for Table and Column
 * must exist before LoadCustomFile, which writes values read from an XML file onto rows already
 * present. The getters read these tables and return fixed values when a row is missing.
 */
using System;
using System.Data;
using System.IO;

namespace Taldario.HLinq
{
    public class HLinqRecordDataSet : DataSet
    {
        /// <summary>
        /// First configuration row, or null while the table has no rows. Every setting property
        /// checks it and returns an empty string in that case.
        /// </summary>
        private DataRow ConfigurationRow
        {
            get
            {
                if (Configuration.Rows.Count == 0)
                {
                    return null;
                }
                return Configuration.Rows[0];
            }
        }

        public DataTable Configuration
        {
            get
            {
                return Tables["Configuration"];
            }
        }
        
        public DataTable Table
        {
            get
            {
                return Tables["Table"];
            }
        }

        public DataTable Column
        {
            get
            {
                return Tables["Column"];
            }
        }

        public string SchemaFileName
        {
            get
            {
                if (ConfigurationRow == null)
                {
                    return "";
                }
                // An empty cell holds DBNull.Value, whose ToString gives an empty string, so
                // callers see a blank setting and a missing one the same way.
                return ConfigurationRow["SchemaFileName"].ToString();
            }
        }

        public string MessageFileName
        {
            get
            {
                if (ConfigurationRow == null)
                {
                    return "";
                }
                return ConfigurationRow["MessageFileName"].ToString();
            }
        }

        public string DatabaseDllFileName
        {
            get
            {
                if (ConfigurationRow == null)
                {
                    return "";
                }
                return ConfigurationRow["DatabaseDllFileName"].ToString();
            }
        }

        public string DatabaseClassName
        {
            get
            {
                if (ConfigurationRow == null)
                {
                    return "";
                }
                return ConfigurationRow["DatabaseClassName"].ToString();
            }
        }

        public string ConnectionString
        {
            get
            {
                if (ConfigurationRow == null)
                {
                    return "";
                }
                return ConfigurationRow["ConnectionString"].ToString();
            }
        }

        public string SecurityDllFileName
        {
            get
            {
                if (ConfigurationRow == null)
                {
                    return "";
                }
                return ConfigurationRow["SecurityDllFileName"].ToString();
            }
        }

        public string SecurityClassName
        {
            get
            {
                if (ConfigurationRow == null)
                {
                    return "";
                }
                return ConfigurationRow["SecurityClassName"].ToString();
            }
        }

        public HLinqRecordDataSet()
        {
            DataSetName = "HLinqRecord";
            Initialize();
        }

        private void Initialize()
        {
            DataTable dtConfiguration = null;
            DataTable dtTable = null;
            DataTable dtColumn = null;

            dtConfiguration = new DataTable("Configuration");
            dtConfiguration.Columns.Add("SchemaFileName", typeof(string));
            dtConfiguration.Columns.Add("MessageFileName", typeof(string));
            dtConfiguration.Columns.Add("DatabaseDllFileName", typeof(string));
            dtConfiguration.Columns.Add("DatabaseClassName", typeof(string));
            dtConfiguration.Columns.Add("ConnectionString", typeof(string));
            dtConfiguration.Columns.Add("SecurityDllFileName", typeof(string));
            dtConfiguration.Columns.Add("SecurityClassName", typeof(string));
            Tables.Add(dtConfiguration);

            dtTable = new DataTable("Table");
            dtTable.Columns.Add("TableName", typeof(string));
            dtTable.Columns.Add("Enable", typeof(bool));
            dtTable.Columns.Add("DisplayColumnIndex", typeof(int));
            // The primary key on TableName lets Rows.Find look up a table by name and rejects a
            // second row for the same table.
            dtTable.PrimaryKey = new DataColumn[] { dtTable.Columns[0] }; // TableName
            Tables.Add(dtTable);

            dtColumn = new DataTable("Column");
            dtColumn.Columns.Add("TableName", typeof(string));
            dtColumn.Columns.Add("ColumnName", typeof(string));
            dtColumn.Columns.Add("ConstraintType", typeof(string));
            dtColumn.Columns.Add("MultiLine", typeof(bool));
            // Composite key, so Find takes an object array in TableName, ColumnName order.
            dtColumn.PrimaryKey = new DataColumn[] { dtColumn.Columns[0], dtColumn.Columns[1] }; // TableName, ColumnName
            Tables.Add(dtColumn);
        }

        public void LoadCustomFile(string filePath)
        {
            DataSet dsConfiguration = new DataSet();
            DataTable dtTable = null;
            DataRow drTable = null;
            object[] os = null;

            // A missing file is not an error; the current contents stay as they are.
            if (File.Exists(filePath) == false)
            {
                return;
            }

            // FileShare.ReadWrite allows the read while another process has the file open for
            // writing.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                dsConfiguration.ReadXml(fs);
            }

            dtTable = dsConfiguration.Tables["Configuration"];
            // Configuration is replaced only when the file's table has as many columns as this
            // one. Values are then read by this table's column names from the file's first row
            // only, so the file must use the same names and contain at least one row. Example: a
            // file table with six columns is skipped and the old row stays.
            if (dtTable != null && Configuration.Columns.Count == dtTable.Columns.Count)
            {
                Configuration.Rows.Clear();
                os = new object[dtTable.Columns.Count];
                for (int i = 0; i < dtTable.Columns.Count; i++)
                {
                    os[i] = dtTable.Rows[0][Configuration.Columns[i].ColumnName];
                }
                Configuration.Rows.Add(os);
            }

            dtTable = dsConfiguration.Tables["Table"];
            if (dtTable != null)
            {
                for (int i = 0; i < dtTable.Rows.Count; i++)
                {
                    // Only tables already listed here are updated. File rows naming unknown tables
                    // are skipped, and no rows are added.
                    drTable = Table.Rows.Find(dtTable.Rows[i]["TableName"]);
                    if (drTable != null)
                    {
                        drTable["Enable"] = dtTable.Rows[i]["Enable"];
                        drTable["DisplayColumnIndex"] = dtTable.Rows[i]["DisplayColumnIndex"];
                    }
                }
            }

            dtTable = dsConfiguration.Tables["Column"];
            if (dtTable != null)
            {
                for (int i = 0; i < dtTable.Rows.Count; i++)
                {
                    // Same rule for columns: only existing TableName and ColumnName pairs take new
                    // values.
                    drTable = Column.Rows.Find(new object[] { dtTable.Rows[i]["TableName"], dtTable.Rows[i]["ColumnName"] });
                    if (drTable != null)
                    {
                        drTable["ConstraintType"] = dtTable.Rows[i]["ConstraintType"];
                        drTable["MultiLine"] = dtTable.Rows[i]["MultiLine"];
                    }
                }
            }

            // Marks all rows unchanged, so the loaded values become the baseline and not pending
            // edits.
            AcceptChanges();
        }

        public bool IsEnable(string tableName)
        {
            DataRow row = null;

            row = Table.Rows.Find(tableName);
            // Compares the text ignoring case: a stored bool true prints as True and lowers to
            // true. An empty cell or an unknown table gives false.
            if (row != null && row["Enable"].ToString().ToLower() == "true")
            {
                return true;
            }
            return false;
        }

        public int GetDisplayColumnIndex(string tableName)
        {
            DataRow row = null;

            row = Table.Rows.Find(tableName);
            // DataRow indexers return DBNull.Value, not null, for empty cells, so this check
            // passes for any found row and an empty cell's text goes on to the conversion.
            if (row != null && row["DisplayColumnIndex"] != null)
            {
                // 1 is passed along with the text; it is also the value returned when the table
                // has no row.
                return Core.Cast.ToInt32(row["DisplayColumnIndex"].ToString(), 1);
            }
            return 1;
        }

        public bool IsMultiLine(string tableName, string columnName)
        {
            DataRow row = null;

            row = Column.Rows.Find(new object[] { tableName, columnName });
            // Same pattern as IsEnable: only text equal to true ignoring case counts, and missing
            // rows and empty cells give false.
            if (row != null && row["MultiLine"] != null && row["MultiLine"].ToString().ToLower() == "true")
            {
                return true;
            }
            return false;
        }

        public string GetConstraintType(string tableName, string columnName)
        {
            DataRow row = null;

            row = Column.Rows.Find(new object[] { tableName, columnName });
            // An empty cell gives an empty string through DBNull.ToString, the same result as a
            // missing row.
            if (row != null && row["ConstraintType"] != null)
            {
                return row["ConstraintType"].ToString();
            }
            return "";
        }
    }
}
