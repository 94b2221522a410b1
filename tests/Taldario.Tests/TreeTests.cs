/*
 * Checks Tree<T>, which walks from a start node through a selector up to a given depth. The
 * selector returns either a list of children or a single parent. The fixture is root with children
 * a and b, and a1 under a. The walk can filter nodes, run an action on each match and test whether
 * a node lies within the depth. Direction reports which kind of selector was given.
 */
using System.Collections.Generic;
using System.Linq;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class TreeTests
    {
        /// <summary>
        /// Minimal node; Add links child and parent both ways so one tree can be walked down or up.
        /// </summary>
        private class Node
        {
            public string Name;
            public Node Parent;
            public List<Node> Children = new List<Node>();

            public Node Add(string name)
            {
                var child = new Node { Name = name, Parent = this };
                Children.Add(child);
                return child;
            }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from this same fresh
        /// tree.
        /// </summary>
        private readonly Node _Root = new Node { Name = "root" };
        private readonly Node _Leaf;

        public TreeTests()
        {
            var a = _Root.Add("a");
            _Root.Add("b");
            _Leaf = a.Add("a1");
        }

        private static string[] Names(IEnumerable<Node> nodes)
        {
            return nodes.Select(n => n.Name).ToArray();
        }

        [Fact]
        public void ChildrenAreCollectedToTheDepthAsked()
        {
            var tree = new Tree<Node>(_Root, n => n.Children);

            Assert.Equal(new[] { "root" }, Names(tree.GetElements(0)));
            // Depth 0 yields only the start node and depth 1 adds its children. At depth 2, a1
            // follows a directly, ahead of b, so the walk is depth-first.
            Assert.Equal(new[] { "root", "a", "b" }, Names(tree.GetElements(1)));
            Assert.Equal(new[] { "root", "a", "a1", "b" }, Names(tree.GetElements(2)));
            Assert.Equal(TreeDirection.Child, tree.Direction);
        }

        [Fact]
        public void ParentsAreCollectedUpToTheRoot()
        {
            var tree = new Tree<Node>(_Leaf, n => n.Parent);

            Assert.Equal(new[] { "a1", "a" }, Names(tree.GetElements(1)));
            // From a1, depth 1 adds its parent a. Depth 5 stops at root, whose Parent is null,
            // without error.
            Assert.Equal(new[] { "a1", "a", "root" }, Names(tree.GetElements(5)));
            Assert.Equal(TreeDirection.Parent, tree.Direction);
        }

        [Fact]
        public void MatchFiltersAndActionRunsOnEachMatch()
        {
            var tree = new Tree<Node>(_Root, n => n.Children);
            var visited = new List<string>();

            // Only nodes named with "a" are returned, and the action runs once per match, skipping
            // root and b.
            var result = tree.GetElements(2, n => n.Name.StartsWith("a"), n => visited.Add(n.Name));

            Assert.Equal(new[] { "a", "a1" }, Names(result));
            Assert.Equal(new[] { "a", "a1" }, visited);

            Assert.Equal(new[] { "root", "a", "a1", "b" }, Names(tree.GetElements(2)));
            // A later call without an action leaves visited unchanged, so the action is not kept
            // on the tree.
            Assert.Equal(new[] { "a", "a1" }, visited);
        }

        [Fact]
        public void HasElementLooksOnlyWithinTheDepth()
        {
            var tree = new Tree<Node>(_Root, n => n.Children);

            // a1 sits two levels below root, so depth 1 misses it. A new node named "a1" is not
            // found because Node has no Equals override.
            Assert.False(tree.HasElement(1, _Leaf));
            Assert.True(tree.HasElement(2, _Leaf));
            Assert.False(tree.HasElement(5, new Node { Name = "a1" }));
        }
    }
}
