/*
 * Carries the data of an update event for one table: the table name, the affected records and,
 * when the event comes from a removal out of the System.Web cache, the reason for that removal.
 */
using System;
using System.Collections.Generic;
using System.Web.Caching;

namespace Taldario.Core
{
    public class DataSourceUpdateEventArgs :
        EventArgs
    {
        public string TableName
        {
            get
            {
                return _TableName;
            }
        }
        public List<IDatabaseRecord> CacheData
        {
            get
            {
                return _CacheData;
            }
        }
        /// <summary>
        /// Null when built with the two-argument constructor, which lets a handler tell
        /// cache-removal events from the others.
        /// </summary>
        public CacheItemRemovedReason? Reason
        {
            get
            {
                return _Reason;
            }
        }

        private string _TableName = "";
        private List<IDatabaseRecord> _CacheData = null;
        private CacheItemRemovedReason? _Reason = null;
        
        public DataSourceUpdateEventArgs(string tableName, List<IDatabaseRecord> records)
        {
            _TableName = tableName;
            // The list is stored as passed, so the raiser's later changes to it are visible to
            // handlers.
            _CacheData = records;
        }
        public DataSourceUpdateEventArgs(string tableName, List<IDatabaseRecord> records, CacheItemRemovedReason inReason)
        {
            _TableName = tableName;
            _CacheData = records;
            _Reason = inReason;
        }
    }
}
