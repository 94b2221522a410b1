/*
 * Names the column that failed validation. HLinqMessageManager matches it against message rows by
 * exact string, and it starts as an empty string, not null.
 */
namespace Taldario.Core
{
    /// <summary>
    /// 入力検証の結果
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// 検証に失敗したカラム名
        /// </summary>
        public string ColumnName
        {
            get
            {
                return _ColumnName;
            }
            set
            {
                _ColumnName = value;
            }
        }

        private string _ColumnName = "";
    }
}
