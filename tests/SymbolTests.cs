using System;
using System.Reflection.Emit;
using EmitToolbox.Framework.Symbols;
using EmitToolbox.Framework.Symbols.Operations;
using Xunit;

namespace EmitToolbox.Tests;

public class SymbolTests
{
    [Fact]
    public void AsSymbolEmitsTheWrappedLoad()
    {
        var method = new DynamicMethod("Identity", typeof(int), [typeof(int)]);
        var code = method.GetILGenerator();
        new Argument(0).AsSymbol<Span<byte>>().EmitLoad(code);
        code.Emit(OpCodes.Ret);

        Assert.Equal(42, method.Invoke(null, [42]));
    }
}

/// <summary>
/// Loads an argument of the method being emitted.
/// </summary>
public class Argument : ISymbol
{
    private readonly short _index;

    public Argument(short index)
    {
        _index = index;
    }

    public void EmitLoad(ILGenerator code) => code.Emit(OpCodes.Ldarg, _index);
}
