// Stand-in for ReactiveUI.Fody.Helpers (its weaver cannot be had here): the attribute only, so a [Reactive]
// property stays a plain auto-property and raises no change notification.
using System;

namespace ReactiveUI.Fody.Helpers
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReactiveAttribute : Attribute
    {
    }
}
