// Stand-in for 2D Toolkit (tk2d): a toggle button with a text describing it.
public class tk2dUIToggleControl : tk2dUIToggleButton
{
	public tk2dTextMesh descriptionTextMesh;
}
