// Stand-in for Resto.Front.Api, iikoFront's plug-in API (the host program, which cannot be had here):
// only the types and members that the plug-in and the example host use.
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.Attributes
{
    /// <summary>Marks the class that iikoFront creates; the licence module id is only declared here.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId) => ModuleId = moduleId;

        public int ModuleId { get; }
    }
}

namespace Resto.Front.Api
{
    /// <summary>The plug-in's entry class; iikoFront disposes it on unload.</summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface IOperationService
    {
        IDisposable RegisterChequeTaskProcessor(Devices.IChequeTaskProcessor processor);

        IDisposable AddButtonToPluginsMenu(string caption, Action<IViewManager> onClick);
    }

    public static class PluginContext
    {
        public static IOperationService Operations { get; set; }
    }

    /// <summary>The host's side: keeps what the plug-in registered until its IDisposable is disposed.</summary>
    public sealed class HostOperations : IOperationService
    {
        public List<Devices.IChequeTaskProcessor> ChequeTaskProcessors { get; } = new List<Devices.IChequeTaskProcessor>();

        public Dictionary<string, Action<IViewManager>> PluginsMenu { get; } = new Dictionary<string, Action<IViewManager>>();

        public IDisposable RegisterChequeTaskProcessor(Devices.IChequeTaskProcessor processor)
        {
            ChequeTaskProcessors.Add(processor);
            return Disposable.Create(() => ChequeTaskProcessors.Remove(processor));
        }

        public IDisposable AddButtonToPluginsMenu(string caption, Action<IViewManager> onClick)
        {
            PluginsMenu.Add(caption, onClick);
            return Disposable.Create(() => PluginsMenu.Remove(caption));
        }
    }
}

namespace Resto.Front.Api.Devices
{
    public interface IChequeTaskProcessor : IDisposable
    {
        bool IsPrimary { get; }

        BeforeDoChequeActionResult BeforeDoChequeAction(ChequeTask chequeTask, ICashRegisterInfo device,
            CashRegisterChequeExtensions chequeExtensions, IViewManager viewManager);

        void AfterDoChequeAction(ChequeTask chequeTask, PostResult result, ICashRegisterInfo device,
            IOperationService operationService, IViewManager viewManager);
    }
}

namespace Resto.Front.Api.Data.Device
{
    public interface ICashRegisterInfo
    {
    }

    public class CashRegisterChequeExtensions
    {
    }
}

namespace Resto.Front.Api.Data.Device.Results
{
    public class PostResult
    {
    }

    public class BeforeDoChequeActionResult
    {
    }
}

namespace Resto.Front.Api.Data.Device.Tasks
{
    public class ChequeTask
    {
    }

    public class Ffd11CorrectionTask
    {
    }
}

namespace Resto.Front.Api.Data.Security
{
    public interface IUser
    {
    }
}

namespace Resto.Front.Api.UI
{
    public interface IViewManager
    {
    }
}
