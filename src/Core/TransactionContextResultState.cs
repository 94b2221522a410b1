/*
 * Has the single member Unknown, which is also the enum's zero default.
 */
namespace Taldario.Core
{
    public enum TransactionContextResultState
    {
        Unknown,
    }
}
