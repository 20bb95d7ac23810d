/*
 * Caches once, when the class is first used, whether LicenseManager reports design-time usage.
 */
using System.ComponentModel;

namespace MitaBex.Utils
{
    public static class DesignerUtils
    {
        public static bool IsInDesignMode { get; }

        static DesignerUtils()
        {
            IsInDesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }
    }
}
