/*
 * Builds an empty schema of two tables. InvalidValueMessageList rows hold a table name, a column
 * name, message text and an integer ordinal; RelationText pairs a relation name with a text.
 * Neither table gets a primary key or any rows.
 */
using System.Data;

namespace Taldario.Core
{
    /// <summary>
    /// メッセージ用のDataSet
    /// </summary>
    public class MessageDataSet : DataSet
    {
        public MessageDataSet()
        {
            DataTable dt = null;

            DataSetName = "Message";

            Tables.Add("InvalidValueMessageList");
            dt = Tables["InvalidValueMessageList"];
            dt.Columns.Add("TableName", typeof(string));
            dt.Columns.Add("ColumnName", typeof(string));
            dt.Columns.Add("Message", typeof(string));
            dt.Columns.Add("Ordinal", typeof(int));

            Tables.Add("RelationText");
            dt = Tables["RelationText"];
            dt.Columns.Add("RelationName", typeof(string));
            dt.Columns.Add("Text", typeof(string));
        }
    }
}
