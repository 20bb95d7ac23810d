namespace MitaBex.HW
{
    /// <summary>
    /// The function of a digital pin. Input/INPUT and Output/OUTPUT are other names of DI and DO, as the robot
    /// clients call them.
    /// </summary>
    public enum PinFunc
    {
        DI = 0,
        DO = 1,
        Input = DI,
        Output = DO,
        INPUT = DI,
        OUTPUT = DO,
    }
}
