/*
 * Tests AllDatabase, which spreads one table operation over several named databases, here Tokyo
 * and Osaka. xUnit creates a new instance for each test, so both test databases start empty every
 * time. Writes are expected to be routed by each record's DatabaseKey. Reads gather every
 * database's rows for one table, sequentially or in parallel. Results are compared as sorted ids,
 * so the order in which databases answer does not matter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class AllDatabaseTests
    {
        private readonly TestDatabase _Tokyo = new TestDatabase();
        private readonly TestDatabase _Osaka = new TestDatabase();
        private readonly AllDatabase<TestDatabase> _All;

        public AllDatabaseTests()
        {
            _All = new AllDatabase<TestDatabase>(new Dictionary<string, TestDatabase> { { "Tokyo", _Tokyo }, { "Osaka", _Osaka } });
        }

        /// <summary>
        /// Sorting makes the check independent of thread order: Osaka answering first still gives
        /// 1, 2, 3.
        /// </summary>
        private static int[] Ids(IEnumerable<TestRecord> records)
        {
            return records.Select(r => r.Id).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void SelectAllGathersEveryDatabaseSequentialOrParallel()
        {
            _Tokyo.Table("Customer").Records.AddRange(new[] { new TestRecord { Id = 1 }, new TestRecord { Id = 2 } });
            _Osaka.Table("Customer").Records.Add(new TestRecord { Id = 3 });
            _Osaka.Table("Order").Records.Add(new TestRecord { Id = 9 });

            // The boolean picks sequential (false) or parallel (true) reading. Osaka's Order row
            // must not leak into the Customer result.
            Assert.Equal(new[] { 1, 2, 3 }, Ids(_All.SelectAll<TestRecord>("Customer", false)));
            Assert.Equal(new[] { 1, 2, 3 }, Ids(_All.SelectAll<TestRecord>("Customer", true)));
        }

        [Fact]
        public void ParallelSelectAllOverServicesThatAnswerAtOnceNeverThrows()
        {
            _Tokyo.Table("Customer").Records.Add(new TestRecord { Id = 1 });
            _Osaka.Table("Customer").Records.Add(new TestRecord { Id = 2 });

            // Repeated 200 times so threads that finish at the same moment get many chances to
            // collide.
            for (int i = 0; i < 200; i++)
            {
                Assert.Equal(new[] { 1, 2 }, Ids(_All.SelectAll<TestRecord>("Customer", true)));
            }
        }

        [Fact]
        public void InsertRoutesRecordsByDatabaseKeyAndSkipsAnUnknownKey()
        {
            var tokyo = new TestRecord { Id = 1, DatabaseKey = "Tokyo" };
            var osaka = new TestRecord { Id = 2, DatabaseKey = "Osaka" };
            var nagoya = new TestRecord { Id = 3, DatabaseKey = "Nagoya" };

            // Nagoya has no database, so its record is expected to be dropped without an error.
            _All.Insert("Customer", IsolationLevel.Serializable, tokyo, osaka, nagoya);

            Assert.Equal(new[] { tokyo }, _Tokyo.Table("Customer").Records);
            Assert.Equal(new[] { osaka }, _Osaka.Table("Customer").Records);
            // Single also proves Tokyo's service was called exactly once, with the isolation level
            // passed through unchanged.
            Assert.Equal(IsolationLevel.Serializable, _Tokyo.Table("Customer").IsolationLevels.Single());
        }

        [Fact]
        public void ParallelWorkReturnsAfterEveryThreadAndRaisesItsErrors()
        {
            // Tokyo is delayed by 200 ms and Osaka fails. Finding Tokyo's record stored afterwards
            // shows the call waited for every thread before throwing.
            _Tokyo.Table("Customer").Delay = 200;
            var failure = new InvalidOperationException("Osaka is down");
            _Osaka.Table("Customer").Failure = failure;
            var tokyo = new TestRecord { Id = 1, DatabaseKey = "Tokyo" };

            // The overload with the extra true runs the databases in parallel and wraps thread
            // failures in AggregateException.
            var error = Assert.Throws<AggregateException>(() => _All.Insert("Customer", true, IsolationLevel.ReadCommitted,
                tokyo, new TestRecord { Id = 2, DatabaseKey = "Osaka" }));

            Assert.Equal(new[] { tokyo }, _Tokyo.Table("Customer").Records);
            // Exactly one inner exception is expected, the same instance Osaka threw.
            Assert.Same(failure, error.InnerExceptions.Single());
            error = Assert.Throws<AggregateException>(() => _All.SelectAll<TestRecord>("Customer", true));
            Assert.Same(failure, error.InnerExceptions.Single());
        }

        [Fact]
        public void UpdateAndDeleteRouteRecordsByDatabaseKey()
        {
            // Both databases hold a row with id 1, so only routing by DatabaseKey decides which
            // one each call changes.
            _Tokyo.Table("Customer").Records.Add(new TestRecord { Id = 1, Name = "old" });
            _Osaka.Table("Customer").Records.Add(new TestRecord { Id = 1, Name = "old" });

            _All.Update("Customer", IsolationLevel.ReadCommitted, new TestRecord { Id = 1, Name = "new", DatabaseKey = "Tokyo" });
            _All.Delete("Customer", IsolationLevel.ReadCommitted, new TestRecord { Id = 1, DatabaseKey = "Osaka" });

            Assert.Equal("new", _Tokyo.Table("Customer").Records.Single().Name);
            Assert.Empty(_Osaka.Table("Customer").Records);
        }
    }
}
