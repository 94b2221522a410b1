/*
 * Checks Search.Execute, which takes the item list a lookup returns for each word and combines
 * them. When the first argument is true it keeps the items found in every list, and when it is
 * false it unites them. Find is a fixed lookup, so each expected result can be worked out by hand
 * from its lists.
 */
using System.Collections.Generic;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Fixed lists keyed by word; any word not listed gets an empty list.
        /// </summary>
        private static List<int> Find(string word)
        {
            switch (word)
            {
                case "red": return new List<int> { 1, 2, 3, 4 };
                case "round": return new List<int> { 2, 4, 6 };
                case "small": return new List<int> { 4, 2 };
                default: return new List<int>();
            }
        }

        [Fact]
        public void AndSearchKeepsTheCommonItems()
        {
            var result = Search.Execute<int>(true, Find, "red", "round", "small");

            // red {1,2,3,4} ∩ round {2,4,6} ∩ small {4,2} leaves 2 and 4, and the expected order
            // 4, 2 is that of small's list.
            Assert.Equal(new[] { 4, 2 }, result);
        }

        [Fact]
        public void OrSearchUnitesWithoutRepeats()
        {
            var result = Search.Execute<int>(false, Find, "red", "round");

            // red's four items come first, then round adds only 6, because 2 and 4 are already
            // present.
            Assert.Equal(new[] { 1, 2, 3, 4, 6 }, result);
        }

        [Fact]
        public void EmptyWordsAreSkipped()
        {
            // Empty and null words are ignored: with only round left, AND and OR both give round's
            // list. When no word is left, the result is empty, not everything.
            Assert.Equal(new[] { 2, 4, 6 }, Search.Execute<int>(true, Find, "", "round", (string)null));
            Assert.Equal(new[] { 2, 4, 6 }, Search.Execute<int>(false, Find, (string)null, "round", ""));
            Assert.Empty(Search.Execute<int>(true, Find, "", (string)null));
        }

        [Fact]
        public void MatchDecidesWhatIsTheSameItem()
        {
            // The match treats items of equal parity as one item. Red gives 1 (odd) and 2 (even);
            // 3, 4 and all of round then repeat a parity and are dropped.
            var result = Search.Execute<int>(false, Find, (x, y) => x % 2 == y % 2, "red", "round");

            Assert.Equal(new[] { 1, 2 }, result);
        }
    }
}
