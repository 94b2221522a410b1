/*
 * Singleton marker that means an indexer key is absent. The private constructor and the static
 * readonly instance make Value the only object of this type, so callers can test for it by
 * reference.
 */
namespace Taldario.Core
{
    /// <summary>
    /// インデクサーのキーが存在しないことを知らせる
    /// </summary>
    public class IndexerKeyNotExist
    {
        public static IndexerKeyNotExist Value
        {
            get { return IndexerKeyNotExist._Value; }
        }

        private IndexerKeyNotExist()
        { 
        
        }

        private static readonly IndexerKeyNotExist _Value = new IndexerKeyNotExist();
    }
}
