using System.Data;

namespace Taldario.Core
{
    /// <summary>
    /// データベースのテーブルの1レコード
    /// </summary>
    public interface IDatabaseRecord
    {
        /// <summary>
        /// テーブル名
        /// </summary>
        string TableName { get; }

        /// <summary>
        /// HLinqDatabases に登録したデータベースのキー
        /// </summary>
        string DatabaseKey { get; }

        /// <summary>
        /// HLinqDatabases に登録したデータベースのクラス名キー
        /// </summary>
        string DatabaseClassName { get; }

        /// <summary>
        /// 保存の種類（Added:追加、Modified:更新、Deleted:削除）
        /// </summary>
        DataRowState Mode { get; }

        /// <summary>
        /// カラム順の値を取得する。
        /// </summary>
        object[] GetValues();
    }
}
