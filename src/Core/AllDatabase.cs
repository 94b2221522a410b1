/*
 * Runs one table operation against every database in a keyed set, either one after another on the
 * calling thread or with one thread per database. Selects read the named table from every database
 * and join the arrays into one list. Inserts, updates and deletes first group the records by their
 * DatabaseKey and send each group only to the database stored under that key. The parallel paths
 * share one pattern: CollectingErrors wraps each thread's work so its exceptions go into a shared
 * list, and JoinAll waits for every thread before throwing them together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

namespace Taldario.Core
{
    public class AllDatabase<T>
        where T : IHLinqDatabase
    {
        /// <summary>
        /// Maps a database key to its database; the same keys are matched against
        /// IDatabaseRecord.DatabaseKey when writing. The constructor stores the dictionary it is
        /// given, not a copy.
        /// </summary>
        private Dictionary<string, T> _Databases = null;
        private bool _AsParallel = false;

        /// <summary>
        /// Sets the mode for the Insert, Update and Delete overloads that take no flag, and starts
        /// as false, so those writes run sequentially until it is set. SelectAll always takes its
        /// mode as an argument.
        /// </summary>
        public bool AsParallel
        {
            get { return _AsParallel; }
            set
            {
                _AsParallel = value;
            }
        }

        public AllDatabase(Dictionary<string, T> inDatabases)
        {
            _Databases = inDatabases;
        }

        /// <summary>
        /// R must be the element type, or a base type of it, of the array SelectAll returns for
        /// this table. For any other array type the as cast gives null and AddRange throws
        /// ArgumentNullException; in parallel mode that error is collected and rethrown inside an
        /// AggregateException.
        /// </summary>
        public List<R> SelectAll<R>(string tableName, bool inAsParallel)
            where R : class
        {
            if (inAsParallel)
            {
                return SelectAsParallel<R>(tableName,
                    (ITableRecordService t) =>
                        t.SelectAll() as R[]
                );
            }
            else
            {
                return SelectAsSequential<R>(tableName,
                    (ITableRecordService t) =>
                        t.SelectAll() as R[]
                );

            }
        }

        /// <summary>
        /// These three overloads read the AsParallel property at the moment of the call.
        /// </summary>
        public void Insert(string tableName, IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            Insert(tableName, AsParallel, isolationLevel, records);
        }
        public void Update(string tableName, IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            Update(tableName, AsParallel, isolationLevel, records);
        }
        public void Delete(string tableName, IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            Delete(tableName, AsParallel, isolationLevel, records);
        }

        /// <summary>
        /// Records go only to the database whose key equals their DatabaseKey, and records whose
        /// key has no database are dropped without error. An empty records array makes no calls at
        /// all.
        /// </summary>
        public void Insert(string tableName, bool inAsParallel, IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            if (inAsParallel)
            {
                ActionAsParallel(tableName,
                    (ITableRecordService t, IDatabaseRecord[] rr) =>
                        t.Insert(isolationLevel, rr)
                    ,
                    records
                );
            }
            else
            {
                ActionAsSequential(tableName,
                    (ITableRecordService t, IDatabaseRecord[] rr) =>
                        t.Insert(isolationLevel, rr)
                    ,
                    records
                );
            }
        }
        public void Update(string tableName, bool inAsParallel, IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            if (inAsParallel)
            {
                ActionAsParallel(tableName,
                    (ITableRecordService t, IDatabaseRecord[] rr) =>
                        t.Update(isolationLevel, rr)
                    ,
                    records
                );
            }
            else
            {
                ActionAsSequential(tableName,
                    (ITableRecordService t, IDatabaseRecord[] rr) =>
                        t.Update(isolationLevel, rr)
                    ,
                    records
                );
            }
        }
        public void Delete(string tableName, bool inAsParallel, IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            if (inAsParallel)
            {
                ActionAsParallel(tableName,
                    (ITableRecordService t, IDatabaseRecord[] rr) =>
                        t.Delete(isolationLevel, rr)
                    ,
                    records
                );
            }
            else
            {
                ActionAsSequential(tableName,
                    (ITableRecordService t, IDatabaseRecord[] rr) =>
                        t.Delete(isolationLevel, rr)
                    ,
                    records
                );
            }
        }

        /// <summary>
        /// Groups records by DatabaseKey and keeps each group in input order. Example: records
        /// r1(A), r2(B), r3(A) give A → [r1, r3] and B → [r2]. A null record throws
        /// NullReferenceException, and a null DatabaseKey makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        private Dictionary<string, List<IDatabaseRecord>> DivideList(params IDatabaseRecord[] records)
        {
            Dictionary<string, List<IDatabaseRecord>> result =
                new Dictionary<string, List<IDatabaseRecord>>();
            List<IDatabaseRecord> rows = null;

            foreach (IDatabaseRecord record in records)
            {
                if (result.ContainsKey(record.DatabaseKey) == false)
                {
                    result[record.DatabaseKey] = new List<IDatabaseRecord>();
                }
                rows = result[record.DatabaseKey];
                rows.Add(record);
            }

            return result;
        }

        private List<R> SelectAsSequential<R>(
            string tableName,
            Func<ITableRecordService, R[]> inFunction
            )
            where R : class
        {
            List<R> result = new List<R>();
            ITableRecordService t = null;

            foreach (T database in _Databases.Values)
            {
                t = database[tableName];
                result.AddRange(inFunction.Invoke(t));
            }

            return result;
        }

        private List<R> SelectAsParallel<R>(
            string tableName,
            Func<ITableRecordService, R[]> inFunction
            )
            where R : class
        {
            List<R> result = new List<R>();
            List<Thread> threads = new List<Thread>();
            List<Exception> errors = new List<Exception>();
            Thread thread = null;

            foreach (T database in _Databases.Values)
            {
                // Declared inside the loop so each thread's closure captures its own service; a
                // variable shared across iterations could be read after the loop had moved on to a
                // later database. The lookup runs on the calling thread, so an error from it
                // reaches the caller directly and not through the error list.
                ITableRecordService t = database[tableName];

                thread = new Thread(CollectingErrors(() =>
                        {
                            // Serializes AddRange because List<T> does not support concurrent
                            // writers. The order in which the databases' rows appear depends on
                            // which thread takes the lock first.
                            lock (result.GetType())
                            {
                                result.AddRange(inFunction.Invoke(t));
                            }
                        },
                        errors
                    ));
                thread.IsBackground = true;
                thread.Start();
                threads.Add(thread);
            }

            // Returns only after every thread has finished. If any thread failed, the rows already
            // gathered are discarded and an AggregateException is thrown.
            JoinAll(threads, errors);

            return result;
        }

        private void ActionAsSequential(
            string tableName,
            Action<ITableRecordService, IDatabaseRecord[]> inAction,
            params IDatabaseRecord[] records
            )
        {
            // Sends one group per key, in the grouping dictionary's order. An exception from one
            // database stops the loop, so later groups are not sent.
            Dictionary<string, List<IDatabaseRecord>> rs = DivideList(records);
            List<IDatabaseRecord> databaseRecords = null;
            IHLinqDatabase database = null;
            ITableRecordService t = null;

            foreach (string key in rs.Keys)
            {
                databaseRecords = rs[key];

                if (_Databases.ContainsKey(key) == false)
                {
                    continue;
                }

                database = _Databases[key];
                t = database[tableName];
                inAction.Invoke(t, databaseRecords.ToArray());
            }
        }

        private void ActionAsParallel(
            string tableName,
            Action<ITableRecordService, IDatabaseRecord[]> inAction,
            params IDatabaseRecord[] records
            )
        {
            Dictionary<string, List<IDatabaseRecord>> rs = DivideList(records);
            IHLinqDatabase database = null;
            List<Thread> threads = new List<Thread>();
            List<Exception> errors = new List<Exception>();
            Thread thread = null;

            foreach (string key in rs.Keys)
            {
                // Declared inside the loop, like t below, so each thread gets its own group and
                // not the last one assigned.
                List<IDatabaseRecord> databaseRecords = rs[key];

                if (_Databases.ContainsKey(key) == false)
                {
                    continue;
                }

                database = _Databases[key];
                ITableRecordService t = database[tableName];

                thread = new Thread(CollectingErrors(() => inAction.Invoke(t, databaseRecords.ToArray()), errors));
                thread.IsBackground = true;
                thread.Start();
                threads.Add(thread);
            }

            // Unlike the sequential path, a failing database does not stop the others: every
            // thread runs to completion, and all collected exceptions are thrown together.
            JoinAll(threads, errors);
        }

        /// <summary>
        /// Wraps work in a ThreadStart that catches any exception and records it, because an
        /// exception escaping a thread started this way would end the process instead of reaching
        /// the caller. The lock stops concurrent Add calls on the shared list from interfering.
        /// </summary>
        private static ThreadStart CollectingErrors(Action work, List<Exception> errors)
        {
            return () =>
            {
                try
                {
                    work.Invoke();
                }
                catch (Exception ex)
                {
                    lock (errors)
                    {
                        errors.Add(ex);
                    }
                }
            };
        }

        /// <summary>
        /// Joins the threads in start order, and each Join blocks until its thread ends. All
        /// threads have therefore finished before errors is read, so no lock is needed there.
        /// Throws only when at least one exception was collected.
        /// </summary>
        private static void JoinAll(List<Thread> threads, List<Exception> errors)
        {
            foreach (Thread started in threads)
            {
                started.Join();
            }
            if (errors.Count > 0)
            {
                throw new AggregateException(errors);
            }
        }
    }
}
