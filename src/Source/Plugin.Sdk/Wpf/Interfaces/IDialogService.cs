using Autofac.Core;
using Plugin.Sdk.Wpf.Enums;

namespace Plugin.Sdk.Wpf.Interfaces
{
    public interface IDialogService
    {
        /// <summary>Shows the view of <typeparamref name="TViewModel"/> in a modal window until it closes.</summary>
        void ShowDialog<TViewModel>(ProcessAttachingType attachingType, string title = null,
            params Parameter[] parameters);

        /// <summary>
        /// Blocks the caller until the window with its one button is closed.
        /// </summary>
        void ShowNotification(string title, string message, string button);
    }
}
