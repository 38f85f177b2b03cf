// The example host: does iikoFront's part for the plug-in and no more.
// Usage: mono FrontHost.exe <remote configuration .json> [seconds to stay loaded]
using System;
using System.IO;
using System.Threading;
using Resto.Front.Api;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using TerminalService.Sdk;

namespace FrontHost
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var host = new HostOperations();
            PluginContext.Operations = host;

            using (new Plugin.EntryPoint())
            {
                foreach (var processor in host.ChequeTaskProcessors)
                {
                    var answer = processor.BeforeDoChequeAction(new ChequeTask(), null,
                        new CashRegisterChequeExtensions(), null);
                    processor.AfterDoChequeAction(new ChequeTask(), new PostResult(), null, host, null);
                    Console.WriteLine($"Cheque task processor {processor.GetType().Name}: " +
                                      $"IsPrimary {processor.IsPrimary}, answered {answer}");
                }

                Console.WriteLine("Plug-ins menu: " + string.Join(", ", host.PluginsMenu.Keys));

                LocalTerminalService.Instance.PushConfiguration(File.ReadAllText(args[0]));
                foreach (var attribute in LocalTerminalService.Instance.Attributes)
                {
                    Console.WriteLine($"Attribute sent: {attribute.Key} = {attribute.Value}");
                }

                var configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin_config.json");
                Console.WriteLine($"{configPath}:{Environment.NewLine}{File.ReadAllText(configPath)}");

                var seconds = args.Length > 1 ? int.Parse(args[1]) : 0;
                Console.WriteLine($"Staying loaded for {seconds} s");
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
            }

            Console.WriteLine($"Unloaded; still registered: {host.ChequeTaskProcessors.Count} cheque task processors, " +
                              $"{host.PluginsMenu.Count} plug-ins menu buttons");
        }
    }
}
