namespace MitaBex.Settings
{
    public enum WriteProtectionType
    {
        None,
        AskForConfirmation,
        AskForPermission,
        // Levels named by the newer settings; the property grid asks only for the two above.
        ReadOnly,
        ReadOnlyWhenSaved,
        Full,
        Protected,
        Tunable,
        User,
        Service,
        Admin,
    }

    /// <summary>
    /// Contract for reading and writing Property_&lt;T&gt; values at the location given by Path.
    /// </summary>
    public interface ISerializer
    {
        void Write<T>(Property_<T> p);

        void Read<T>(Property_<T> p);

        void BeginSerialize();

        void EndSerialize();

        string GetPropertyPath<T>(Property_<T> p);

        string Path { get; }
    }
}
