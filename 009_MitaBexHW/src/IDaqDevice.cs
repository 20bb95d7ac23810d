namespace MitaBex.HW
{
    /// <summary>
    /// A data acquisition device with digital pins, polled for input changes.
    /// </summary>
    public interface IDaqDevice
    {
        bool IsConnected { get; }
        PinMap PinMap { get; set; }

        bool Connect();
        void Disconnect();
        bool Start();
        void Stop();
        void Pause();
        void Resume();

        bool ReadDigitalPin(PinInfo pin);
        void WriteDigitalPin(PinInfo pin, bool value);

        event OnDigitalPinStateChanged DIOPinStateChanged;

        delegate void OnDigitalPinStateChanged(PinInfo pin, bool old_value, bool new_value);
    }
}
