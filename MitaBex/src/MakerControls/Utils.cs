using System;
using Abeo.Controls.Dialogs;

namespace Abeo.Controls
{
    public static class Utils
    {
        /// <summary>FormWorkingProgress.DoWork under the name FormLogViewer uses.</summary>
        public static void ShowBusyForm(string message, Action work) => FormWorkingProgress.DoWork(message, work);
    }
}
