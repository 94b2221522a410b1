/*
 * Checks the generic arithmetic in Operator, which takes its right operand as the first type
 * argument and converts it into the second. A type pair with no such operation throws
 * InvalidOperationException.
 */
using System;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class OperatorTests
    {
        [Fact]
        public void ComputesOverGenericTypes()
        {
            Assert.Equal(5, Operator<int, int>.Add(2, 3));
            Assert.Equal(-1, Operator<int, int>.Subtract(2, 3));
            // 1.5 times the int 2 computes in double and gives 3.0.
            Assert.Equal(3.0, Operator<int, double>.Multiply(1.5, 2));
            Assert.Equal(0.75, Operator<int, double>.Divide(1.5, 2));
            Assert.Equal(3.0, Operator<int, double>.Convert(3));
            Assert.Equal(7.5m, Operator<int, decimal>.Add(4.5m, 3));
        }

        [Fact]
        public void UnsupportedTypeThrowsInvalidOperationException()
        {
            Assert.Throws<InvalidOperationException>(() => Operator<string, string>.Multiply("a", "b"));
            Assert.Throws<InvalidOperationException>(() => Operator<Guid, int>.Convert(Guid.Empty));
        }
    }
}
