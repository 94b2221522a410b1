/*
 * Checks three pieces of Taldario.Core. StoredProcedureFactory builds a service from a delegate
 * registered under a name. PropertyChangedEventArgsFactory returns one shared instance per
 * property name, including under concurrent calls. TransactionContextResult finds the command
 * result recorded for a given record. The factories are reached through static calls, so a
 * registration stays visible to later calls in the same run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class StoredProcedureFactoryTests
    {
        /// <summary>
        /// Empty implementation, so IsType can show that Create returned what the registered
        /// delegate built.
        /// </summary>
        private class Procedure : IStoredProcedureWcfService
        {
        }

        [Fact]
        public void CreatesWhatWasRegisteredUnderTheName()
        {
            StoredProcedureFactory.Register("GetCustomer", () => new Procedure());

            var first = StoredProcedureFactory.Create("GetCustomer");

            Assert.IsType<Procedure>(first);
            // The delegate runs again on each Create, so two calls give two instances; a name
            // never registered yields null.
            Assert.NotSame(first, StoredProcedureFactory.Create("GetCustomer"));
            Assert.Null(StoredProcedureFactory.Create("Unknown"));
        }

        [Fact]
        public void PropertyChangedEventArgsAreOneInstanceAName()
        {
            var name = PropertyChangedEventArgsFactory.Create("Name");

            Assert.Equal("Name", name.PropertyName);
            // A repeated name returns the cached instance, and a different name gets its own.
            Assert.Same(name, PropertyChangedEventArgsFactory.Create("Name"));
            Assert.NotSame(name, PropertyChangedEventArgsFactory.Create("Age"));
        }

        [Fact]
        public void PropertyChangedEventArgsMadeOnManyThreadsAreStillOneInstanceAName()
        {
            var errors = new List<Exception>();
            // Four threads each build 10000 names that include the thread number, so no name is
            // shared between threads. Each pair of calls must still return one object while the
            // cache is being filled concurrently.
            var threads = Enumerable.Range(0, 4).Select(n => new Thread(() =>
            {
                try
                {
                    for (var i = 0; i < 10000; i++)
                    {
                        var name = "Column" + n + "_" + i;
                        Assert.Same(PropertyChangedEventArgsFactory.Create(name), PropertyChangedEventArgsFactory.Create(name));
                    }
                }
                catch (Exception ex)
                {
                    // An assert failing on a worker thread is not reported by xUnit, so failures
                    // are collected here. The lock is needed because List is not thread-safe, and
                    // the list is checked after every thread has joined.
                    lock (errors)
                    {
                        errors.Add(ex);
                    }
                }
            })).ToList();

            threads.ForEach(t => t.Start());
            // Join blocks until each thread ends, so errors is complete before it is read.
            threads.ForEach(t => t.Join());

            Assert.Empty(errors);
        }

        /// <summary>
        /// Has no Equals override, so each instance is distinct; the indexer is expected to find
        /// only the exact record object passed in.
        /// </summary>
        private class Transaction : ITransaction
        {
        }

        [Fact]
        public void TransactionContextResultFindsTheResultOfARecord()
        {
            var record = new Transaction();
            var result = new TransactionContextResult();
            result.Results.Add(new TransactionContextCommandResult(new Transaction(), null, 0));
            result.Results.Add(new TransactionContextCommandResult(record, null, 2));

            // The second result was added for record with count 2. A fresh Transaction matches
            // neither entry, so the indexer gives null.
            Assert.Equal(2, result[record].AffectedRecordCount);
            Assert.Null(result[new Transaction()]);
            // The result converts implicitly to a state; with these two results the expected state
            // is Unknown.
            TransactionContextResultState state = result;
            Assert.Equal(TransactionContextResultState.Unknown, state);
        }
    }
}
