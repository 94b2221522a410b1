/*
 * Compiles delegates from callbacks that build a unary or binary expression over typed parameters.
 * When building or compiling fails, a delegate is still returned. That delegate throws
 * InvalidOperationException with the original message on every call, so the error surfaces when
 * the operation is used rather than when it is created.
 */
using System;
using System.Linq.Expressions;

namespace Taldario.Core
{
    internal static class ExpressionUtil
    {
        public static Func<TArg1, TResult> CreateExpression<TArg1, TResult>(Func<Expression, UnaryExpression> body)
        {
            ParameterExpression inp = Expression.Parameter(typeof(TArg1), "inp");
            try
            {
                return Expression.Lambda<Func<TArg1, TResult>>(body(inp), inp).Compile();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return delegate(TArg1 value) { throw new InvalidOperationException(msg); };
            }
        }

        public static Func<TArg1, TArg2, TResult> CreateExpression<TArg1, TArg2, TResult>(Func<Expression, Expression, BinaryExpression> body)
        {
            return CreateExpression<TArg1, TArg2, TResult>(body, false);
        }

        public static Func<TArg1, TArg2, TResult> CreateExpression<TArg1, TArg2, TResult>(Func<Expression, Expression, BinaryExpression> body, bool castArgsToResultOnFailure)
        {
            ParameterExpression lhs = Expression.Parameter(typeof(TArg1), "lhs");
            ParameterExpression rhs = Expression.Parameter(typeof(TArg2), "rhs");
            try
            {
                try
                {
                    return Expression.Lambda<Func<TArg1, TArg2, TResult>>(body(lhs, rhs), lhs, rhs).Compile();
                }
                catch (InvalidOperationException)
                {
                    // Retry path, e.g. TArg1 int, TArg2 double, TResult double with
                    // Expression.Add: Add(int, double) throws InvalidOperationException, so lhs is
                    // converted to double and Add(double, double) compiles. Only arguments whose
                    // type differs from TResult are converted.
                    if (castArgsToResultOnFailure && (typeof(TArg1) != typeof(TResult) || typeof(TArg2) != typeof(TResult)))
                    {
                        Expression convertedLhs = (typeof(TArg1) != typeof(TResult)) ? (Expression)Expression.Convert(lhs, typeof(TResult)) : (Expression)lhs;
                        Expression convertedRhs = (typeof(TArg2) != typeof(TResult)) ? (Expression)Expression.Convert(rhs, typeof(TResult)) : (Expression)rhs;
                        return Expression.Lambda<Func<TArg1, TArg2, TResult>>(body(convertedLhs, convertedRhs), lhs, rhs).Compile();
                    }
                    else
                    {
                        // Rethrown to the outer catch, which turns it into the throwing delegate;
                        // a failure of the converted retry ends there too.
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return delegate(TArg1 left, TArg2 right) { throw new InvalidOperationException(msg); };
            }
        }
    }
}
