/*
 * Gathers the per-command results of a transaction together with an overall state, which starts as
 * Unknown and converts implicitly to TransactionContextResultState.
 */
using System.Collections.Generic;

namespace Taldario.Core
{
    public class TransactionContextResult
    {
        public TransactionContextResultState State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
            }
        }

        public List<TransactionContextCommandResult> Results
        {
            get
            {
                return _Results;
            }
        }

        public TransactionContextCommandResult this[ITransaction record]
        {
            get 
            {
                // Matches by reference, since == on an interface type compares references. Returns
                // the first match, or null when the record has none.
                return _Results.Find((el) => el.Record == record);
            }
        }

        private TransactionContextResultState _State = TransactionContextResultState.Unknown;
        private List<TransactionContextCommandResult> _Results = new List<TransactionContextCommandResult>();

        public TransactionContextResult()
        {
        }

        /// <summary>
        /// Lets a result be compared or switched on as its state directly; a null result throws
        /// NullReferenceException here.
        /// </summary>
        public static implicit operator TransactionContextResultState(TransactionContextResult result)
        {
            return result.State;
        }
    }
}
