/*
 * Runs an action repeatedly until one call completes without throwing or the attempt limit is
 * reached, collecting each thrown exception. The collected exceptions are reported only when every
 * attempt failed. The instance form uses MaxCount, which defaults to 10, and raises ErrorRaised.
 * The static form calls the handler passed in, with a null sender.
 */
using System;
using System.Collections.Generic;

namespace Taldario.Core {
	/// <summary>
	/// 繰り返し処理管理クラス
	/// </summary>
	public class Retry {
		#region Events

		public EventHandler<EventArgs<List<Exception>>> ErrorRaised = null;
		#endregion

		#region Public Properties

		/// <summary>
		/// 最大試行数
		/// </summary>
		public Int32 MaxCount {
			get { return _MaxCount; }
			set { _MaxCount = value; }
		}
        #endregion

        #region Initialize

        /// <summary>
        /// 同じ処理を最大数まで繰り返す
        /// </summary>
        /// <param name="action">処理</param>
        public void Execute(Action action) {
			int count = 0;
			List<Exception> exceptions = null;
            // 最大試行回数を超えるまで繰り返す
            while (count < _MaxCount) {
                try {
                    action.Invoke();
                }
                catch (Exception ex) {
                    if (exceptions == null) {
                        exceptions = new List<Exception>();
                    }
                    exceptions.Add(ex);
                    // Only failures advance the count, so MaxCount 3 means up to three calls; two
                    // failures followed by a success make three calls and report nothing.
                    count++;
                    continue;
                }
                return;
            }
            // Reached only when every attempt failed; when MaxCount is zero or less the action is
            // never called and nothing is reported.
            if (exceptions != null && exceptions.Count > 0) {
                OnErrorRaised(exceptions);
            }
        }
        /// <summary>
        /// 繰り返し処理を行う
        /// </summary>
        /// <param name="action">処理</param>
        /// <param name="inMaxRetryCount">試行回数</param>
        /// <param name="inErrorRaisedHandler">エラー処理</param>
        public static void Execute(Action action, Int32 inMaxRetryCount, EventHandler<EventArgs<List<Exception>>> inErrorRaisedHandler) {
			int count = 0;
			List<Exception> exceptions = null;
			while (count < inMaxRetryCount) {
				try {
					action();
				}
				catch (Exception ex) {
					if (exceptions == null) {
						exceptions = new List<Exception>();
					}
					exceptions.Add(ex);
					count++;
					continue;
				}
				return;
			}
			// Same rule as the instance form; with a null handler the collected exceptions are
			// dropped.
			if (exceptions != null && exceptions.Count > 0 && inErrorRaisedHandler != null) {
				inErrorRaisedHandler(null, new EventArgs<List<Exception>>(exceptions));
			}
		}
		#endregion

		#region Private Fields

		private Int32 _MaxCount = 10;
		#endregion

		#region Protected Methods

        protected void OnErrorRaised(List<Exception> inExceptions) {
            if (ErrorRaised != null) {
                ErrorRaised(this, new EventArgs<List<Exception>>(inExceptions));
            }
        }
        #endregion
    }
}
