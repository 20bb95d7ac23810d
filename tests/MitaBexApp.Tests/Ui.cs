using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MitaBex;

namespace MitaBexApp.Tests
{
    /// <summary>
    /// Drives the forms as a user would where the jobs need it: answers the shared file dialogs of DialogUtils,
    /// reaches the forms' controls and handlers by name, and catches what the program logs.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object obj, string name)
        {
            for (var t = obj.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, Any) is FieldInfo f) return (T)f.GetValue(obj);
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        public static object Call(object obj, string name, params object[] args) => obj.GetType().GetMethod(name, Any).Invoke(obj, args);

        public static void Click(object obj, string handler) => Call(obj, handler, null, EventArgs.Empty);

        /// <summary>
        /// The next file dialog that DialogUtils shows (Mono's dialog) gets path typed into its name box and is confirmed.
        /// </summary>
        public static void AnswerFileDialog(string path)
        {
            var timer = new Timer { Interval = 50 };
            int seen = 0;
            timer.Tick += (s, e) =>
            {
                foreach (var name in new[] { "m_openFileDialog", "m_saveFileDialog" })
                {
                    var dlg = (FileDialog)typeof(DialogUtils).GetField(name, Any).GetValue(null);
                    var form = (Form)typeof(FileDialog).GetField("form", Any).GetValue(dlg);
                    // Answered once the dialog has stood for a while: closing it while it still lists its folder
                    // can deadlock Mono's file view.
                    if (form == null || !form.Visible || ++seen < 8) continue;
                    timer.Stop();
                    timer.Dispose();
                    ((Control)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dlg)).Text = path;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dlg)).PerformClick();
                    return;
                }
            };
            timer.Start();
        }

        /// <summary>Runs action with a file dialog answered by path.</summary>
        public static void WithFile(string path, Action action)
        {
            AnswerFileDialog(path);
            action();
        }

        public static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "mitabexapp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>Keeps the lines the program logs while it is registered.</summary>
    class LogCatcher : ILogger, IDisposable
    {
        readonly List<string> _lines = new List<string>();
        /// <summary>A copy of the lines so far (the program may log from its threads meanwhile).</summary>
        public List<string> Lines { get { lock (_lines) return new List<string>(_lines); } }
        public bool ShowDateTime { get; set; }

        public LogCatcher() { Logger.Add(this); }

        public void Log(LogLevel level, string timestr, string msg) { lock (_lines) _lines.Add(level + " " + msg); }

        public void Clear() { lock (_lines) _lines.Clear(); }

        public void Dispose() => Logger.Remove(this);
    }
}
