using System;

namespace Microsoft.CodeAnalysis;

#pragma warning disable IDE0060 // Remove unused parameter

/// <summary>
/// Indicates that the specified symbol was synthesized by the compiler.
/// </summary>
internal sealed partial class EmbeddedAttribute : Attribute
{
}
