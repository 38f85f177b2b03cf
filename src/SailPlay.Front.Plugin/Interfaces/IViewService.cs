/*
 * Declares how the SailPlay configurator is shown through iikoFront's view manager.
 */
using Resto.Front.Api.UI;

namespace Plugin.App.Interfaces
{
    public interface IViewService
    {
        void ShowSailPlayConfigurator(IViewManager viewManager);
    }
}
