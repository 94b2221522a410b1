using System.Data;
using Taldario.Core;

namespace Taldario.Tests
{
    /// <summary>
    /// A caller's record of the table Customer: Id, Name.
    /// </summary>
    internal class TestRecord : IDatabaseRecord
    {
        /// <summary>
        /// Default values describe a new row for the Customer table.
        /// </summary>
        public string TableName { get; set; } = "Customer";
        public string DatabaseKey { get; set; } = "Default";
        public string DatabaseClassName { get; set; } = "";
        public DataRowState Mode { get; set; } = DataRowState.Added;
        /// <summary>
        /// TestTable matches records by this Id for updates and deletes.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }

        public object[] GetValues()
        {
            // Values come out in the order Id, then Name.
            return new object[] { Id, Name };
        }
    }
}
