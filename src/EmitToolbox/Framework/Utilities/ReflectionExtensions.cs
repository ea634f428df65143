/*
 * Reflection helpers for looking up a method by name and, optionally, an exact parameter list, and
 * for reading a method's parameter types in declaration order.
 */
using System;
using System.Linq;
using System.Reflection;

namespace EmitToolbox.Framework.Utilities;

public static class ReflectionExtensions
{
    /// <summary>
    /// With no parameter list, Type.GetMethod(name) throws AmbiguousMatchException on overloads. A
    /// method that is not found raises ArgumentException naming the method and the type.
    /// </summary>
    public static MethodInfo RequireMethod(this Type type, string name, Type[]? parameters = null)
        => (parameters is null ? type.GetMethod(name) : type.GetMethod(name, parameters))
           ?? throw new ArgumentException($"Cannot find method '{name}' on type '{type}'.");

    /// <summary>
    /// A method without parameters gives an empty array.
    /// </summary>
    public static Type[] GetParameterTypes(this MethodBase method)
        => method.GetParameters().Select(parameter => parameter.ParameterType).ToArray();
}
