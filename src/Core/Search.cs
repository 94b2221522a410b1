/*
 * Combines per-term search results. Each non-empty term is passed to searchMethod, and the
 * resulting lists are either intersected (AND) or merged without duplicates (OR). Matching uses
 * the supplied match function, or Equals when none is given. Execute only picks the mode from
 * isAndSearch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Taldario.Core {
	public class Search {
        public static List<T> Execute<T>(bool isAndSearch, Func<string, List<T>> searchMethod, params string[] textList) {
            if (isAndSearch) {
                return ExecuteAndSearch(searchMethod, textList);
            }
            else {
                return ExecuteOrSearch(searchMethod, textList);
            }
        }
        public static List<T> Execute<T>(bool isAndSearch, Func<string, List<T>> searchMethod, Func<T, T, bool> match, params string[] textList) {
            if (isAndSearch) {
                return ExecuteAndSearch(searchMethod, match, textList);
            }
            else {
                return ExecuteOrSearch(searchMethod, match, textList);
            }
        }
        public static List<T> ExecuteAndSearch<T>(Func<string, List<T>> searchMethod, params string[] textList) {
            Func<T, T, bool> match = (x,y) => x.Equals(y);
            return ExecuteAndSearch(searchMethod, match, textList);
        }
		public static List<T> ExecuteAndSearch<T>(Func<string, List<T>> searchMethod, Func<T, T, bool> match, params string[] textList) {
			List<int> removedIndexs = new List<int>();
			List<List<T>> result = new List<List<T>>();
			string text = "";
			List<T> union = null;
			for (int i = 0; i < textList.Length; i++) {
				text = textList[i];
				if (String.IsNullOrEmpty(text)) {
					continue;
				}
				result.Add(searchMethod(text));
			}
			// Terms that are all null or empty give an empty list; a single term returns its
			// search result list itself.
			if (result.Count == 0) {
				return new List<T>();
			}
			else if (result.Count == 1) {
				return result[0];
			}
			else {
				// Ascending by size, so with lists of 5, 3 and 2 items the 2-item list becomes the
				// starting set and later scans run over the fewest items.
				result.Sort((x, y) => {
					if (x.Count < y.Count) {
						return -1;
					}
					else if (x.Count > y.Count) {
						return 1;
					}
					return 0;
				});
				foreach (var list in result) {
					if (union == null) {
						// The result is this list from searchMethod, filtered in place, not a
						// copy.
						union = list;
					}
					else {
						removedIndexs.Clear();
						for (var i = 0; i < union.Count; i++) {
							if (!list.Exists(r => match(r, union[i]))) {
								removedIndexs.Add(i);
							}
						}
						// Removing from the highest index down keeps the lower indexes recorded
						// above valid.
						for (var i = removedIndexs.Count - 1; i > -1; i--) {
							union.RemoveAt(removedIndexs[i]);
						}
					}
				}
				return union;
			}
		}
		public static List<T> ExecuteOrSearch<T>(Func<string, List<T>> searchMethod, params string[] textList) {
            Func<T, T, bool> match = (x, y) => x.Equals(y);
			return ExecuteOrSearch(searchMethod, match, textList);
		}
		public static List<T> ExecuteOrSearch<T>(Func<string, List<T>> searchMethod, Func<T, T, bool> match, params string[] textList) {
			List<T> union = new List<T>();
			List<T> list = null;
			string text = "";
			for (var i = 0; i < textList.Length; i++) {
				text = textList[i];
				if (String.IsNullOrEmpty(text)) {
					continue;
				}
				list = searchMethod(text);
				foreach (var item in list) {
					// Keeps the first occurrence in term order; later items equal under match are
					// skipped.
					if (union.Exists(rr => match(rr, item))) {
						continue;
					}
					union.Add(item);
				}
			}
			return union;
		}
    }
}
