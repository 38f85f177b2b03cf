// Stand-in for ReactiveUI.WPF (not served here): what ReactiveUI needs to run WPF views, that is when a view
// is shown and gone, and the changes of dependency properties such as TextBox.Text.
using System;
using System.ComponentModel;
using Expression = System.Linq.Expressions.Expression;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows;

namespace ReactiveUI
{
    public class ActivationForViewFetcher : IActivationForViewFetcher
    {
        public int GetAffinityForView(Type view) => typeof(FrameworkElement).IsAssignableFrom(view) ? 10 : 0;

        public IObservable<bool> GetActivationForView(IActivatableView view)
        {
            var element = (FrameworkElement)view;
            // Only Loaded and Unloaded are followed here, and a view that is not a
            // FrameworkElement fails the cast; ReactiveUI.WPF's fetcher also follows
            // IsHitTestVisible and window closing, drops repeats, and returns an empty sequence
            // for other views.
            return Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                    h => element.Loaded += h, h => element.Loaded -= h).Select(_ => true)
                .Merge(Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                    h => element.Unloaded += h, h => element.Unloaded -= h).Select(_ => false));
        }
    }

    public class DependencyObjectObservableForProperty : ICreatesObservableForProperty
    {
        public int GetAffinityForObject(Type type, string propertyName, bool beforeChanged = false) =>
            FindProperty(type, propertyName) != null ? 4 : 0;

        public IObservable<IObservedChange<object, object>> GetNotificationForProperty(object sender,
            Expression expression, string propertyName, bool beforeChanged = false, bool suppressWarnings = false)
        {
            var descriptor = DependencyPropertyDescriptor.FromProperty(FindProperty(sender.GetType(), propertyName),
                sender.GetType());
            return Observable.FromEventPattern(h => descriptor.AddValueChanged(sender, h),
                    h => descriptor.RemoveValueChanged(sender, h))
                .Select(_ => new ObservedChange<object, object>(sender, expression, default));
        }

        private static DependencyProperty FindProperty(Type type, string propertyName) =>
            typeof(DependencyObject).IsAssignableFrom(type)
                ? type.GetField(propertyName + "Property", BindingFlags.Public | BindingFlags.Static |
                                                           BindingFlags.FlattenHierarchy)?.GetValue(null) as DependencyProperty
                : null;
    }
}
