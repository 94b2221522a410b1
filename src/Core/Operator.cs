using System;
using System.Text;
using System.Linq.Expressions;

namespace Taldario.Core
{
	/// <summary>
	/// 汎用的な演算を提供します。
	/// </summary>
	/// <typeparam name="TValue">演算対象の型</typeparam>
	/// <typeparam name="TResult">演算結果の型</typeparam>
	public static class Operator<TValue, TResult>
	{
		/// <summary>
		/// 型変換を行うデリゲートを取得します。
		/// </summary>
		public static Func<TValue, TResult> Convert
		{
			get { return Operator<TValue, TResult>.convert; }
		}

		/// <summary>
		/// 型変換を行うデリゲートです。
		/// </summary>
		static readonly Func<TValue, TResult> convert = ExpressionUtil
			.CreateExpression<TValue, TResult>(value => Expression.Convert(value, typeof(TResult)));

		/// <summary>
		/// 加算を行うデリゲートを取得します。
		/// <para>result = left + right</para>
		/// </summary>
		public static Func<TResult, TValue, TResult> Add
		{
			get { return Operator<TValue, TResult>.add; }
		}

		/// <summary>
		/// 加算を行うデリゲートです。
		/// </summary>
		static readonly Func<TResult, TValue, TResult> add = ExpressionUtil
			.CreateExpression<TResult, TValue, TResult>(Expression.Add, true);

		/// <summary>
		/// 減算を行うデリゲートを取得します。
		/// </summary>
		public static Func<TResult, TValue, TResult> Subtract
		{
			get { return Operator<TValue, TResult>.subtract; }
		}

		/// <summary>
		/// 減算を行うデリゲートです。
		/// <para>result = left - right</para>
		/// </summary>
		static readonly Func<TResult, TValue, TResult> subtract = ExpressionUtil
			.CreateExpression<TResult, TValue, TResult>(Expression.Subtract, true);

		/// <summary>
		/// 乗算を行うデリゲートを取得します。
		/// </summary>
		public static Func<TResult, TValue, TResult> Multiply
		{
			get { return Operator<TValue, TResult>.multiply; }
		}

		/// <summary>
		/// 乗算を行うデリゲートです。
		/// <para>result = left * right</para>
		/// </summary>
		static readonly Func<TResult, TValue, TResult> multiply = ExpressionUtil
			.CreateExpression<TResult, TValue, TResult>(Expression.Multiply, true);

		/// <summary>
		/// 除算を行うデリゲートを取得します。
		/// </summary>
		public static Func<TResult, TValue, TResult> Divide
		{
			get { return Operator<TValue, TResult>.divide; }
		}

		/// <summary>
		/// 除算を行うデリゲートです。
		/// <para>result = left / right</para>
		/// </summary>
		static readonly Func<TResult, TValue, TResult> divide = ExpressionUtil
			.CreateExpression<TResult, TValue, TResult>(Expression.Divide, true);
	}

}
