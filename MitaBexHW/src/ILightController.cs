namespace MitaBex.HW
{
    /// <summary>
    /// A light controller with numbered channels that are switched on and off and dimmed in percent.
    /// </summary>
    public interface ILightController
    {
        delegate void StatusChangedEventHandler(ILightController sender);
    }
}
