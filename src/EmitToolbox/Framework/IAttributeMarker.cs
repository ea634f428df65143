using System.Reflection.Emit;

namespace EmitToolbox.Framework;

/// <summary>
/// Provides a method to mark a dynamic symbol with a <see cref="CustomAttributeBuilder"/>.
/// </summary>
public interface IAttributeMarker<out TSelf>
    where TSelf : IAttributeMarker<TSelf>
{
    /// <summary>
    /// Marks the symbol with the specified custom attribute builder.
    /// </summary>
    /// <param name="attributeBuilder">The custom attribute builder to mark the symbol with.</param>
    /// <returns>The current instance of the symbol.</returns>
    TSelf MarkAttribute(CustomAttributeBuilder attributeBuilder);
}
