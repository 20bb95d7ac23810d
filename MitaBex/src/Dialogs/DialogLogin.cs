// Stand-in for the sign-in dialog (a sign-in service is not rebuilt): it asks for a code. OK
// grants the permission and Cancel refuses it; a code registered with AddAction runs its action.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MitaBex.Dialogs
{
    public class DialogLogin : FormAskText
    {
        private static readonly Dictionary<string, Action> _actions = new Dictionary<string, Action>();

        public static void AddAction(string code, Action action)
        {
            lock (_actions) _actions[code] = action;
        }

        /// <summary>True when the user confirms with OK.</summary>
        public static bool Prompt()
        {
            using (var dialog = new DialogLogin())
            {
                if (dialog.ShowDialog() != DialogResult.OK) return false;
                Action action;
                lock (_actions) _actions.TryGetValue(dialog.Answer, out action);
                action?.Invoke();
                return true;
            }
        }

        public DialogLogin() : base("Login", "Code", true)
        {
            TopMost = true;
        }
    }
}
