/*
 * Source block that outputs a stopwatch's elapsed milliseconds as an Int on each execution and
 * follows the simulation's start, stop, pause and resume calls.
 */
using System;
using System.Diagnostics;

namespace MitaBex.Sim.Core
{
    public class BlockTime : BlockSingleOutputSourceBase
    {
        private Stopwatch sw = new Stopwatch();
        public BlockTime() : base(DataType.Int) {
            Text = "t=0ms";
            CalcGeometry();
        }

        public override void Start()
        {
            // Restart resets the elapsed time to zero, so each run begins at t=0.
            sw.Restart();
        }

        public override void Stop()
        {
            sw.Stop();
        }

        public override void Pause()
        {
            // Pause only stops the stopwatch; Resume continues from the paused total instead of
            // resetting it.
            sw.Stop();
        }

        public override void Resume()
        {
            sw.Start();
        }

        public override void Execute()
        {
            long t = sw.ElapsedMilliseconds;
            Out.Data.IntValue = t;
            Text = String.Format("t={0}ms", t);
            Out.NotifyAll();
        }
    }
}
