/*
 * Pairs an optional getter function with an optional setter function; either may be null.
 */
namespace EmitToolbox.Framework;

public class DynamicProperty
{
    public DynamicProperty(DynamicFunction? getter, DynamicFunction? setter)
    {
        Getter = getter;
        Setter = setter;
    }

    public DynamicFunction? Getter { get; }

    public DynamicFunction? Setter { get; }
}
