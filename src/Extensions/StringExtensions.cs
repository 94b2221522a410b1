/*
 * Adds string helpers for digit filtering, character-count and delimiter-based slicing, and
 * Shift-JIS byte-length work. LeftB, RightB, MidB and LengthB all encode through one shared static
 * Shift-JIS Encoding, so byte counts treat half-width characters as one byte and full-width ones
 * as two. LeftB and RightB decode a byte slice, then compare it with the same number of source
 * characters to detect a double-byte character split at the cut; they drop that character and
 * report the rest through remainingString.
 */
using System;
using System.Text;

namespace Taldario.Extensions
{
	public static class StringExtensions
	{
		/// <summary>
		/// 数字以外の文字列を取り除きます。
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string RemoveNonNumeric(this string value)
		{
			if ( String.IsNullOrEmpty(value) )
			{
				return "";
			}

			// Buffer sized for the case where every character is kept; count tracks how many were
			// copied.
			var chars = new char[value.Length];
			int count = 0;
			foreach ( var c in value )
			{
				// Char.IsNumber accepts any Unicode number, including full-width digits and
				// characters such as Roman numerals, not just 0-9.
				if ( Char.IsNumber(c) )
				{
					chars[count++] = c;
				}
			}

			if ( count == 0 )
			{
				return String.Empty;
			}
			else if ( chars.Length != count )
			{
				return new String(chars, 0, count);
			}

			// When nothing was removed, the original instance is returned.
			return value;
		}

		/// <summary>
		/// 文字列の左端から指定した文字数を返します。
		/// </summary>
		/// <param name="value"> 対象となる文字列を指定します。 </param>
		/// <param name="length"> 0以上の値で、返す文字数を指定します。 </param>
		/// <returns></returns>
		public static string Left(this string value, int length)
		{
			if ( length < 0 )
			{
				throw new ArgumentException();
			}

			// A null value throws NullReferenceException here; a length at or beyond the string's
			// length returns it unchanged.
			if ( value.Length > length )
			{
				return value.Substring(0, length);
			}

			return value;
		}

		/// <summary>
		/// 文字列の右端から指定した文字数を返します。
		/// </summary>
		/// <param name="value"> 対象となる文字列を指定します。 </param>
		/// <param name="length"> 0以上の値で、返す文字数を指定します。 </param>
		/// <returns></returns>
		public static string Right(this string value, int length)
		{
			if ( length < 0 )
			{
				throw new ArgumentException();
			}

			if ( value.Length > length )
			{
				// Takes the last length characters, e.g. "abcde" with 2 starts at index 3, giving
				// "de".
				return value.Substring(value.Length - length, length);
			}

			return value;
		}

		/// <summary>
		/// 指定された開始文字列と終了文字列の間に囲まれた文字列を取り出します。
		/// </summary>
		/// <param name="value"></param>
		/// <param name="startDelimiter"></param>
		/// <param name="endDelimiter"></param>
		/// <returns></returns> 
		public static string Extract(this string value, string startDelimiter, string endDelimiter)
		{
			// Defaults to a case-insensitive search and Empty when the end delimiter is missing.
			return Extract(value, startDelimiter, endDelimiter, false, false);
		}

		/// <summary>
		/// 指定された開始文字列と終了文字列の間に囲まれた文字列を取り出します。
		/// </summary>
		/// <param name="value"></param>
		/// <param name="startDelimiter"></param>
		/// <param name="endDelimiter"></param>
		/// <param name="caseSensitive"></param>
		/// <returns></returns> 
		public static string Extract(this string value, string startDelimiter, string endDelimiter, bool caseSensitive)
		{
			return Extract(value, startDelimiter, endDelimiter, caseSensitive, false);
		}

