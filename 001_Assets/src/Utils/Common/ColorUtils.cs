// Colours of the texts: the texture gradient ids as the int that tk2dTextMesh.textureGradient takes.
public static class ColorUtils
{
	public static class TextureGradient
	{
		public const int GREEN = (int)global::TextGradient.GREEN;
		public const int YELLOW = (int)global::TextGradient.YELLOW;
		public const int RED = (int)global::TextGradient.RED;
	}
}
