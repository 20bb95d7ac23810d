namespace MitaBex.HW
{
    /// <summary>The camera families CameraDevice drives.</summary>
    public enum CameraType
    {
        Basler,
        USB,
        DahengCamera,
        PtGrey,
        Lotus,
        GigE,
    }

    /// <summary>8-bit pixel formats: mono, or the raw mosaic of a colour sensor. BayerXX names BayerXX8 too.</summary>
    public enum Camera_PixelFormat
    {
        Mono8,
        BayerBG8,
        BayerGB8,
        BayerGR8,
        BayerRG8,
        BayerBG = BayerBG8,
        BayerGB = BayerGB8,
        BayerGR = BayerGR8,
        BayerRG = BayerRG8,
    }

    /// <summary>What starts an exposure while the trigger is enabled: a software command, an action command to a
    /// camera group, or a signal on an input line (Hardware, Line1, External_0).</summary>
    public enum Camera_TriggerSource
    {
        Software,
        Hardware,
        Action,
        External_0,
        Line1,
    }

    /// <summary>How binned pixels combine: summed (AddRaw) or averaged.</summary>
    public enum Camera_BinningMethodHorizontal
    {
        AddRaw,
        Average,
    }

    public enum Camera_BinningMethodVertical
    {
        AddRaw,
        Average,
    }
}
