using System;
using System.Diagnostics;

namespace Dravonix
{
    /// <summary>
    /// Logs how long the block that it guards took: using (new OProfiler("name")) { ... }.
    /// </summary>
    public class OProfiler : IDisposable
    {
        private readonly string name;
        private readonly Stopwatch watch = Stopwatch.StartNew();

        public OProfiler(string name)
        {
            this.name = name;
        }

        public void Dispose()
        {
            LogMan.Verbose("{0}: {1} ms", name, watch.ElapsedMilliseconds);
        }
    }
}
