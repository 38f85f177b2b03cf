/*
 * Converts true to Hidden and any other value, false or null included, to Visible, and bids
 * affinity 100 only for bool-to-Visibility bindings.
 */
using System;
using System.Windows;
using ReactiveUI;

namespace Plugin.Sdk.Wpf.Converters
{
    public class TrueToHiddenConverter : IBindingTypeConverter
    {
        public int GetAffinityForObjects(Type fromType, Type toType) =>
            fromType == typeof(bool) && toType == typeof(Visibility) ? 100 : 0;

        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            result = from is true ? Visibility.Hidden : Visibility.Visible;
            return true;
        }
    }
}
