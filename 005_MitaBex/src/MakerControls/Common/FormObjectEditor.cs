namespace Abeo.Controls.Common
{
    /// <summary>
    /// The property-grid dialog for one object under the name the maker's forms use; it is
    /// MitaBex.Dialogs.FormObjectProperty. Without a title the object's type name is shown.
    /// </summary>
    public class FormObjectEditor : MitaBex.Dialogs.FormObjectProperty
    {
        public FormObjectEditor(object obj, string title = null)
            : base(obj, title ?? obj?.GetType().Name ?? "")
        {
        }
    }
}
