/*
 * Checks property descriptors over a real string property and over a DynamicProperty built from an
 * emitted getter. It tests the accessor methods, the return type and the absent setter.
 */
using System;
using EmitToolbox.Framework;
using EmitToolbox.Framework.Facades;
using Xunit;

namespace EmitToolbox.Tests;

public class PropertyDescriptorTests
{
    [Fact]
    public void DescribesAccessorsOfAnExistingProperty()
    {
        var length = new PropertyDescriptor<string>("Length");
        // Getter is a nullable value, so its method is read through Value.
        Assert.Equal(typeof(string).GetProperty("Length")!.GetMethod, length.Getter!.Value.Method);
        // Length is read-only, so it has no setter.
        Assert.Null(length.Setter);

        Assert.Throws<ArgumentException>(() => new PropertyDescriptor<string>("Missing"));
    }

    [Fact]
    public void DescribesAccessorsOfADynamicProperty()
    {
        var getter = TypeBuilderExtensionsTests.DefineType()
            .DefineInstanceMethod("get_Count", InstanceMethodModifier.None, typeof(int));
        PropertyDescriptor<object> count = new DynamicProperty(getter, null);

        // Before the type is created, the getter's method is the MethodBuilder itself.
        Assert.Same(getter.Builder, count.Getter!.Value.Method);
        Assert.Equal(typeof(int), count.Getter.Value.ReturnType);
        Assert.Null(count.Setter);
    }
}
