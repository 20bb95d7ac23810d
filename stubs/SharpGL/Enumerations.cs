// Stand-in for the SharpGL enumerations this code names (SharpGL is not served here). Values are OpenGL's.
namespace SharpGL.Enumerations
{
    public enum MatrixMode : uint
    {
        Modelview = 0x1700,
        Projection = 0x1701,
    }

    public enum BeginMode : uint
    {
        TriangleFan = 0x0006,
    }

    public enum FaceMode : uint
    {
        Front = 0x0404,
    }

    public enum PolygonMode : uint
    {
        Filled = 0x1B02,
    }
}

namespace SharpGL.Version
{
    public enum OpenGLVersion
    {
        OpenGL2_1,
    }
}

namespace SharpGL
{
    /// <summary>
    /// How the real control would host its OpenGL context; kept as a setting only.
    /// </summary>
    public enum RenderContextType
    {
        NativeWindow,
        HiddenWindow,
        FBO,
    }

    /// <summary>
    /// Manual: a frame is rendered when the control paints or DoRender is called; TimerBased: also FrameRate times a second.
    /// </summary>
    public enum RenderTrigger
    {
        TimerBased,
        Manual,
    }
}
