/*
 * Extension helpers for lists and dictionaries. DivideList compares two lists and sorts their
 * items into four groups, and FillList computes padding items to round a list up to a multiple of
 * a row count. The rest replace, add, sort by several keys, deduplicate, look up dictionary values
 * through Cast.GetValue and map lazily. Item equality is either a caller-supplied match function
 * or Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taldario.Core;

namespace Taldario.Extensions {
    public static class ListExtensions {
        /// <summary>
        /// リストを分割する
        /// Difference メソッドと違い残ったリストが取得される
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="oldList">古いリスト</param>
        /// <param name="newList">新しいリスト</param>
        /// <returns>分割できた結果</returns>
        public static Dictionary<DivideResult, List<T>> DivideList<T>(this List<T> oldList, List<T> newList) {
            return DivideList(oldList, newList, null);
        }
        /// <summary>
        /// リストを分割する
        /// Difference メソッドと違い残ったリストが取得される
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="oldList">古いリスト</param>
        /// <param name="newList">新しいリスト</param>
        /// <returns>分割できた結果</returns>
        public static Dictionary<DivideResult, List<T>> DivideList<T>(this List<T> oldList, List<T> newList, Func<T,T,bool> match) {
            // All four keys are created before the loops, so callers can index any group even when
            // it is empty.
            Dictionary<DivideResult, List<T>> result = new Dictionary<DivideResult, List<T>>();
            T item = default(T);
            Func<T, T, bool> md = match;
            if (md == null) {
                md = (x, y) => x.Equals(y);
            }
            result[DivideResult.OldOnly] = new List<T>();
            result[DivideResult.OldBoth] = new List<T>();
            result[DivideResult.NewBoth] = new List<T>();
            result[DivideResult.NewOnly] = new List<T>();
            for (var i = 0; i < newList.Count; i++) {
                // For each new item with a match in oldList, the first matching old item goes to
                // OldBoth and the new item to NewBoth at the same position; otherwise the new item
                // goes to NewOnly.
                if (oldList.Exists(r => md(r, newList[i]))) {
                    item = oldList.Find(r => md(r, newList[i]));
                    result[DivideResult.OldBoth].Add(item);
                    result[DivideResult.NewBoth].Add(newList[i]);
                }
                else {
                    result[DivideResult.NewOnly].Add(newList[i]);
                }
            }
            // This copy is consumed one entry per old item, so duplicates count: old [a, a] with
            // new [a] gives OldBoth [a] and OldOnly [a]. Remove uses default equality, and the
            // entries here are items taken from oldList itself.
            var oldBoth = new List<T>(result[DivideResult.OldBoth]);
            for (var i = 0; i < oldList.Count; i++) {
                if (!oldBoth.Remove(oldList[i])) {
                    result[DivideResult.OldOnly].Add(oldList[i]);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns only the new padding items, not the list with them added.
        /// </summary>
        public static List<T> FillList<T>(this List<T> list, int inRowCount) where T : class, new() {
            List<T> result = new List<T>();
            int fillCount = 0;
            if (inRowCount < 0 || list.Count == inRowCount) {
                return result;
            }
            // Items needed to reach the next multiple of inRowCount: with 7 items and 5 rows, 7 %
            // 5 = 2 and 5 - 2 = 3, so 3 items; with 10 items, (5 - 0) % 5 = 0.
            fillCount = (inRowCount - (list.Count % inRowCount)) % inRowCount;
            for (var i = 0; i < fillCount; i++) {
                result.Add(new T());
            }
            return result;
        }
        /// <summary>
        /// リストの要素を置き換える
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="list">該当リスト</param>
        /// <param name="element">置き換える要素</param>
        /// <param name="predicate">探索条件</param>
        public static void Replace<T>(this List<T> list, T element, Predicate<T> predicate) {
            for (var i = 0; i < list.Count; i++) {
                if (predicate(list[i])) {
                    // Only the first element satisfying predicate is replaced; with no match the
                    // list is unchanged.
                    list[i] = element;
                    break;
                }
            }
        }
        /// <summary>
        /// リストをソートする
        /// </summary>
        public static void Sort<T>(this List<T> list, params Comparison<T>[] comparisonList) {
            // 比較メソッドを作成
            Comparison<T> comparison = null;
            comparison = (x, y) => {
                // 比較の結果が0の場合のみ次の比較を行う
                var result = 0;
                for (var i = 0; i < comparisonList.Length; i++) {
                    result = comparisonList[i](x, y);
                    if (result == 0) {
                        continue;
                    }
                    else {
                        return result;
                    }
                }
                // 何れも 0 の場合は 0 を返す
                return 0;
            };
            // List.Sort is not stable, so items equal under every comparison may change order;
            // with no comparisons given, every pair compares equal.
            list.Sort(comparison);
        }

        #region IDictionary KeyValue Sets

        /// <summary>
        /// null で値を取得する。
        /// </summary>
        public static V GetValue<K, V>(this IDictionary<K, V> dictionary, K key) where V : class {
            return Cast.GetValue(dictionary, key, null);
        }
        /// <summary>
        /// 既定値付きで値を取得する。
        /// </summary>
        public static V GetValue<K, V>(this IDictionary<K, V> dictionary, K key, V defaultValue) where V : class {
            return Cast.GetValue(dictionary, key, defaultValue);
        }
        /// <summary>
        /// null で値を取得する。
        /// </summary>
        public static V? GetValue<K, V>(this IDictionary<K, V?> dictionary, K key) where V : struct {
            return Cast.GetValue<K, V>(dictionary, key, null);
        }
        /// <summary>
        /// 既定値付きで値を取得する。
        /// </summary>
        public static V? GetValue<K, V>(this IDictionary<K, V?> dictionary, K key, V? defaultValue) where V : struct {
            return Cast.GetValue(dictionary, key, defaultValue);
        }
        #endregion

        #region Add Extensions

        public static void Add<T>(this List<T> list, T element, Func<T, bool> predicate) {
            // The predicate is tested on the elements already in the list, not on element; element
            // is appended only when none of them satisfies it.
            if (!list.Exists(el => predicate(el))) {
                list.Add(element);
            }
        }
        #endregion 

        #region Distinct Extensions
        public static List<T> Distinct<T>(this IEnumerable<T> list, Func<T, T, bool> equalityComparer) {
            List<T> result = new List<T>();
            foreach (var el in list) {
                // Keeps the first of each group equal under equalityComparer, in source order;
                // each element is compared with every kept one.
                if (result.Exists(r => equalityComparer(r, el))) {
                    continue;
                }
                result.Add(el);
            }
            return result;
        }
        #endregion

        public static IEnumerable<TResult> ConvertAll<T, TResult>(this IEnumerable<T> source, Func<T, TResult> converter) {
                    // Deferred: converter runs only as the result is enumerated, and again on each
                    // enumeration.
                    foreach(var el in source){
                        yield return converter(el);
                    }
                }
    }
}