		/// <summary>
		/// 指定された開始文字列と終了文字列の間に囲まれた文字列を取り出します。
		/// </summary>
		/// <param name="value"> 抽出元の文字列を指定します。 </param>
		/// <param name="startDelimiter"> 抽出を開始する位置を示す文字列を指定します。 </param>
		/// <param name="endDelimiter"> 抽出を終了する位置を示す文字列を指定します。 </param>
		/// <param name="caseSensitive"> 大文字小文字を区別するかどうかを指定します。 </param>
		/// <param name="allowMissingEndDelimiter"> 対象となる抽出文字列里出来る取得文字列が存在しなかった時の動作を指定します。 false:返却文字列で常に Empty を返す。 true:抽出開始文字列存在すれば、Substringにより、切り出した文字列を返す。</param>
		/// <returns></returns> 
		public static string Extract(this string value, string startDelimiter, string endDelimiter, bool caseSensitive, bool allowMissingEndDelimiter)
		{
			if ( String.IsNullOrEmpty(value) )
				return String.Empty;

			int s_idx = 0;
			// The end search starts after the start delimiter, so the two cannot overlap; the
			// case-sensitive branch uses the culture-sensitive IndexOf(string), the other an
			// ordinal ignore-case comparison.
			int e_idx = 0;

			// 大文字小文字を区別する場合
			if ( caseSensitive )
			{
				// 開始文字列の位置を取得
				s_idx = value.IndexOf(startDelimiter);

				// 開始文字列が存在しない場合
				if ( s_idx == -1 )
					return String.Empty;

				// 終了文字列の位置を取得
				e_idx = value.IndexOf(endDelimiter, s_idx + startDelimiter.Length);
			}
			else
			{
				// 開始文字列の位置を取得
				s_idx = value.IndexOf(startDelimiter, 0, value.Length, StringComparison.OrdinalIgnoreCase);

				// 開始文字列が存在しない場合
				if ( s_idx == -1 )
					return String.Empty;

				// 終了文字列の位置を取得
				e_idx = value.IndexOf(endDelimiter, s_idx + startDelimiter.Length, StringComparison.OrdinalIgnoreCase);
			}

			if ( allowMissingEndDelimiter && e_idx == -1 )
			{
				// Returns everything after the start delimiter when no end delimiter follows it.
				return value.Substring(s_idx + startDelimiter.Length);
			}
			else if ( s_idx > -1 && e_idx > -1 )
			{
				// Takes the text between the delimiters: for "a[bc]d" with "[" and "]", s_idx is 1
				// and e_idx 4, so Substring(2, 2) gives "bc".
				return value.Substring(s_idx + startDelimiter.Length, e_idx - s_idx - startDelimiter.Length);
			}

			// Reached when the end delimiter is missing and allowMissingEndDelimiter is false.
			return String.Empty;
		}

		public static string PadZero(this Object value, int charCount)
		{
			// PadLeft only widens, so text already charCount long or longer comes back as is; text
			// "7" with 3 becomes "007".
			return value.ToStringOrEmpty().PadLeft(charCount, '0');
		}


		public static String LeftB(this String s, Int32 byteLength)
		{
			String remain = String.Empty;

			return LeftB(s, byteLength, out remain);
		}


		public static string LeftB(this string s, int byteLength, out String remainingString)
		{
			remainingString = String.Empty;

			if ( String.IsNullOrEmpty(s) )
			{
				// Null or empty input is returned as given, so null stays null.
				return s;
			}

			if ( byteLength < 0 )
			{
				return String.Empty;
			}
			else if ( byteLength == 0 )
			{
				// A zero byte length returns the whole string, not an empty one.
				return s;
			}

			int allLength = _enShiftJis.GetByteCount(s);

			if ( byteLength >= allLength )
			{
				// 文字列指定バイト長が全長と同じか大きい場合は、文字列全体を返す
				return s;
			}
			else
			{
				var array = _enShiftJis.GetBytes(s);

				// Decodes the first byteLength bytes; when the cut falls after the first byte of a
				// double-byte character, that stray byte decodes to a character that differs from
				// the source.
				string ret = _enShiftJis.GetString(array, 0, byteLength);

				// The bytes after the cut form remainingString; it is recomputed below when a
				// character was split.
				remainingString = _enShiftJis.GetString(array, byteLength, array.Length - byteLength);

				int realCount = ret.Length;

				// Takes as many source characters as were decoded, so the two can be compared
				// character by character.
				string realLeft = s.Substring(0, realCount);

				// 通常、文字列と実際の部分文字列は一致する
				if ( ret.CompareTo(realLeft) == 0 )
				{
					// 一致したら、実際の部分文字列を返す
					return ret;
				}

				// 00-1F、7F～A0、E040～FCFFが制御文字の領域で、UTF-16 の場合 00-1F や 7F 等は \s で空白扱いで置き換わる
				// 真ん中で切れるので SJIS で再変換すると 8140 で全角空白で置き換わる場合が出てくる
				// 以上の理由によりバイト列の比較は出来ない

				char[] decodedChars = ret.ToCharArray();
				char[] sourceChars = realLeft.ToCharArray();

				// Only the last character can be split, so only it is compared: for "aあ" (3 bytes)
				// and byteLength 2, ret is "a" plus a stray character while realLeft is "aあ", so
				// the result is "a" and remainingString, decoded from byte 1, is "あ".
				if ( decodedChars[sourceChars.Length - 1].CompareTo(sourceChars[sourceChars.Length - 1]) != 0 )
				{
					// 指定した文字数で切った文字列と最後の文字が異なる
					// 例えば "あ" という全角文字を途中で切って半角文字にした場合、
					// 出力文字列の "あ" は "半"、".(0x8F)" に置き換わるが、
					// そうなると、比較文字列が "あ" になっても再計算して、
					// 出力文字列が "半." になってしまう。
					remainingString = _enShiftJis.GetString(array, byteLength - 1, array.Length - (byteLength - 1));

					// 置き換わった最終バイト(特殊文字, 今回の場合 ".")を除いた文字を返す
					return new String(decodedChars, 0, sourceChars.Length - 1);
				}
				else
				{
					return ret;
				}
			}
		}

