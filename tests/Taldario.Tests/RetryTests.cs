/*
 * Checks that Retry repeats a failing action up to MaxCount times. ErrorRaised fires only when
 * every try fails, and then it carries each exception in order.
 */
using System;
using System.Collections.Generic;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class RetryTests
    {
        [Fact]
        public void SucceedsOnTheThirdTry()
        {
            var calls = 0;
            var raised = false;
            var retry = new Retry { MaxCount = 5 };
            retry.ErrorRaised += (s, e) => raised = true;

            // The third call succeeds, so no error is raised.
            retry.Execute(() => { calls++; if (calls < 3) throw new InvalidOperationException(); });

            Assert.Equal(3, calls);
            Assert.False(raised);
        }

        [Fact]
        public void ExhaustsMaxCountAndRaisesEveryException()
        {
            var calls = 0;
            List<Exception> raised = null;
            var retry = new Retry { MaxCount = 3 };
            retry.ErrorRaised += (s, e) => raised = e.Info;

            retry.Execute(() => { calls++; throw new InvalidOperationException(calls.ToString()); });

            Assert.Equal(3, calls);
            // All three exceptions reach the handler, in the order of the calls.
            Assert.Equal(new[] { "1", "2", "3" }, raised.ConvertAll(ex => ex.Message));
        }

        [Fact]
        public void StaticFormRetriesAndHandsTheExceptionsOn()
        {
            var calls = 0;
            List<Exception> raised = null;

            Retry.Execute(() => { calls++; throw new InvalidOperationException(); }, 2, (s, e) => raised = e.Info);
            Assert.Equal(2, calls);
            Assert.Equal(2, raised.Count);

            raised = null;
            // The first call succeeds, so the count rises by one and the handler is never called.
            Retry.Execute(() => calls++, 2, (s, e) => raised = e.Info);
            Assert.Equal(3, calls);
            Assert.Null(raised);
        }
    }
}
