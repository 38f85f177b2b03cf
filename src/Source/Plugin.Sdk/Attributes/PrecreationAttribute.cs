using System;

namespace Plugin.Sdk.Attributes
{
    /// <summary>
    /// The SDK creates the marked class when the plug-in starts, as a single instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PrecreationAttribute : Attribute
    {
    }
}
