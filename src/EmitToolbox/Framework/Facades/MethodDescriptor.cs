/*
 * Holds either a reflected method or a dynamic function still being built, and reads its method
 * object, parameter types and return type the same way for both. Each property uses Match on the
 * stored union to pick the right source. A method can also be found by name on TTarget. Implicit
 * conversions let any of the three forms be passed where a descriptor is expected.
 */
using System;
using System.Collections.Generic;
using EmitToolbox.Framework.Utilities;
using OneOf;

namespace EmitToolbox.Framework.Facades;

public readonly struct MethodDescriptor<TTarget>
{
    public MethodDescriptor(System.Reflection.MethodBase method) => _method = method ?? throw new ArgumentNullException(nameof(method));

    public MethodDescriptor(DynamicFunction function) => _method = function ?? throw new ArgumentNullException(nameof(function));

    public MethodDescriptor(string name, Type[]? parameters = null)
        : this(typeof(TTarget).RequireMethod(name, parameters))
    {
    }

    public System.Reflection.MethodBase Method => _method.Match(method => method, builder => builder.BuildingMethod);

    public IEnumerable<Type> ParameterTypes => _method.Match(method => method.GetParameterTypes(), builder => builder.ParameterTypes);

    /// <summary>
    /// Constructors are MethodBase but not MethodInfo, so they report void as their return type.
    /// </summary>
    public Type ReturnType => _method.Match(
        method => method is System.Reflection.MethodInfo methodInfo ? methodInfo.ReturnType : typeof(void),
        builder => builder.ReturnType);

    public static implicit operator MethodDescriptor<TTarget>(System.Reflection.MethodBase method) => new(method);

    public static implicit operator MethodDescriptor<TTarget>(DynamicFunction builder) => new(builder);

    public static implicit operator MethodDescriptor<TTarget>(string name) => new(name);

    private readonly OneOf<System.Reflection.MethodBase, DynamicFunction> _method;
}
