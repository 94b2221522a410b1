/*
 * Checks the list and dictionary helpers. DivideList splits two lists into four parts keyed by
 * DivideResult. FillList returns the padding needed to reach a whole page. The predicate forms of
 * Sort, Add, Replace and Distinct change what gets kept or ordered.
 */
using System;
using System.Collections.Generic;
using Taldario.Core;
using Taldario.Extensions;
using Xunit;

namespace Taldario.Tests
{
    public class ListExtensionsTests
    {
        private class Item
        {
            public int Id;
            public string Name;
        }

        [Fact]
        public void DivideListSplitsOldAndNewItems()
        {
            var result = new List<int> { 1, 2, 3 }.DivideList(new List<int> { 2, 3, 4 });

            // 1 is only in the old list and 4 only in the new one, while 2 and 3 appear under both
            // OldBoth and NewBoth.
            Assert.Equal(new[] { 1 }, result[DivideResult.OldOnly]);
            Assert.Equal(new[] { 2, 3 }, result[DivideResult.OldBoth]);
            Assert.Equal(new[] { 2, 3 }, result[DivideResult.NewBoth]);
            Assert.Equal(new[] { 4 }, result[DivideResult.NewOnly]);
        }

        [Fact]
        public void DivideListWithMatchKeepsEachSidesOwnItems()
        {
            var oldItem = new Item { Id = 1, Name = "old" };
            var newItem = new Item { Id = 1, Name = "new" };

            var result = new List<Item> { oldItem }.DivideList(new List<Item> { newItem }, (x, y) => x.Id == y.Id);

            // The match compares ids only, so OldBoth keeps the old instance and NewBoth the new
            // one.
            Assert.Same(oldItem, result[DivideResult.OldBoth][0]);
            Assert.Same(newItem, result[DivideResult.NewBoth][0]);
            Assert.Empty(result[DivideResult.OldOnly]);
            Assert.Empty(result[DivideResult.NewOnly]);
        }

        [Fact]
        public void FillListPadsToTheNextFullPage()
        {
            var three = new List<Item> { new Item(), new Item(), new Item() };

            // The padding fills to the next multiple of 5: 3 items need 2 and 7 need 3. Full
            // pages, such as 5 or 10 items, need none, and a negative page size gives an empty
            // list.
            Assert.Equal(2, three.FillList(5).Count);
            Assert.Equal(3, new List<Item>(new Item[7]).FillList(5).Count);
            Assert.Empty(new List<Item>(new Item[5]).FillList(5));
            Assert.Empty(new List<Item>(new Item[10]).FillList(5));
            Assert.Empty(three.FillList(-1));
        }

        [Fact]
        public void SortUsesTheNextComparisonOnATie()
        {
            var list = new List<Item>
            {
                new Item { Id = 2, Name = "b" },
                new Item { Id = 1, Name = "b" },
                new Item { Id = 3, Name = "a" },
            };

            // The names put a first; the two b items tie and fall to the id comparison, giving 3,
            // 1, 2.
            list.Sort((x, y) => string.Compare(x.Name, y.Name), (x, y) => x.Id.CompareTo(y.Id));

            Assert.Equal(new[] { 3, 1, 2 }, list.ConvertAll(i => i.Id));
        }

        [Fact]
        public void GetValueGivesTheDefaultForAnAbsentKey()
        {
            var names = new Dictionary<int, string> { { 1, "one" } };
            var counts = new Dictionary<string, int?> { { "a", 3 } };

            Assert.Equal("one", names.GetValue(1));
            // An absent key gives the type's default or the value passed in.
            Assert.Null(names.GetValue(2));
            Assert.Equal("none", names.GetValue(2, "none"));
            // For nullable values the value-type form returns the nullable, null when the key is
            // absent.
            Assert.Equal(3, counts.GetValue<string, int>("a"));
            Assert.Null(counts.GetValue<string, int>("b"));
            Assert.Equal(0, counts.GetValue("b", 0));
        }

        [Fact]
        public void AddReplaceAndDistinctFollowThePredicate()
        {
            var list = new List<int> { 1, 2 };

            // An item is added only when no existing item matches the predicate, so 3 is added and
            // 4 is not, because 2 exists.
            list.Add(3, x => x == 3);
            list.Add(4, x => x == 2);
            list.Replace(20, x => x == 2);

            Assert.Equal(new[] { 1, 20, 3 }, list);
            // Comparing by parity keeps the first odd and the first even item.
            Assert.Equal(new[] { 1, 20 }, new[] { 1, 20, 3, 40 }.Distinct((x, y) => x % 2 == y % 2));
        }
    }
}
