using System.Diagnostics;

namespace MitaBex
{
    /// <summary>
    /// A stopwatch in milliseconds. It runs from construction; Tic restarts it, Toc and Elapsed
    /// read the time since the last start.
    /// </summary>
    public class TicToc
    {
        private readonly Stopwatch _sw = Stopwatch.StartNew();

        public void Tic() => _sw.Restart();

        public double Toc() => Elapsed;

        public double Elapsed => _sw.Elapsed.TotalMilliseconds;
    }
}
