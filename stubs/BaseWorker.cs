// Stand-in for Awesome.Worker.Base (a package that cannot be had here): a named worker whose Elapsed runs on a timer.
using System;
using System.Threading;
using Serilog;

namespace Awesome.Worker.Base
{
    public abstract class BaseWorker : IDisposable
    {
        private readonly string _name;
        private readonly TimeSpan _interval;
        private Timer _timer;

        protected BaseWorker(string name, TimeSpan interval, ILogger logger)
        {
            _name = name;
            _interval = interval;
            Logger = logger;
        }

        protected ILogger Logger { get; }

        public void Start() => _timer = new Timer(_ => Elapsed(), null, _interval, _interval);

        public abstract void Elapsed();

        public void Dispose()
        {
            _timer?.Dispose();
            Logger.Debug("[{WorkerName}] Stopped", _name);
        }
    }
}
