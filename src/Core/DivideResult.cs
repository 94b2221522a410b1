namespace Taldario.Core
{
    /// <summary>
    /// ListExtensions.DivideList で分割したリストの種類
    /// </summary>
    public enum DivideResult
    {
        /// <summary>
        /// 古いリストにのみ存在する要素
        /// </summary>
        OldOnly,

        /// <summary>
        /// 両方に存在する要素（古いリスト側）
        /// </summary>
        OldBoth,

        /// <summary>
        /// 両方に存在する要素（新しいリスト側）
        /// </summary>
        NewBoth,

        /// <summary>
        /// 新しいリストにのみ存在する要素
        /// </summary>
        NewOnly,
    }
}
