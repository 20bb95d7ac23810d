/*
 * Reads the Windows precise system time when the API exists. The static constructor probes
 * GetSystemTimePreciseAsFileTime once and records the result in IsAvailable; UtcNow throws when it
 * is unavailable, so callers should check IsAvailable first.
 */
using System;
using System.Runtime.InteropServices;

namespace MitaBex.Utils
{
    public static class HighResolutionDateTime
    {
        public static bool IsAvailable { get; private set; }

        [DllImport("Kernel32.dll")]
        private static extern void GetSystemTimePreciseAsFileTime(out long filetime);

        public static DateTime UtcNow 
        { 
            get 
            { 
                if (!IsAvailable)
                {
                    throw new InvalidOperationException("High resolution clock isn't available.");
                }
                
                long filetime;
                GetSystemTimePreciseAsFileTime(out filetime);

                // The FILETIME value counts 100-nanosecond intervals since 1601 UTC, which
                // FromFileTimeUtc converts to a UTC DateTime.
                return DateTime.FromFileTimeUtc(filetime);
            }
        }

        static HighResolutionDateTime()
        {
            try
            {
                long filetime;
                // A missing entry point surfaces as EntryPointNotFoundException on the first call,
                // which marks the clock unavailable.
                GetSystemTimePreciseAsFileTime(out filetime);
                IsAvailable = true;
            }
            catch (EntryPointNotFoundException)
            {
                // Not running Windows 8 or higher.
                IsAvailable = false;
            }
        }
    }
}
