/*
 * Checks that a custom XML file overrides the record settings held in the dataset. Create builds
 * the starting rows, with Customer disabled, no display column index and a Note column of type
 * None. LoadCustom writes the XML to a temporary file, loads it and deletes the file in a finally
 * block even when loading throws. A missing file leaves every setting as it was.
 */
using System.IO;
using Taldario.HLinq;
using Xunit;

namespace Taldario.Tests
{
    public class HLinqRecordDataSetTests
    {
        private const string CustomFile = @"<HLinqRecord>
  <Configuration>
    <SchemaFileName>Shop.xml</SchemaFileName>
    <MessageFileName>Message.xml</MessageFileName>
    <DatabaseDllFileName>Shop.Data.dll</DatabaseDllFileName>
    <DatabaseClassName>ShopDatabase</DatabaseClassName>
    <ConnectionString>Server=(local)</ConnectionString>
    <SecurityDllFileName>Shop.Security.dll</SecurityDllFileName>
    <SecurityClassName>ShopSecurity</SecurityClassName>
  </Configuration>
  <Table>
    <TableName>Customer</TableName>
    <Enable>true</Enable>
    <DisplayColumnIndex>3</DisplayColumnIndex>
  </Table>
  <Column>
    <TableName>Customer</TableName>
    <ColumnName>Note</ColumnName>
    <ConstraintType>Required</ConstraintType>
    <MultiLine>true</MultiLine>
  </Column>
</HLinqRecord>";

        private static HLinqRecordDataSet Create()
        {
            var record = new HLinqRecordDataSet();
            // The null display column index reads back as 1 until a custom file sets one.
            record.Table.Rows.Add("Customer", false, null);
            record.Column.Rows.Add("Customer", "Note", "None", false);
            return record;
        }

        private static HLinqRecordDataSet LoadCustom(string xml)
        {
            var record = Create();
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, xml);
                record.LoadCustomFile(path);
            }
            finally
            {
                File.Delete(path);
            }
            return record;
        }

        [Fact]
        public void CustomFileOverridesTheSettings()
        {
            var record = LoadCustom(CustomFile);

            Assert.Equal("ShopDatabase", record.DatabaseClassName);
            Assert.Equal("Server=(local)", record.ConnectionString);
            Assert.Equal("ShopSecurity", record.SecurityClassName);
            Assert.True(record.IsEnable("Customer"));
            Assert.Equal(3, record.GetDisplayColumnIndex("Customer"));
            Assert.True(record.IsMultiLine("Customer", "Note"));
            Assert.Equal("Required", record.GetConstraintType("Customer", "Note"));
        }

        [Fact]
        public void CustomConfigurationIsReadByNameNotByPosition()
        {
            // The elements are in reverse order, so the values match only if they are read by
            // element name.
            var record = LoadCustom(@"<HLinqRecord>
  <Configuration>
    <ConnectionString>Server=(local)</ConnectionString>
    <SecurityClassName>ShopSecurity</SecurityClassName>
    <SecurityDllFileName>Shop.Security.dll</SecurityDllFileName>
    <DatabaseClassName>ShopDatabase</DatabaseClassName>
    <DatabaseDllFileName>Shop.Data.dll</DatabaseDllFileName>
    <MessageFileName>Message.xml</MessageFileName>
    <SchemaFileName>Shop.xml</SchemaFileName>
  </Configuration>
</HLinqRecord>");

            Assert.Equal("Shop.xml", record.SchemaFileName);
            Assert.Equal("Server=(local)", record.ConnectionString);
        }

        [Fact]
        public void MissingFileChangesNothing()
        {
            var record = Create();

            record.LoadCustomFile(Path.Combine(Path.GetTempPath(), "no-such-HLinqRecord.xml"));

            // With no file loaded the class name is empty, and an unknown column has an empty
            // constraint type.
            Assert.Equal("", record.DatabaseClassName);
            Assert.False(record.IsEnable("Customer"));
            Assert.Equal(1, record.GetDisplayColumnIndex("Customer"));
            Assert.False(record.IsMultiLine("Customer", "Note"));
            Assert.Equal("None", record.GetConstraintType("Customer", "Note"));
            Assert.Equal("", record.GetConstraintType("Customer", "Name"));
        }
    }
}
