/*
 * Emits exactly the wrapped symbol's load and nothing else; TTarget plays no part in the IL and
 * may be a ref struct.
 */
using System.Reflection.Emit;

namespace EmitToolbox.Framework.Symbols.Instructions;

public class NoOperation<TTarget> : ISymbol
    where TTarget : allows ref struct
{
    private readonly ISymbol _symbol;

    public NoOperation(ISymbol symbol)
    {
        _symbol = symbol;
    }

    public void EmitLoad(ILGenerator code) => _symbol.EmitLoad(code);
}
