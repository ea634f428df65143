namespace Microsoft.CodeAnalysis
{
    /// <summary>
    ///   Specifies that a type has been synthesized.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal sealed partial class EmbeddedAttribute : System.Attribute
    {
    }
}
