// Modes of the RENMEREN image effects. Members cast to int go to the "Hidden/BRIRITOR/*" shaders
// (`_BlendMode`), so their order is the shader's numbering.
namespace RENMEREN
{
    public enum BlendModeBloom
    {
        Add,
        Screen
    }

    public enum BlurMode
    {
        Normal,
        Bilateral,
        Radial,
        TiltShift
    }

    public enum BMode
    {
        Simple,
        DepthNormal
    }

    public enum TsMode
    {
        Linear,
        Radial
    }

    public enum CkMode
    {
        Color,
        Negative,
        HSV,
        Vibrance
    }

    public enum BlendModeColor
    {
        Add,
        Multiply,
        Screen,
        Overlay
    }

    public enum BlendModeVignette
    {
        Multiply,
        Add,
        Screen
    }
}
