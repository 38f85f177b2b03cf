/*
 * Loads and unloads the real entry point against the in-memory host, then checks what it
 * registers, what it removes and what it logs.
 */
using System.IO;
using System.Threading;
using Plugin;
using Plugin.App.Processors;
using Resto.Front.Api;
using Xunit;

namespace SailPlay.Front.Plugin.Tests
{
    public class PluginTests
    {
        private readonly HostOperations _host = new HostOperations();

        /// <summary>
        /// Must come before construction, because the entry point registers through
        /// PluginContext.Operations.
        /// </summary>
        public PluginTests() => PluginContext.Operations = _host;

        [Fact]
        public void LoadRegistersWithTheHostAndUnloadRemovesIt()
        {
            using (new EntryPoint())
            {
                var processor = Assert.Single(_host.ChequeTaskProcessors);
                Assert.IsType<ChequeTaskProcessor>(processor);
                Assert.False(processor.IsPrimary);
                Assert.Contains("SailPlay", _host.PluginsMenu.Keys);
            }

            Assert.Empty(_host.ChequeTaskProcessors);
            Assert.Empty(_host.PluginsMenu);
        }

        [Fact]
        public void SendOrdersWorkerTicksInThePluginLogWhileLoaded()
        {
            var log = Path.ChangeExtension(typeof(EntryPoint).Assembly.Location, ".log");
            // Deleting the log first leaves only this run's lines in it.
            File.Delete(log);

            using (new EntryPoint())
            {
                Thread.Sleep(31000);
            }

            var lines = File.ReadAllText(log);
            Assert.Contains("[DBG] [SendOrdersWorker] Tick", lines);
            // The worker's Stopped line can come last only if the worker is disposed after the
            // entry point logs "Plug-in stopped", that is, together with the container.
            Assert.EndsWith("[SendOrdersWorker] Stopped", lines.TrimEnd());
        }
    }
}
