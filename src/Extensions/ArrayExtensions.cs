/*
 * Maps every element through the converter into a new array of the same length, keeping the order,
 * by way of Array.ConvertAll.
 */
using System;

namespace Taldario.Extensions
{
	public static class ArrayExtensions
	{
		/// <summary>
		/// 配列の各要素を変換した配列を返します。
		/// </summary>
		public static TResult[] ConvertAll<T, TResult>(this T[] array, Func<T, TResult> converter)
		{
			return Array.ConvertAll(array, el => converter(el));
		}
	}
}
