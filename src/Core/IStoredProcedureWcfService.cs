/*
 * Declares no members, so it serves only as a type.
 */
namespace Taldario.Core
{
    public interface IStoredProcedureWcfService
    {
    }
}
