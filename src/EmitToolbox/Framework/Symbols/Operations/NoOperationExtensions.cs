/*
 * Wraps any symbol in a NoOperation of TTarget, which may be a ref struct.
 */
using EmitToolbox.Framework.Symbols.Instructions;
namespace EmitToolbox.Framework.Symbols.Operations;

public static class NoOperationExtensions
{
    public static NoOperation<TTarget> AsSymbol<TTarget>(this ISymbol self)
        where TTarget : allows ref struct => new(self);
}
