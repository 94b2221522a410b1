/*
 * Write-only half of a keyed indexer, combined with the read half in IIndexer.
 */
namespace Taldario.Core
{
    /// <summary>
    /// キーで値を設定できるインデクサー
    /// </summary>
    public interface ISetIndexer<K, V>
    {
        V this[K key] { set; }
    }
}
