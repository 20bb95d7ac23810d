namespace MitaBex.MV
{
    /// <summary>
    /// Pixel layout of an Image. The numbers are stored in ASD files, so they must not change.
    /// Gray8, BGR24 and Float hold 1, 3 and 1 channels; POINT3f and POINT3i hold one 3D point (or
    /// index triple) per pixel. BGR8u is another name for BGR24.
    /// </summary>
    public enum PixelType
    {
        Gray8 = 0,
        BGR24 = 1,
        BGR8u = BGR24,
        Float = 2,
        POINT3f = 3,
        POINT3i = 4,
    }

    /// <summary>Element type of the image Integral returns.</summary>
    public enum ImageDepth
    {
        Float,
    }

    /// <summary>Structuring element of Erode and Dilate.</summary>
    public enum MorphShape
    {
        Rect,
    }

    /// <summary>Filter of Smooth. GAUSSIAN is another name for Gaussian.</summary>
    public enum SmoothMethod
    {
        Gaussian,
        GAUSSIAN = Gaussian,
    }

    /// <summary>Binary: pixels above the threshold become the maximum value, all others 0.</summary>
    public enum ThresholdType
    {
        Binary,
    }

    /// <summary>WeightedMean: the local threshold is the Gaussian-weighted mean of the block.</summary>
    public enum AdaptiveMethod
    {
        WeightedMean,
    }

    /// <summary>Marks DrawSymbol draws. CROSS is another name for Cross.</summary>
    public enum SymbolShape
    {
        Cross,
        CROSS = Cross,
        Circle,
    }
}
