/*
 * Joins both indexer halves; the new indexer removes the ambiguity between the two inherited ones.
 */
namespace Taldario.Core
{
    /// <summary>
    /// キーで値を取得・設定できるインデクサー
    /// </summary>
    public interface IIndexer<K, V> : IGetIndexer<K, V>, ISetIndexer<K, V>
    {
        new V this[K key] { get; set; }
    }
}
