namespace MitaBex.HW
{
    /// <summary>
    /// A data acquisition device with digital pins, polled for input changes.
    /// </summary>
    public interface IDaqDevice
    {
        delegate void OnDigitalPinStateChanged(PinInfo pin, bool old_value, bool new_value);
    }
}
