// Stand-in for 2D Toolkit (tk2d): a clipped sprite, kept as a sprite that draws nothing.
public class tk2dClippedSprite : tk2dBaseSprite
{
}
