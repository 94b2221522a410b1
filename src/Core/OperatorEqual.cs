/*
 * Compares through EqualityComparer<T>.Default, which handles null and uses IEquatable<T> when
 * present; T is inferred from the arguments.
 */
using System.Collections.Generic;

namespace Taldario.Core
{
    /// <summary>
    /// 型引数を推論できる演算を提供します。
    /// </summary>
    public static class Operator
    {
        /// <summary>
        /// 二つの値が等しいかを判定します。
        /// </summary>
        public static bool Equal<T>(T left, T right)
        {
            return EqualityComparer<T>.Default.Equals(left, right);
        }
    }
}
