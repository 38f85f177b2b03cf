/*
 * Opens the configurator dialog from the plugins menu, attached inside the host window.
 */
using System.Windows.Forms;
using LazyCache;
using Autofac;
using Plugin.App.Interfaces;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Wpf.Enums;
using Plugin.Sdk.Wpf.Interfaces;
using Resto.Front.Api.UI;

namespace Plugin.App.Services
{
    public class ViewService : IViewService
    {
        private readonly IDialogService _dialogService;

        public ViewService(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }


        public void ShowSailPlayConfigurator(IViewManager viewManager)
        {
            // NamedParameter uses nameof(viewManager), which must match ConfiguratorViewModel's
            // constructor argument name for Autofac to inject the host's view manager.
            _dialogService.ShowDialog<ConfiguratorViewModel>(ProcessAttachingType.AttachInside, null,
                new NamedParameter(nameof(viewManager), viewManager)
                );
        }
    }
}
