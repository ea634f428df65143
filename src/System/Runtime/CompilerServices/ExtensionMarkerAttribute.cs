namespace System.Runtime.CompilerServices;

#pragma warning disable IDE0060 // Remove unused parameter

/// <summary>
/// Modifies how compiler emits metadata to interop with new language features.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
internal sealed class ExtensionMarkerAttribute : Attribute
{
    /// <summary>
    /// The name argument is accepted only to match the expected constructor signature and is never
    /// stored.
    /// </summary>
    public ExtensionMarkerAttribute(string name)
    {
    }
}
