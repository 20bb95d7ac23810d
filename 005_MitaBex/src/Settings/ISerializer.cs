namespace MitaBex.Settings
{
    public enum WriteProtectionType
    {
        None,
        AskForConfirmation,
        AskForPermission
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
