namespace Taldario.Core
{
    /// <summary>
    /// Tree の検索方向
    /// </summary>
    public enum TreeDirection
    {
        /// <summary>
        /// 下方向（子要素）
        /// </summary>
        Child,

        /// <summary>
        /// 上方向（親要素）
        /// </summary>
        Parent,
    }
}
