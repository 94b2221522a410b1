using System.Runtime.CompilerServices;
using System.Text;

namespace Taldario.Tests
{
    internal static class ModuleInitializer
    {
        /// <summary>
        /// Mono's own CP932 decoder turns a lead byte cut at the end of a slice into two characters,
        /// so the CodePages provider serves Shift-JIS before any test uses it.
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterCodePages()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }
}
