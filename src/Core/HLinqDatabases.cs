/*
 * Keeps a process-wide registry of databases in two levels: an outer key selects a dictionary that
 * maps database keys to IHLinqDatabase instances. A ReaderWriterLock lets many lookups run at once
 * while SetDatabase gets exclusive access, and both sides wait with no time limit.
 */
using System.Collections.Generic;
using System.Threading;

namespace Taldario.Core
{
    public class HLinqDatabases
    {
        /// <summary>
        /// Database key used by the one-argument GetDatabase.
        /// </summary>
        private static string Default = "Default";
        private static ReaderWriterLock _ReaderWriter = new ReaderWriterLock();

        private static Dictionary<string, Dictionary<string, IHLinqDatabase>> _Databases =
            new Dictionary<string, Dictionary<string, IHLinqDatabase>>();

        /// <summary>
        /// Replaces the whole inner dictionary for the key. The dictionary is stored as given, and
        /// later lookups read that same instance.
        /// </summary>
        public static void SetDatabase(string inClassNameKey, Dictionary<string, IHLinqDatabase> inDatabase)
        {
            try
            {
                _ReaderWriter.AcquireWriterLock(Timeout.Infinite);

                _Databases[inClassNameKey] = inDatabase;
            }
            finally
            {
                _ReaderWriter.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Returns null when either the outer key or its Default entry is missing.
        /// </summary>
        public static IHLinqDatabase GetDatabase(string inClassNameKey)
        {
            try
            {
                _ReaderWriter.AcquireReaderLock(Timeout.Infinite);

                if (_Databases.ContainsKey(inClassNameKey) == false)
                {
                    return null;
                }

                if (_Databases[inClassNameKey].ContainsKey(Default) == false)
                {
                    return null;
                }

                return _Databases[inClassNameKey][Default];
            }
            finally
            {
                _ReaderWriter.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Same two-level lookup with a chosen database key; a missing level also gives null.
        /// </summary>
        public static IHLinqDatabase GetDatabase(string inClassNameKey, string inDatabaseKey)
        {
            try
            {
                _ReaderWriter.AcquireReaderLock(Timeout.Infinite);

                if (_Databases.ContainsKey(inClassNameKey) == false)
                {
                    return null;
                }

                if (_Databases[inClassNameKey].ContainsKey(inDatabaseKey) == false)
                {
                    return null;
                }

                return _Databases[inClassNameKey][inDatabaseKey];
            }
            finally
            {
                _ReaderWriter.ReleaseReaderLock();
            }
        }
    }
}
