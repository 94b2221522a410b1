/*
 * Application exception whose only constructor takes the message text.
 */
using System;

namespace Taldario.Core
{
    public class NoTableRecordSelectedException : ApplicationException
    {
        public NoTableRecordSelectedException(string message)
            : base(message)
        {
        }
    }
}
