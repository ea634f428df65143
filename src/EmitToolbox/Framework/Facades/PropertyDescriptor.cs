/*
 * Holds either a reflected property or a dynamic property still being built, and exposes its get
 * and set accessors as method descriptors for the same target type. A property can also be found
 * by name on TTarget through reflection. Implicit conversions let a property, a builder or a name
 * stand in for a descriptor.
 */
using System;
using OneOf;

namespace EmitToolbox.Framework.Facades;

public readonly struct PropertyDescriptor<TTarget>
{
    /// <summary>
    /// Type.GetProperty with no binding flags finds only public properties, and throws
    /// AmbiguousMatchException when more than one property matches. A missing name raises
    /// ArgumentException.
    /// </summary>
    public PropertyDescriptor(string name)
        : this(typeof(TTarget).GetProperty(name) ?? throw new ArgumentException($"Cannot find property '{name}' on type '{typeof(TTarget)}'."))
    {
    }

    public PropertyDescriptor(System.Reflection.PropertyInfo property) => _property = property;

    public PropertyDescriptor(DynamicProperty builder) => _property = builder;

    /// <summary>
    /// Yields null instead of throwing when there is no get accessor, so write-only properties give
    /// no getter.
    /// </summary>
    public MethodDescriptor<TTarget>? Getter => _property.Match(
        property =>
        {
            var getter = property.GetMethod;
            return getter is null ? default(MethodDescriptor<TTarget>?) : new MethodDescriptor<TTarget>(getter);
        },
        builder =>
        {
            var getter = builder.Getter;
            return getter is null ? default(MethodDescriptor<TTarget>?) : new MethodDescriptor<TTarget>(getter);
        });

    /// <summary>
    /// Read-only properties give a null setter. Whether a builder has one depends on its Setter
    /// being set.
    /// </summary>
    public MethodDescriptor<TTarget>? Setter => _property.Match(
        property =>
        {
            var setter = property.SetMethod;
            return setter is null ? default(MethodDescriptor<TTarget>?) : new MethodDescriptor<TTarget>(setter);
        },
        builder =>
        {
            var setter = builder.Setter;
            return setter is null ? default(MethodDescriptor<TTarget>?) : new MethodDescriptor<TTarget>(setter);
        });

    public static implicit operator PropertyDescriptor<TTarget>(System.Reflection.PropertyInfo property) => new(property);

    public static implicit operator PropertyDescriptor<TTarget>(DynamicProperty builder) => new(builder);

    public static implicit operator PropertyDescriptor<TTarget>(string name) => new(name);

    private readonly OneOf<System.Reflection.PropertyInfo, DynamicProperty> _property;
}
