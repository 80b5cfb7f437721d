/*
 * Small shared types: a service provider that asks several providers in turn, the progress of a
 * long operation, and an available update found in the update feed.
 */
using System;
using System.Linq;

namespace Lorvinor.Recorder.Core.Utilities
{
    /// <summary>Answers with the first provider that knows the service.</summary>
    public sealed class CombinedServiceProvider : IServiceProvider
    {
        private readonly IServiceProvider[] _providers;

        public CombinedServiceProvider(params IServiceProvider[] providers)
        {
            _providers = providers.Where(p => p != null).ToArray();
        }

        public object GetService(Type serviceType) => _providers.Select(p => p.GetService(serviceType)).FirstOrDefault(s => s != null);
    }

    public sealed class AsyncProgressInfo
    {
        public AsyncProgressInfo(string text, double percent)
        {
            Text = text;
            Percent = percent;
        }

        public string Text { get; }

        /// <summary>0 to 100, or a negative value when the progress is unknown.</summary>
        public double Percent { get; }

        public override string ToString() => Text;
    }

    public sealed class UpdateInfo
    {
        public Version Version { get; set; }
        public string Url { get; set; }
        public long Size { get; set; }
        public string ReleaseNotesUrl { get; set; }
        public string Content { get; set; }
    }
}
