// Stand-in for TerminalService.Sdk, the client of the maker's terminal service (a server, which cannot be had here):
// an in-process service that keeps the configuration subscriptions and the attributes it received.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TerminalService.Sdk.Interfaces;

namespace TerminalService.Sdk.Interfaces
{
    public interface ITerminalService
    {
        void SubscribeUpdateConfiguration<T>(Action<T> onUpdate);

        Task UpdateAttributesAsync(IEnumerable<KeyValuePair<string, string>> attributes, CancellationToken token);
    }
}

namespace TerminalService.Sdk
{
    public class LocalTerminalService : ITerminalService
    {
        private readonly List<Action<string>> _subscriptions = new List<Action<string>>();

        /// <summary>The terminal's service, as the plug-in SDK connects to it.</summary>
        public static LocalTerminalService Instance { get; } = new LocalTerminalService();

        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        public void SubscribeUpdateConfiguration<T>(Action<T> onUpdate) =>
            _subscriptions.Add(json => onUpdate(JsonConvert.DeserializeObject<T>(json)));

        /// <summary>Sends a configuration, as JSON, to every subscriber, as the server does.</summary>
        public void PushConfiguration(string json) => _subscriptions.ForEach(onUpdate => onUpdate(json));

        public virtual Task UpdateAttributesAsync(IEnumerable<KeyValuePair<string, string>> attributes,
            CancellationToken token)
        {
            foreach (var attribute in attributes)
            {
                Attributes[attribute.Key] = attribute.Value;
            }

            return Task.CompletedTask;
        }
    }
}
