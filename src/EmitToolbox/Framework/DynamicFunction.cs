/*
 * Wraps a method or constructor being emitted so that callers can reach both its builder and, once
 * its declaring TypeBuilder has been created, the runtime method it became. The base class holds
 * the builder and the declared signature. The two-parameter layer types the builder, and it looks
 * up built methods and attaches attributes through delegates supplied by its creator. The
 * three-parameter layer adds a Return delegate. BuildingMethod is resolved again on every read, so
 * reading it before the type is created yields the builder itself.
 */
using System;
using System.Reflection;

namespace EmitToolbox.Framework;

public abstract class DynamicFunction : IAttributeMarker<DynamicFunction>
{
    protected DynamicFunction(MethodBase builder)
    {
        Builder = builder;
    }

    public MethodBase Builder { get; }

    /// <summary>
    /// Supplied by the creator, since a MethodBuilder cannot list its parameters before its type is created.
    /// </summary>
    public required Type[] ParameterTypes { get; init; }

    public required Type ReturnType { get; init; }

    /// <summary>
    /// A builder cannot be invoked, so once its declaring type is created the built method is looked up instead.
    /// </summary>
    public MethodBase BuildingMethod => Builder.DeclaringType is System.Reflection.Emit.TypeBuilder type && type.IsCreated()
        ? SearchBuiltMethod(type.CreateType())
        : Builder;

    /// <summary>
    /// Called by BuildingMethod only after the declaring type is created; it receives the created
    /// runtime type and must return the method matching Builder.
    /// </summary>
    protected abstract MethodBase SearchBuiltMethod(Type type);

    public abstract DynamicFunction MarkAttribute(System.Reflection.Emit.CustomAttributeBuilder attributeBuilder);
}

public abstract class DynamicFunction<TBuilder, TMetadata> : DynamicFunction
    where TBuilder : TMetadata
    where TMetadata : MethodBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Func<Type, MethodBase> _searchMethod;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Action<System.Reflection.Emit.CustomAttributeBuilder> _markAttribute;

    protected DynamicFunction(
        TBuilder builder,
        Func<Type, MethodBase> delegateSearchMethod,
        Action<System.Reflection.Emit.CustomAttributeBuilder> delegateMarkAttribute)
        : base(builder)
    {
        _searchMethod = delegateSearchMethod;
        _markAttribute = delegateMarkAttribute;
        // Hides the base Builder with a typed view of the same instance that was already passed to
        // the base constructor.
        Builder = builder;
    }

    public new TBuilder Builder { get; }
    /// <summary>
    /// The cast holds before creation because TBuilder derives from TMetadata, and afterwards only
    /// if the search delegate returns a TMetadata.
    /// </summary>
    public new TMetadata BuildingMethod => (TMetadata)base.BuildingMethod;
    protected override MethodBase SearchBuiltMethod(Type type) => _searchMethod.Invoke(type);

    public override DynamicFunction MarkAttribute(System.Reflection.Emit.CustomAttributeBuilder attributeBuilder)
    {
        // Returns this, so several attributes can be applied in one chain.
        _markAttribute(attributeBuilder);
        return this;
    }
}

public class DynamicFunction<TMethodBuilder, TMethodMetadata, TReturnDelegate>
    : DynamicFunction<TMethodBuilder, TMethodMetadata>
    where TMethodBuilder : TMethodMetadata
    where TMethodMetadata : MethodBase
    where TReturnDelegate : Delegate
{
    public TReturnDelegate Return { get; }

    internal DynamicFunction(
        TMethodBuilder builder,
        Func<Type, MethodBase> delegateSearchMethod,
        Action<System.Reflection.Emit.CustomAttributeBuilder> delegateMarkAttribute,
        TReturnDelegate delegateReturnResult)
        : base(builder, delegateSearchMethod, delegateMarkAttribute)
    {
        Return = delegateReturnResult;
    }
}
