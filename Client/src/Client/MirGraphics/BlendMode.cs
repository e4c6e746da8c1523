/*
 * How a blended image mixes with what lies under it: NONE draws it plainly.
 */
namespace Client.MirGraphics
{
    public enum BlendMode
    {
        NONE,
        DestinationAlpha,
    }
}
