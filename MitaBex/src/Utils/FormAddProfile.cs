namespace MitaBex.Utils
{
    /// <summary>
    /// Asks for the name of a new type-info profile.
    /// </summary>
    public class FormAddProfile : Dialogs.FormAskText
    {
        public string ProfileName => Answer.Trim();

        public FormAddProfile() : base("Add profile", "Profile")
        {
        }
    }
}
