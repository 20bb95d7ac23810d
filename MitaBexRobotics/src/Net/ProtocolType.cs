namespace MitaBex.Net
{
    /// <summary>
    /// Link a robot client uses for a request: TCP (text commands) or UDP (binary packets).
    /// </summary>
    public enum ProtocolType
    {
        TCP, UDP
    }
}
