/*
 * Small enums naming a side, laser intensity levels and control signal kinds.
 */
namespace MitaBex.App
{
    enum Side
    {
        Left,
        Right
    }

    enum LaserIntensity
    {
        Low, Medium, High, Max
    }

    enum ControlSignal
    {
        PulsingData,
        SimpleDO,
        Ptgrey3V3
    }
}
