using System;
using Taldario.Core;

namespace Taldario.Extensions
{
	public static class ObjectExtensions
	{
		/// <summary>
		/// 文字列に変換します。null と DBNull は空文字になります。
		/// </summary>
		public static string ToStringOrEmpty(this Object value)
		{
			return Cast.ToStringOrEmpty(value);
		}

		/// <summary>
		/// Int32 に変換します。変換できない場合は既定値を返します。
		/// </summary>
		public static int ToInt32(this Object value, int defaultValue)
		{
			return Cast.ToInt32(value, defaultValue);
		}
	}
}
