/*
 * Polls a condition every 20 ms until it holds, throwing TimeoutException once the wall-clock
 * deadline (10 seconds by default) has passed.
 */
using System;
using System.Threading;

namespace MitaBexRobotics.Tests
{
    static class StandIn
    {
        public static void WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                Thread.Sleep(20);
            }
        }
    }
}
