/*
 * Checks the copy and read helpers over any IIndexer. Bag is a dictionary-backed indexer that
 * gives null for an absent key, so a key that is never copied reads as null.
 */
using System.Collections.Generic;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class IIndexerExtensionsTests
    {
        private class Bag : IIndexer<string, object>
        {
            private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();

            public object this[string key]
            {
                get { return _Values.ContainsKey(key) ? _Values[key] : null; }
                set { _Values[key] = value; }
            }
        }

        [Fact]
        public void CopyMovesTheNamedKeysOnly()
        {
            var source = new Bag();
            source["id"] = 1;
            source["name"] = "Taro";
            source["age"] = 30;
            var target = new Bag();

            // Only id and name are copied, so age stays null in the target.
            source.Copy(target, "id", "name");

            Assert.Equal(1, target["id"]);
            Assert.Equal("Taro", target["name"]);
            Assert.Null(target["age"]);
        }

        [Fact]
        public void CopyBetweenListsFillsTheMatchingItems()
        {
            var source = new List<Bag> { new Bag(), new Bag() };
            source[0]["id"] = 1;
            source[0]["name"] = "Taro";
            source[1]["id"] = 2;
            source[1]["name"] = "Jiro";
            var target = new List<Bag> { new Bag() };
            target[0]["id"] = 2;

            // Each target item takes name from the source item the predicate matches by id, so the
            // target with id 2 receives the second source's name.
            source.Copy<string, object, Bag>(target, (t, s) => Equals(t["id"], s["id"]), "name");

            Assert.Equal("Jiro", target[0]["name"]);
        }

        [Fact]
        public void ToArrayAndToListReadTheKeysInOrder()
        {
            var source = new Bag();
            source["a"] = 1;
            source["b"] = 2;

            // The values follow the order of the given keys, and the absent key c gives null.
            Assert.Equal(new object[] { 2, 1, null }, source.ToArray("b", "a", "c"));
            Assert.Equal(new List<object> { 1, 2 }, source.ToList("a", "b"));
        }
    }
}
