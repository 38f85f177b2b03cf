/*
 * Code-built WPF form for ConfiguratorViewModel. Text boxes and check boxes are two-way bound to
 * the view model's settings, and the buttons are bound to its save and close commands. Bindings
 * exist only while the view is activated and are released through the WhenActivated disposable.
 * The control's own Visibility follows the save command's IsExecuting flag. A theme from
 * ResourceService, if Splat supplies one, is applied to the resources.
 */
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using ReactiveUI;
using Splat;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Wpf.Converters;
using Plugin.Sdk.Wpf.Services;

namespace Plugin.App.Wpf.Views
{
    public class ConfiguratorView : UserControl, IViewFor<ConfiguratorViewModel>
    {
        private readonly TextBox _serverInput;
        private readonly TextBox _apiKeyInput;
        private readonly CheckBox _darkModeCheckBox;
        private readonly CheckBox _pluginDisabledCheckBox;
        private readonly Button _saveButton;
        private readonly Button _closeButton;

        public ConfiguratorView()
        {
            _serverInput = new TextBox();
            _apiKeyInput = new TextBox();
            _darkModeCheckBox = new CheckBox { Content = "Темная тема" };
            _pluginDisabledCheckBox = new CheckBox { Content = "Отключить плагин" };

            _saveButton = new Button { Content = "СОХРАНИТЬ" };
            _closeButton = new Button { Content = "ЗАКРЫТЬ" };

            // Controls are created first and CreateContent places these same instances, so the
            // bindings below attach to what is displayed.
            Content = CreateContent();

            this.WhenActivated(disposable =>
            {
                this.Bind(ViewModel, x => x.Server, x => x._serverInput.Text).DisposeWith(disposable);
                this.Bind(ViewModel, x => x.ApiKey, x => x._apiKeyInput.Text).DisposeWith(disposable);
                this.Bind(ViewModel, x => x.DarkMode, x => x._darkModeCheckBox.IsChecked).DisposeWith(disposable);

                this.Bind(ViewModel, vm => vm.PluginDisabled, v => v._pluginDisabledCheckBox.IsChecked)
                    .DisposeWith(disposable);

                this.BindCommand(ViewModel, x => x.SaveConfigCommand, x => x._saveButton).DisposeWith(disposable);

                // The entire control's Visibility, not just the button's, is tied to whether a
                // save is running, via TrueToHiddenConverter.
                this.WhenAnyObservable(x => x.ViewModel.SaveConfigCommand.IsExecuting)
                    .BindTo(this, x => x.Visibility, null, new TrueToHiddenConverter())
                    .DisposeWith(disposable);

                this.BindCommand(ViewModel, x => x.CloseCommand, x => x._closeButton).DisposeWith(disposable);
            });

            // Locator.Current and the service may both be absent; the null checks then leave the
            // default resources in place.
            var resourceService = Locator.Current?.GetService<ResourceService>();
            resourceService?.SetTheme(Resources);
        }

        private UIElement CreateContent()
        {
            // A 640-unit-wide column with a 30-unit margin; children stack top to bottom in the
            // order added.
            var root = new StackPanel { Width = 640, Margin = new Thickness(30) };

            root.Children.Add(new TextBlock
            {
                Text = "НАСТРОЙКИ ПЛАГИНА",
                Margin = new Thickness(0, 0, 0, 25)
            });

            root.Children.Add(new TextBlock { Text = "Сервер" });
            root.Children.Add(_serverInput);

            root.Children.Add(new TextBlock { Text = "API key", Margin = new Thickness(0, 18, 0, 0) });
            root.Children.Add(_apiKeyInput);

            root.Children.Add(_darkModeCheckBox);
            root.Children.Add(_pluginDisabledCheckBox);

            var buttonsGrid = new Grid
            {
                Margin = new Thickness(0, 28, 0, 0)
            };

            // Three columns: two equal star columns around a fixed 20-unit gap.
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition());
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // Close stays in column 0 by default and Save goes to column 2, so the buttons sit on
            // either side of the gap.
            Grid.SetColumn(_saveButton, 2);

            buttonsGrid.Children.Add(_closeButton);
            buttonsGrid.Children.Add(_saveButton);

            root.Children.Add(buttonsGrid);

            return root;
        }

        public ConfiguratorViewModel ViewModel
        {
            get => (ConfiguratorViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// Dependency property backing ViewModel, so WPF and ReactiveUI bindings see when it
        /// changes.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(nameof(ViewModel),
            typeof(ConfiguratorViewModel), typeof(ConfiguratorView));

        /// <summary>
        /// Untyped IViewFor access. The cast throws for anything other than a
        /// ConfiguratorViewModel, while null passes through.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ConfiguratorViewModel)value;
        }
    }
}
