namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler's marker for a module initializer, which net48 does not ship.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
