/*
 * View model of the configuration dialog. It loads the plugin config into bindable properties on
 * construction, writes them back and saves on request, and closes the host window. All commands
 * share one CompositeDisposable. Loading and closing run on the main-thread scheduler, while
 * saving runs SaveConfig as a task and closes through the view's dispatcher. _config keeps the
 * loaded object, so a save mutates that instance.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Resto.Front.Api.UI;
using Serilog;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf.Interfaces;
using Plugin.Sdk.Wpf.ViewModels;

namespace Plugin.App.Wpf.ViewModels
{
    public class ConfiguratorViewModel : ReactiveObject, IRoutableViewModel, IEnableLogger
    {
        private readonly CompositeDisposable _compositeDisposable;
        private readonly IDialogService _dialogService;
        private readonly ILogger _logger;
        private readonly RemoteConfigurationService<PluginConfig> _configurationService;

        private PluginConfig _config;

        /// <summary>
        /// Looked up through the host screen's view on each access; null when HostScreen is not an
        /// AppRouterScreen.
        /// </summary>
        private Dispatcher Dispatcher => (HostScreen as AppRouterScreen)?.View.Dispatcher;

        public ConfiguratorViewModel(ILogger logger, IDialogService dialogService,
            RemoteConfigurationService<PluginConfig> configurationService, IViewManager viewManager, IScreen screen)
        {
            _compositeDisposable = new CompositeDisposable();

            // Empty strings rather than null until LoadCommandHandle fills them.
            Server = string.Empty;
            ApiKey = string.Empty;

            _configurationService = configurationService;
            _dialogService = dialogService;
            HostScreen = screen;

            _logger = logger;

            LoadCommand = ReactiveCommand.CreateFromObservable(() => LoadCommandHandle())
                .DisposeWith(_compositeDisposable);

            CloseCommand = ReactiveCommand.CreateFromObservable(() => CloseCommandHandle())
                .DisposeWith(_compositeDisposable);

            SaveConfigCommand = ReactiveCommand.CreateFromObservable(SaveConfigObservable)
                .DisposeWith(_compositeDisposable);

            // Exceptions surfacing from the save command go to the log instead of ReactiveUI's
            // default exception handler.
            SaveConfigCommand.ThrownExceptions.Subscribe(WriteExceptionToLog).DisposeWith(_compositeDisposable);

            // Loading starts at construction, so the fields show the stored configuration when the
            // view opens.
            LoadCommand.Execute().Subscribe().DisposeWith(_compositeDisposable);
        }

        private IObservable<Unit> CloseCommandHandle()
        {
            return Observable.Start(() => { Dispatcher.Invoke(CloseWindow); }, RxApp.MainThreadScheduler);
        }

        private void WriteExceptionToLog(Exception ex)
        {
            _logger?.Information(ex, ex.Message);
        }


        [Reactive] public string Server { get; set; }

        [Reactive] public string ApiKey { get; set; }

        [Reactive] public bool DarkMode { get; set; }

        [Reactive] public bool PluginDisabled { get; set; }

        public ReactiveCommand<Unit, Unit> SaveConfigCommand { get; }

        public ReactiveCommand<Unit, Unit> LoadCommand { get; }

        public ReactiveCommand<Unit, Unit> CloseCommand { get; }

        private IObservable<Unit> LoadCommandHandle()
        {
            return Observable.Start(() =>
            {
                // As registered, the service's Load falls back to defaults, so _config is not null
                // here.
                _config = _configurationService.Load();

                Server = _config.Server;
                ApiKey = _config.ApiKey;
                DarkMode = _config.DarkMode;
                PluginDisabled = _config.PluginDisabled;
            }, RxApp.MainThreadScheduler);
        }

        private void SaveConfig()
        {
            try
            {
                // Covers a save before loading has run; otherwise the loaded instance is reused.
                if (_config == null)
                {
                    _config = _configurationService.Load();
                }

                _config.Server = Server;
                _config.ApiKey = ApiKey;
                _config.DarkMode = DarkMode;
                _config.PluginDisabled = PluginDisabled;

                _configurationService.Save(_config);

                _dialogService.ShowNotification(
                    "Настройка завершена успешно".ToUpper(),
                    "Конфигурация сохранена.",
                    "хорошо".ToUpper());

                // SaveConfig is started as a task by SaveConfigObservable, so the close is
                // marshalled through the view's dispatcher.
                Dispatcher.Invoke(CloseWindow);
            }
            catch (Exception ex)
            {
                // An exception from loading, saving, notifying or closing is logged and reported
                // here, and the command itself completes normally.
                _logger.Error(ex, "Ошибка при сохранении конфигурации");

                _dialogService.ShowNotification(
                    "Ошибка",
                    "Не удалось сохранить конфигурацию.",
                    "Назад");
            }
        }

        private IObservable<Unit> SaveConfigObservable()
        {
            // The observable completes only when SaveConfig returns, so IsExecuting stays true for
            // the whole save; the view binds its visibility to that flag.
            return Observable.StartAsync(() => Task.Factory.StartNew(SaveConfig),
                RxApp.MainThreadScheduler);
        }

        public string UrlPathSegment { get; }
        public IScreen HostScreen { get; }

        private void CloseWindow()
        {
            (HostScreen as AppRouterScreen)?.View.Close();
        }
    }
}
