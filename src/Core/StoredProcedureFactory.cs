/*
 * Maps a name to a delegate that builds an IStoredProcedureWcfService. Register adds or replaces
 * the delegate under the writer lock. Create looks it up under the reader lock and returns null
 * for an unknown name.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Taldario.Core
{
    public class StoredProcedureFactory
    {
        private static ReaderWriterLock _ReaderWriter = new ReaderWriterLock();

        private static Dictionary<string, Func<IStoredProcedureWcfService>> _constructorList = new Dictionary<string, Func<IStoredProcedureWcfService>>();

        public static IStoredProcedureWcfService Create(string name)
        {
            try
            {
                _ReaderWriter.AcquireReaderLock(Timeout.Infinite);

                if (_constructorList.ContainsKey(name) == false)
                {
                    return null;
                }

                // The delegate runs while the reader lock is held, so a Register call waits until
                // every construction in progress has returned.
                return _constructorList[name].Invoke();
            }
            finally
            {
                _ReaderWriter.ReleaseReaderLock();
            }
        }

        public static void Register(string name, Func<IStoredProcedureWcfService> constructor)
        {
            try
            {
                _ReaderWriter.AcquireWriterLock(Timeout.Infinite);
                _constructorList[name] = constructor;
            }
            finally
            {
                _ReaderWriter.ReleaseWriterLock();
            }
        }
    }
}
