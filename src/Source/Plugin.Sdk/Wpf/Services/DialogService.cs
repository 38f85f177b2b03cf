/*
 * Shows windows modally, each on a new STA thread that the caller waits on, and rethrows in the
 * caller whatever the window threw. ShowDialog registers the views of the view model's assembly
 * with Splat, makes the window's dispatcher ReactiveUI's main-thread scheduler, resolves the view
 * model from the Autofac scope with an AppRouterScreen for that window, and shows the located
 * view. ShowNotification builds its title, message and close button by hand.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Concurrency;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Autofac;
using Autofac.Core;
using Plugin.Sdk.Wpf.Enums;
using Plugin.Sdk.Wpf.Interfaces;
using Plugin.Sdk.Wpf.ViewModels;
using ReactiveUI;
using Splat;

namespace Plugin.Sdk.Wpf.Services
{
    /// <summary>
    /// Shows the plug-in's views in modal windows, each on an STA thread of its own; what a window throws is
    /// thrown again to the caller.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly ILifetimeScope _scope;

        public DialogService(ILifetimeScope scope)
        {
            _scope = scope;
            // Splat's locator is process-wide; the resource service is created once, on first
            // request.
            Locator.CurrentMutable.RegisterLazySingleton(() => new ResourceService());
            Locator.CurrentMutable.Register(() => new ActivationForViewFetcher(), typeof(IActivationForViewFetcher));
            Locator.CurrentMutable.Register(() => new DependencyObjectObservableForProperty(),
                typeof(ICreatesObservableForProperty));
        }

        public void ShowDialog<TViewModel>(ProcessAttachingType attachingType, string title = null,
            params Parameter[] parameters)
        {
            Locator.CurrentMutable.RegisterViewsForViewModels(typeof(TViewModel).Assembly);

            RunOnStaThread(() =>
            {
                var window = new Window { Title = title, SizeToContent = SizeToContent.WidthAndHeight };
                // Set for each dialog so that ReactiveUI posts UI work to this window's thread.
                RxApp.MainThreadScheduler = new DispatcherScheduler(window.Dispatcher);

                if (attachingType == ProcessAttachingType.AttachInside)
                {
                    // MainWindowHandle is IntPtr.Zero when the process has no main window, which
                    // leaves the window unowned.
                    new WindowInteropHelper(window).Owner = Process.GetCurrentProcess().MainWindowHandle;
                }

                var viewModel = _scope.Resolve<TViewModel>(
                    parameters.Append(new TypedParameter(typeof(IScreen), new AppRouterScreen(window))));
                // If no view is registered for the view model, ResolveView gives null and the next
                // line throws; that exception reaches the caller.
                var view = ViewLocator.Current.ResolveView(viewModel);
                view.ViewModel = viewModel;
                window.Content = view;
                window.ShowDialog();
            });
        }

        public void ShowNotification(string title, string message, string button)
        {
            RunOnStaThread(() =>
            {
                var window = new Window { Title = title, SizeToContent = SizeToContent.WidthAndHeight };
                var closeButton = new Button { Content = button };
                closeButton.Click += (_, __) => window.Close();

                var panel = new StackPanel { Margin = new Thickness(30) };
                panel.Children.Add(new TextBlock { Text = title });
                panel.Children.Add(new TextBlock { Text = message });
                panel.Children.Add(closeButton);

                window.Content = panel;
                window.ShowDialog();
            });
        }

        private static void RunOnStaThread(Action action)
        {
            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // Without this catch an exception on this thread would end the process;
                    // Capture keeps the original stack trace for Throw.
                    error = ExceptionDispatchInfo.Capture(ex);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join keeps the caller blocked until the window closes and makes the error written on
            // the thread visible here.
            thread.Join();
            error?.Throw();
        }
    }
}
