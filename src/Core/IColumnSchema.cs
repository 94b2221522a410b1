/*
 * Exposes a default value as object; T appears in no member.
 */
namespace Taldario.Core
{
    public interface IColumnSchema<T>
    {
        object DefaultValue { get; }
    }
}
