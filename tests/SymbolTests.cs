/*
 * Emits a static identity method whose body is a single symbol load and then Ret, and checks that
 * it returns its input. The symbol is wrapped through AsSymbol with a ref-struct type argument.
 */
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
        // On a static DynamicMethod, Ldarg_0 loads the first parameter, and Span<byte> shows that
        // a ref struct is accepted as the type argument.
        new Instruction(OpCodes.Ldarg_0).AsSymbol<Span<byte>>().EmitLoad(code);
        code.Emit(OpCodes.Ret);

        // 42 goes in and comes back unchanged, so the wrapper emitted only the wrapped load.
        Assert.Equal(42, method.Invoke(null, [42]));
    }
}

/// <summary>
/// Loads a value with one instruction, such as an argument or a constant.
/// </summary>
public class Instruction : ISymbol
{
    private readonly OpCode _opCode;

    public Instruction(OpCode opCode)
    {
        _opCode = opCode;
    }

    /// <summary>
    /// Emits the opcode with no operand, so only operand-free opcodes such as Ldarg_0 or Ldc_I4_2
    /// fit.
    /// </summary>
    public void EmitLoad(ILGenerator code) => code.Emit(_opCode);
}
