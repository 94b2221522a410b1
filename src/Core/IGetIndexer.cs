/*
 * Read-only half of a keyed indexer; IIndexer combines it with the write half.
 */
namespace Taldario.Core
{
    /// <summary>
    /// キーで値を取得できるインデクサー
    /// </summary>
    public interface IGetIndexer<K, V>
    {
        V this[K key] { get; }
    }
}
