// Stand-in for 2D Toolkit (tk2d): the press tween of a UI item. A press tween ends at the scale the item had,
// and nothing is drawn in between, so it leaves the item as it is.
public class tk2dUITweenItem : tk2dUIBaseItemControl
{
	public void ButtonDown() { }
}
