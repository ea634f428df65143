using System.Reflection.Emit;

namespace EmitToolbox.Framework.Symbols;

/// <summary>
/// A value that emitted code loads; callers implement it for their own values.
/// </summary>
public interface ISymbol
{
    /// <summary>
    /// Emits the IL that pushes the value onto the evaluation stack.
    /// </summary>
    void EmitLoad(ILGenerator code);
}
