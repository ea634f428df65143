/*
 * Emits a public Greeter type whose Echo method returns its string argument and carries an
 * Obsolete attribute, then creates the type and calls Echo through reflection. It then prints
 * method and property descriptors for a library member and for the emitted member, and finally
 * shows that naming an unknown method throws ArgumentException. The body and the attribute are
 * both set before CreateType, and Echo is invoked only after it.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using EmitToolbox.Framework;
using EmitToolbox.Framework.Facades;
using EmitToolbox.Framework.Symbols;
using EmitToolbox.Framework.Symbols.Operations;

namespace EmitToolbox.Example;

public static class Program
{
    public static void Main()
    {
        var type = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("Example"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("Example").DefineType("Greeter", TypeAttributes.Public);
        var echo = type.DefineInstanceMethod("Echo", InstanceMethodModifier.None, typeof(string), typeof(string));
        echo.MarkAttribute(new CustomAttributeBuilder(typeof(ObsoleteAttribute).GetConstructor([typeof(string)])!, ["emitted"]));
        // Index 1 is Echo's string parameter, because argument 0 of an instance method is the
        // instance itself.
        echo.Return(new Argument(1).AsSymbol<string>());
        var created = type.CreateType();

        Console.WriteLine($"Greeter.Echo(\"hello\") returned {echo.BuildingMethod.Invoke(Activator.CreateInstance(created), ["hello"])}");
        Console.WriteLine($"Greeter.Echo is marked obsolete: {echo.BuildingMethod.GetCustomAttribute<ObsoleteAttribute>()?.Message}");
        // For example, this prints "string.Substring: Substring(System.Int32) returns
        // System.String", since string.Join writes each Type by its full name.
        DescribeMethod("string.Substring", new MethodDescriptor<string>("Substring", [typeof(int)]));
        DescribeMethod("Greeter.Echo", new MethodDescriptor<object>(echo));
        DescribeProperty("string.Length", new PropertyDescriptor<string>("Length"));
        // Echo serves only as the getter, so the setter is printed as "none".
        DescribeProperty("Greeter property over Echo", new PropertyDescriptor<object>(new DynamicProperty(echo, null)));
        try
        {
            _ = new MethodDescriptor<string>("Missing");
        }
        catch (ArgumentException error)
        {
            Console.WriteLine($"Unknown method: {error.Message}");
        }
    }

    private static void DescribeMethod<TTarget>(string label, MethodDescriptor<TTarget> method)
        => Console.WriteLine($"{label}: {method.Method.Name}({string.Join(", ", method.ParameterTypes)}) returns {method.ReturnType}");

    private static void DescribeProperty<TTarget>(string label, PropertyDescriptor<TTarget> property)
        => Console.WriteLine($"{label}: getter {property.Getter?.Method.Name ?? "none"}, setter {property.Setter?.Method.Name ?? "none"}");
}

/// <summary>
/// Loads an argument of the method being emitted.
/// </summary>
public class Argument : ISymbol
{
    private readonly short _index;

    /// <summary>
    /// The index is a short so that it matches the ILGenerator.Emit(OpCode, short) overload that
    /// the long Ldarg form takes.
    /// </summary>
    public Argument(short index)
    {
        _index = index;
    }

    public void EmitLoad(ILGenerator code) => code.Emit(OpCodes.Ldarg, _index);
}
