/*
 * Defines a public, hide-by-sig instance method on a type under construction and wraps it in a
 * DynamicFunction. That function holds the builder, a resolver that finds the runtime method on
 * the created type by name and parameter types, the builder's attribute setter, and a return
 * action that writes the body. ParameterTypes and ReturnType are copied onto the wrapper.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using EmitToolbox.Framework.Symbols;
using EmitToolbox.Framework.Utilities;

namespace EmitToolbox.Framework;

public static class TypeBuilderExtensions
{
    public static DynamicFunction<MethodBuilder, MethodInfo, Action<ISymbol?>> DefineInstanceMethod(
        this TypeBuilder type, string name, InstanceMethodModifier modifier, Type returnType, params Type[] parameterTypes)
    {
        // None adds no flags and gives a plain method; Virtual alone reuses a matching base slot
        // and so overrides; New adds NewSlot and so hides a base virtual; Abstract leaves the
        // method without a body.
        var attributes = MethodAttributes.Public | MethodAttributes.HideBySig | modifier switch
        {
            InstanceMethodModifier.Virtual => MethodAttributes.Virtual,
            InstanceMethodModifier.Abstract => MethodAttributes.Virtual | MethodAttributes.Abstract,
            InstanceMethodModifier.New => MethodAttributes.Virtual | MethodAttributes.NewSlot,
            _ => default,
        };
        var builder = type.DefineMethod(name, attributes, returnType, parameterTypes);
        return new DynamicFunction<MethodBuilder, MethodInfo, Action<ISymbol?>>(
            builder,
            createdType => createdType.RequireMethod(name, parameterTypes),
            builder.SetCustomAttribute,
            symbol =>
            {
                // Taken here, as an abstract method has no generator; it is the one the caller wrote the body with.
                var code = builder.GetILGenerator();
                // A null symbol emits only Ret, which fits a void method.
                symbol?.EmitLoad(code);
                code.Emit(OpCodes.Ret);
            })
        {
            ParameterTypes = parameterTypes,
            ReturnType = returnType,
        };
    }
}
