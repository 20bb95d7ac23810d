/*
 * Keeps the app's UI language: Init loads it via Registry at startup, SetLanguage switches and
 * saves it, and ApplyLanguage relocalizes a container's controls in that language.
 */
using System.Linq;

namespace MitaBex.App
{
    public class Global
    {
        public static string Language = "en-US";
        public static void SetLanguage(string language)
        {
            Language = language;
            // Only the calling thread's UI culture changes.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);
            Registry.SetValue("Language", language);
        }

        public static void Init()
        {
            Language = Registry.GetStringValue("Language", "en-US");
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Language);
        }


        public static void ApplyLanguage(System.Windows.Forms.ContainerControl container)
        {
            // Resources come from FormMain's set for every container, and only direct child
            // controls are updated, not nested ones.
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            foreach (var control in container.Controls.OfType<System.Windows.Forms.Control>())
                resources.ApplyResources(control, control.Name, new System.Globalization.CultureInfo(Language));
        }
    }
}
