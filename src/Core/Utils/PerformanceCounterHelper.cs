using System;
using System.Diagnostics;

namespace QPulseWebServices.Core.Utils
{
    /// <summary>
    /// Times a block; a block that takes longer than the threshold is traced as a warning.
    /// </summary>
    internal class PerformanceCounterHelper : IDisposable
    {
        private readonly string _name;
        private readonly int _thresholdSeconds;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        internal PerformanceCounterHelper(string name, int thresholdSeconds)
        {
            _name = name;
            _thresholdSeconds = thresholdSeconds;
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            if (_stopwatch.Elapsed.TotalSeconds > _thresholdSeconds)
            {
                Trace.TraceWarning("{0} took {1:0.000} s, over its threshold of {2} s.", _name, _stopwatch.Elapsed.TotalSeconds, _thresholdSeconds);
            }
        }
    }
}
