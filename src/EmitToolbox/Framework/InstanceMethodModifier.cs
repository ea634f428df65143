/*
 * Names the modifier kinds an instance method may carry.
 */
namespace EmitToolbox.Framework;

public enum InstanceMethodModifier
{
    None,
    Virtual,
    Abstract,
    New,
}
