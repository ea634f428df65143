/*
 * Exercises DefineInstanceMethod end to end on throwaway dynamic types. The tests define a method,
 * chain attribute marks, read it as a descriptor, emit its body, create the type, and then invoke
 * the runtime method. A helper derives from ValueBase to show how each modifier changes which
 * Value a base-typed call reaches, and an abstract type shows that an abstract method needs no
 * body.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using EmitToolbox.Framework;
using EmitToolbox.Framework.Facades;
using Xunit;

namespace EmitToolbox.Tests;

public class TypeBuilderExtensionsTests
{
    /// <summary>
    /// Each call gets a fresh assembly name from a new Guid, so every type can be called Dynamic
    /// without clashing.
    /// </summary>
    public static TypeBuilder DefineType(TypeAttributes attributes = TypeAttributes.Public, Type? parent = null)
        => AssemblyBuilder.DefineDynamicAssembly(new AssemblyName($"Dynamic{Guid.NewGuid():N}"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("Dynamic").DefineType("Dynamic", attributes, parent);

    [Fact]
    public void DefinesMarksAndReturnsAnInstanceMethod()
    {
        var type = DefineType();
        var echo = type.DefineInstanceMethod("Echo", InstanceMethodModifier.None, typeof(long), typeof(long));
        var marked = echo
            .MarkAttribute(new CustomAttributeBuilder(typeof(ObsoleteAttribute).GetConstructor(Type.EmptyTypes)!, []))
            .MarkAttribute(new CustomAttributeBuilder(typeof(CLSCompliantAttribute).GetConstructor([typeof(bool)])!, [false]));
        // MarkAttribute returns the same instance, which allows the two marks to be chained.
        Assert.Same(echo, marked);
        // Before CreateType, BuildingMethod is still the builder.
        Assert.Same(echo.Builder, echo.BuildingMethod);
        MethodDescriptor<object> descriptor = echo;
        Assert.Equal([typeof(long)], descriptor.ParameterTypes);
        Assert.Equal(typeof(long), descriptor.ReturnType);

        // Ldarg_1 loads the long parameter, because argument 0 is the instance.
        echo.Return(new Instruction(OpCodes.Ldarg_1));
        var created = type.CreateType();

        // After CreateType, BuildingMethod is the runtime method found by name and parameter
        // types, and that is what makes Invoke work.
        Assert.NotSame(echo.Builder, echo.BuildingMethod);
        Assert.True(echo.BuildingMethod.IsDefined(typeof(ObsoleteAttribute)));
        Assert.True(echo.BuildingMethod.IsDefined(typeof(CLSCompliantAttribute)));
        // 7L passes through and returns boxed as a long.
        Assert.Equal(7L, echo.BuildingMethod.Invoke(Activator.CreateInstance(created), [7L]));
    }

    [Fact]
    public void ModifiersOverrideHideOrLeaveAbstract()
    {
        // Virtual reuses ValueBase's slot, so the call through the base reference runs the emitted
        // body, which loads the constant 2.
        Assert.Equal(2, CallValue(InstanceMethodModifier.Virtual));
        // New opens a fresh slot, so the base-typed call still reaches ValueBase.Value and returns
        // 1.
        Assert.Equal(1, CallValue(InstanceMethodModifier.New));

        // The type is abstract because it holds an abstract method.
        var type = DefineType(TypeAttributes.Public | TypeAttributes.Abstract);
        // Return is never called, so the method keeps no body.
        var method = type.DefineInstanceMethod("Run", InstanceMethodModifier.Abstract, typeof(void));
        type.CreateType();
        Assert.True(method.BuildingMethod.IsAbstract);
    }

    /// <summary>
    /// Builds a ValueBase subclass whose Value loads the constant 2, then calls Value through a
    /// ValueBase reference.
    /// </summary>
    private static int CallValue(InstanceMethodModifier modifier)
    {
        var type = DefineType(TypeAttributes.Public, typeof(ValueBase));
        type.DefineInstanceMethod("Value", modifier, typeof(int)).Return(new Instruction(OpCodes.Ldc_I4_2));
        return ((ValueBase)Activator.CreateInstance(type.CreateType())!).Value();
    }
}

public class ValueBase
{
    public virtual int Value() => 1;
}
