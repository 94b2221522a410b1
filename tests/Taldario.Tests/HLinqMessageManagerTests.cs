/*
 * Checks the validation message manager loaded from temporary XML files. A message is looked up by
 * table and column name or by ordinal, and list forms join several messages, each followed by a
 * newline. Custom files and AddMessage change the loaded set. Each test writes its files through
 * Write, and Dispose deletes them after the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class HLinqMessageManagerTests : IDisposable
    {
        private const string Messages = @"<Message>
  <InvalidValueMessageList><TableName>Customer</TableName><ColumnName>Name</ColumnName><Message>名前が不正です</Message><Ordinal>0</Ordinal></InvalidValueMessageList>
  <InvalidValueMessageList><TableName>Customer</TableName><ColumnName>Id</ColumnName><Message>IDが不正です</Message><Ordinal>1</Ordinal></InvalidValueMessageList>
  <InvalidValueMessageList><TableName>Order</TableName><ColumnName>Id</ColumnName><Message>注文IDが不正です</Message><Ordinal>0</Ordinal></InvalidValueMessageList>
</Message>";

        private const string CustomMessages = @"<Message>
  <InvalidValueMessageList><TableName>Customer</TableName><ColumnName>Name</ColumnName><Message>名前を入力してください</Message></InvalidValueMessageList>
  <InvalidValueMessageList><TableName>Customer</TableName><ColumnName>Age</ColumnName><Message>年齢</Message></InvalidValueMessageList>
</Message>";

        /// <summary>
        /// Paths of the temporary files written during one test, deleted in Dispose.
        /// </summary>
        private readonly List<string> _Files = new List<string>();

        private string Write(string xml)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            _Files.Add(path);
            return path;
        }

        public void Dispose()
        {
            _Files.ForEach(File.Delete);
        }

        [Fact]
        public void GetMessageByColumnAndByOrdinal()
        {
            var manager = new HLinqMessageManager(Write(Messages));

            Assert.Equal("名前が不正です", manager.GetMessage("Customer", "Name"));
            // A column or ordinal with no message, including -1, gives an empty string.
            Assert.Equal("", manager.GetMessage("Customer", "Age"));
            Assert.Equal("名前が不正です", manager.GetMessage("Customer", 0));
            Assert.Equal("IDが不正です", manager.GetMessage("Customer", 1));
            Assert.Equal("", manager.GetMessage("Customer", 2));
            Assert.Equal("", manager.GetMessage("Customer", -1));
        }

        [Fact]
        public void GetMessageByListsJoinsInOrdinalOrder()
        {
            var manager = new HLinqMessageManager(Write(Messages));
            var nl = Environment.NewLine;

            // For ordinals the messages follow the list's order, 1 then 0, and the unknown 5 is
            // skipped.
            Assert.Equal("IDが不正です" + nl + "名前が不正です" + nl, manager.GetMessage("Customer", new List<int> { 1, 5, 0 }));
            var failed = new List<ValidationResult> { new ValidationResult { ColumnName = "Id" }, new ValidationResult { ColumnName = "Name" } };
            // For validation results the messages follow the ordinals instead: Name at 0 comes
            // before Id at 1, although the list names Id first.
            Assert.Equal("名前が不正です" + nl + "IDが不正です" + nl, manager.GetMessage("Customer", failed));
            Assert.Equal("", manager.GetMessage("Nothing", failed));
        }

        [Fact]
        public void CustomAndAddedMessages()
        {
            var manager = new HLinqMessageManager(Write(Messages));

            // The custom file replaces Name's message, but its Age entry has no base message and
            // still gives an empty string.
            manager.LoadCustomMessage(Write(CustomMessages));
            // AddMessage adds a column that neither file has.
            manager.AddMessage("Customer", "Mail", "メールが不正です");

            Assert.Equal("名前を入力してください", manager.GetMessage("Customer", "Name"));
            Assert.Equal("", manager.GetMessage("Customer", "Age"));
            Assert.Equal("メールが不正です", manager.GetMessage("Customer", "Mail"));
        }
    }
}
