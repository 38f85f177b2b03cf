/*
 * Worker that starts itself when constructed and, on each 30-second tick, only writes a debug log
 * line.
 */
using Awesome.Worker.Base;
using Plugin.Sdk.Extensions;
using Serilog;
using Plugin.Sdk.Attributes;

namespace Plugin.App.Workers
{
    [Precreation()]
    public class SendOrdersWorker : BaseWorker
    {
        public SendOrdersWorker(ILogger logger) : base("SendOrdersWorker", 30.Seconds(), logger)
        {
            Start();
        }

        public override void Elapsed()
        {
            Logger.Debug("[{WorkerName}] Tick", "SendOrdersWorker");
        }
    }
}
