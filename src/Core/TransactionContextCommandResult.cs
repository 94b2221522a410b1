/*
 * Read-only record of one executed command: the ITransaction it ran for, the IDbCommand itself and
 * the number of rows it affected. All three come from the constructor, and the class has no
 * setters to change them afterwards.
 */
using System.Data;

namespace Taldario.Core
{
    public class TransactionContextCommandResult
    {
        public ITransaction Record
        {
            get
            {
                return _Record;
            }
        }

        public IDbCommand Command
        {
            get
            {
                return _Command;
            }
        }

        public int AffectedRecordCount
        {
            get
            {
                return _AffectedRecordCount;
            }
        }

        private ITransaction _Record = null;
        private IDbCommand _Command = null;
        private int _AffectedRecordCount = -1;

        public TransactionContextCommandResult(ITransaction record, IDbCommand command, int affectedRecordCount)
        {
            _Record = record;
            _Command = command;
            _AffectedRecordCount = affectedRecordCount;
        }
    }
}
