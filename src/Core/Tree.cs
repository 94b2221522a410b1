using System;
using System.Collections.Generic;
using System.Linq;

namespace Taldario.Core
{
	/// <summary>
	/// ツリー構造を持つクラスの汎用コレクションをラップし、検索等の便利なメソッドを提供します。
	/// </summary>
	/// <typeparam name="T">ツリー構造を持つクラス型</typeparam>
	public class Tree<T>
	{
		/// <summary>
		/// 検索方向
		/// </summary>
		public TreeDirection Direction
		{
			get { return _Direction; }
		}

		/// <summary>
		/// 親を取得するメソッド
		/// </summary>
		/// <value>The get parent method.</value>
		protected Func<T, T> GetParentMethod
		{
			get { return _GetParentMethod; }
			set { _GetParentMethod = value; }
		}

		/// <summary>
		/// 子を取得するメソッド
		/// </summary>
		/// <value>The get children method.</value>
		protected Func<T, IEnumerable<T>> GetChildMethod
		{
			get { return _GetChildMethod; }
			set { _GetChildMethod = value; }
		}
		/// <summary>
		/// 検索方向
		/// </summary>
		TreeDirection _Direction = TreeDirection.Child;

		/// <summary>
		/// ルート要素
		/// </summary>
		T _Root = default(T);
		
		/// <summary>
		/// 親要素を取得する方法
		/// </summary>
		Func<T, T> _GetParentMethod = null;

		/// <summary>
		/// 子要素を取得する方法
		/// </summary>
		Func<T, IEnumerable<T>> _GetChildMethod = null;

		/// <summary>
		/// 最大検索深度
		/// </summary>
		int _MaxLayer = 0;

		/// <summary>
		/// 要素を検索する条件
		/// </summary>
		Predicate<T> _MatchMethod = null;

		/// <summary>
		/// 要素に対して実行するメソッド
		/// </summary>
		Action<T> _ActionMethod = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="inRoot">ルート要素</param>
		/// <param name="direction">検索方向</param>
		protected Tree(T inRoot, TreeDirection direction)
		{
			_Root = inRoot;
			_Direction = direction;
		}

		/// <summary>
		/// コンストラクタ（下方向探索）
		/// </summary>
		/// <param name="inRoot">ルート要素</param>
		/// <param name="getChildMethod">子要素取得メソッド</param>
		public Tree(T inRoot, Func<T, IEnumerable<T>> getChildMethod)
		{
			_Root = inRoot;
			_GetChildMethod = getChildMethod;
			_Direction = TreeDirection.Child;
		}

		/// <summary>
		/// コンストラクタ（上方向探索）
		/// </summary>
		/// <param name="inRoot">ルート要素</param>
		/// <param name="inGetParentMethod">親要素取得メソッド</param>
		public Tree(T inRoot, Func<T, T> inGetParentMethod)
		{
			_Root = inRoot;
			_GetParentMethod = inGetParentMethod;
			_Direction = TreeDirection.Parent;
		}

		/// <summary>
		/// 最大検索深度以内に要素が存在するかを判定します
		/// </summary>
		/// <returns><c>true</c> 検索対象の要素がTree内に存在する場合</returns>
		/// <param name="maxLayer">最大深度</param>
		/// <param name="element">検索する要素</param>
		public bool HasElement(int maxLayer, T element)
		{
			var result = GetElements(maxLayer, c => Operator.Equal(c, element));

			return result.Count > 0;
		}

		/// <summary>
		/// T のリストを取得します。
		/// </summary>
		/// <returns>抽出したリスト</returns>
		public List<T> GetElements()
		{
			var result = new List<T>();
			if (this.Direction == TreeDirection.Child)
			{
				//下方向の検索
				SetChildElements(result, _Root, 0);

			}
			else if (this.Direction == TreeDirection.Parent)
			{
				//上方向の検索
				SetParentElements(result, _Root, 0);
			}

			return result;
		}
		/// <summary>
		/// T のリストを取得します。
		/// </summary>
		/// <returns>抽出したリスト</returns>
		/// <param name="maxLayer">最大検索深度</param>
		public List<T> GetElements(int maxLayer)
		{
			_MaxLayer = maxLayer;
			_MatchMethod = null;
			_ActionMethod = null;

			return GetElements();
		}
		/// <summary>
		/// T のリストを取得します。
		/// </summary>
		/// <returns>抽出したリスト</returns>
		/// <param name="maxLayer">最大検索深度</param>
		/// <param name="match">指定された値を検索する条件を定義する<see cref="System.Predicate`1"/>の条件</param>
		public List<T> GetElements(int maxLayer, Predicate<T> match)
		{
			_MaxLayer = maxLayer;
			_MatchMethod = match;
			_ActionMethod = null;

			return GetElements();
		}
		/// <summary>
		/// T のリストを取得します。
		/// </summary>
		/// <returns>抽出したリスト</returns>
		/// <param name="maxLayer">最大検索深度</param>
		/// <param name="match">指定された値を検索する条件を定義する<see cref="System.Predicate`1"/>の条件</param>
		/// <param name="action">値に対して行うメソッド</param>
		public List<T> GetElements(int maxLayer, Predicate<T> match, Action<T> action)
		{
			_MaxLayer = maxLayer;
			_MatchMethod = match;
			_ActionMethod = action;

			return GetElements();
		}
		/// <summary>
		/// Tree内から子階層を検索して返します
		/// </summary>
		/// <param name="list">T のリスト</param>
		/// <param name="element">T</param>
		/// <param name="inNowLayer">現在の階層</param>
		void SetChildElements(List<T> list, T element, int inNowLayer)
		{
			//最大階層を超えたら終了
			if (inNowLayer > _MaxLayer)
			{
				return;
			}

			if (list.Contains(element))
			{
				//すでにリストに入っている場合
				return;
			}


			//指定された検索条件に当てはまる場合
			if (_MatchMethod == null || _MatchMethod(element))
			{
				if (_ActionMethod != null)
				{
					_ActionMethod(element);
				}

				list.Add(element);
			}

			//再帰的に子階層を呼び出す
			foreach (var child in _GetChildMethod(element))
			{
				SetChildElements(list, child, inNowLayer + 1);
			}
		}

		/// <summary>
		/// Tree内から親階層を検索して返します
		/// </summary>
		/// <param name="list">T のリスト</param>
		/// <param name="element">T</param>
		/// <param name="inNowLayer">現在の階層</param>
		void SetParentElements(List<T> list, T element, int inNowLayer)
		{
			//最大階層を超えたら終了
			if (inNowLayer > _MaxLayer)
			{
				return;
			}

			if (list.Contains(element))
			{
				//すでにリストに入っている場合
				return;
			}


			//指定された検索条件に当てはまる場合
			if (_MatchMethod == null || _MatchMethod(element))
			{
				if (_ActionMethod != null)
				{
					_ActionMethod(element);
				}

				list.Add(element);
			}

			//再帰的に親階層を呼び出す
			var parent = _GetParentMethod(element);
			if (parent != null)
			{
				SetParentElements(list, parent, inNowLayer + 1);
			}
		}

	}
}
