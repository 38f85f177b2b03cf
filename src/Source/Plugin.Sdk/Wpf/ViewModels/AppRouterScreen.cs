using System.Windows;
using ReactiveUI;

namespace Plugin.Sdk.Wpf.ViewModels
{
    /// <summary>
    /// The screen of a dialog: its view model reaches the window through <see cref="View"/>.
    /// </summary>
    public class AppRouterScreen : IScreen
    {
        public AppRouterScreen(Window view) => View = view;

        /// <summary>
        /// The dialog window that this screen belongs to.
        /// </summary>
        public Window View { get; }

        public RoutingState Router { get; } = new RoutingState();
    }
}
