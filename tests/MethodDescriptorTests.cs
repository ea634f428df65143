/*
 * Checks that descriptors of existing string members report the reflected method, its parameter
 * types and its return type, and that an unknown name throws.
 */
using System;
using EmitToolbox.Framework.Facades;
using Xunit;

namespace EmitToolbox.Tests;

public class MethodDescriptorTests
{
    [Fact]
    public void DescribesExistingMethodsAndConstructors()
    {
        var substring = new MethodDescriptor<string>("Substring", [typeof(int)]);
        Assert.Equal(typeof(string).GetMethod("Substring", [typeof(int)]), substring.Method);
        Assert.Equal([typeof(int)], substring.ParameterTypes);
        Assert.Equal(typeof(string), substring.ReturnType);

        // A ConstructorInfo converts implicitly to a descriptor, and a constructor reports void as
        // its return type.
        MethodDescriptor<string> constructor = typeof(string).GetConstructor([typeof(char[])])!;
        Assert.Equal(typeof(void), constructor.ReturnType);

        Assert.Throws<ArgumentException>(() => new MethodDescriptor<string>("Missing"));
    }
}
