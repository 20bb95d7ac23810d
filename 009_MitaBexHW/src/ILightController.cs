namespace MitaBex.HW
{
    /// <summary>
    /// A light controller with numbered channels that are switched on and off and dimmed in percent.
    /// </summary>
    public interface ILightController
    {
        string Name { get; }
        bool Connected { get; }
        Settings.SettingObject Setting { get; }

        bool Connect();
        bool Disconnect();
        void SetEnable(int channel, bool enable);
        void SetValue(int channel, int percent);

        event StatusChangedEventHandler ConnectedEvent;
        event StatusChangedEventHandler DisconnectedEvent;

        delegate void StatusChangedEventHandler(ILightController sender);
    }
}
