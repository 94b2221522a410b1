/*
 * Every write first calls Begin, which logs the isolation level, sleeps for Delay and then throws
 * Failure if it is set. A failing write therefore has logged its level but changed no record.
 * SelectAll throws Failure without logging anything. Tests use this to check the isolation level
 * passed and to simulate slow or failing tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Taldario.Core;

namespace Taldario.Tests
{
    /// <summary>
    /// A caller's table service over a list, matching records by Id.
    /// </summary>
    internal class TestTable : ITableRecordService
    {
        public List<TestRecord> Records { get; } = new List<TestRecord>();
        public List<IsolationLevel> IsolationLevels { get; } = new List<IsolationLevel>();
        public Exception Failure { get; set; }
        /// <summary>
        /// Milliseconds passed to Thread.Sleep on each write; 0 unless set.
        /// </summary>
        public int Delay { get; set; }

        public IDatabaseRecord[] SelectAll()
        {
            if (Failure != null)
            {
                throw Failure;
            }
            return Records.ToArray();
        }

        public int Insert(IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            Begin(isolationLevel);
            // Each record is cast to TestRecord, so any other IDatabaseRecord throws
            // InvalidCastException.
            foreach (TestRecord record in records)
            {
                Records.Add(record);
            }
            // Reports every record passed as inserted, without checking for a duplicate Id.
            return records.Length;
        }

        public int Update(IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            Begin(isolationLevel);
            var count = 0;
            foreach (TestRecord record in records)
            {
                // Only the first record with the same Id is replaced, and unmatched records are
                // skipped uncounted: updating Ids 1 and 9 when only 1 exists returns 1.
                var index = Records.FindIndex(r => r.Id == record.Id);
                if (index > -1)
                {
                    Records[index] = record;
                    count++;
                }
            }
            return count;
        }

        public int Delete(IsolationLevel isolationLevel, params IDatabaseRecord[] records)
        {
            Begin(isolationLevel);
            var count = 0;
            foreach (TestRecord record in records)
            {
                // RemoveAll drops every record sharing the Id, so two inserted with Id 3 make one
                // delete count 2.
                count += Records.RemoveAll(r => r.Id == record.Id);
            }
            return count;
        }

        private void Begin(IsolationLevel isolationLevel)
        {
            // The level is logged before the failure check, so a throwing call still shows which
            // level it was given.
            IsolationLevels.Add(isolationLevel);
            Thread.Sleep(Delay);
            if (Failure != null)
            {
                throw Failure;
            }
        }
    }
}