		public static String MidB(this String s, Int32 startIndex, Int32 byteLength)
		{
			// バイト指定が負数の場合は空文字を返す
			if ( byteLength < 0 )
			{
				return String.Empty;
			}

			// バイト列に変換し文字列全長のバイト数を取得
			var array = _enShiftJis.GetBytes(s);
			// startIndex and byteLength count bytes, not characters, and unlike LeftB and RightB a
			// character cut at either end is decoded without adjustment.
			Int32 allLength = array.Length;
			// (byteLength == 0)
			// (allLength <= startIndex)
			if ( byteLength == 0 || allLength <= startIndex )
			{
				// バイト数が 0 の場合 もしくは 
				// 開始位置が末尾かそれ以上の場合は、文字列全体を返す
				return s;
			}

			// 開始位置+バイト数が文字列長を越える場合は、文字列全体を返す
			if ( startIndex + byteLength > allLength )
			{
				// A range running past the last byte returns the whole string rather than the
				// available tail.
				return s;
			}

			// 返却用文字列は、部分バイト文字列をUTF-16に変換したもの
			return _enShiftJis.GetString(array, startIndex, byteLength);
		}

		public static String RightB(this String s, Int32 byteLength)
		{
			String remain = String.Empty;

			return RightB(s, byteLength, out remain);
		}

		public static String RightB(this String s, Int32 byteLength, out String remainingString)
		{
			remainingString = String.Empty;

			if ( byteLength < 0 )
			{
				return String.Empty;
			}
			else if ( byteLength == 0 )
			{
				// As in LeftB, zero returns the whole string.
				return s;
			}

			// バイト指定長が文字数より多い場合は、
			// そのまま文字列を返す
			int allLength = _enShiftJis.GetByteCount(s);

			if ( byteLength >= allLength )
			{
				return s;
			}
			else
			{
				var array = _enShiftJis.GetBytes(s);

				// 指定バイト数が存在する文字列と同じ場合は指定バイト数を切った部分文字列を返す
				string ret = _enShiftJis.GetString(array, array.Length - byteLength, byteLength);

				// The bytes before the slice form remainingString.
				remainingString = _enShiftJis.GetString(array, 0, array.Length - byteLength);

				// 指定バイトの終端で、文字が切れない場合は調整する
				int RealCount = ret.Length;

				// 取得した部分文字列と同じだけの長さの文字列を切り取る 
				string RealRight = s.Substring(s.Length - RealCount, RealCount);

				// 通常、取得した部分文字列と実際の部分文字列は一致する
				if ( ret.CompareTo(RealRight) == 0 )
				{
					return ret;
				}

				// 00-1F、7F～A0、E040～FCFFが制御文字の領域で、UTF-16の場合 \s で空白扱いで置き換わる
				// 真ん中で切れるので SJIS で再変換すると 空白で置き換わる場合が出てくる
				// 以上の理由によりバイト列の比較は出来ない

				char[] decodedChars = ret.ToCharArray();
				char[] sourceChars = RealRight.ToCharArray();

				// Only the first character can be split: for "あa" and byteLength 2, the slice
				// starts on the second byte of あ, so ret's first character differs; the result is
				// "a" and remainingString is "あ".
				if ( decodedChars[0].CompareTo(sourceChars[0]) != 0 )
				{
					// Moves the boundary one byte right, so the whole split character goes to
					// remainingString.
					remainingString = _enShiftJis.GetString(array, 0, array.Length - byteLength + 1);

					// 置き換わった先頭バイトを除いた文字を返す
					return _enShiftJis.GetString(array, array.Length - byteLength + 1, byteLength - 1);
				}
				else
				{
					return ret;
				}
			}
		}


		/// <summary>
		/// 文字列をバイト数として数える
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static int LengthB(this String s)
		{
			// Counts Shift-JIS bytes, e.g. "aあ" is 3; null throws ArgumentNullException from the
			// encoding.
			return _enShiftJis.GetByteCount(s);
		}


		/// <summary>
		/// 変換用規定文字コード
		/// Shift-JIS 文字コード
		/// </summary>
		private static readonly Encoding _enShiftJis = Encoding.GetEncoding("shift-jis");


		/// <summary>
		/// 指定した区切り文字で区切られた部分文字列を含む文字列の配列に Split し, 
		/// 各部分文字列を Converter によって指定した型に変換した配列を返却
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="s"></param>
		/// <param name="separator"></param>
		/// <param name="converter"></param>
		/// <returns></returns>
		public static T[] Split<T>(this string s, char separator, Func<string, T> converter)
		{
			// String.Split keeps the empty pieces between adjacent separators, so converter may
			// receive empty strings.
			return ArrayExtensions.ConvertAll<string, T>(s.Split(separator), el => converter(el));
		}
	}
}
