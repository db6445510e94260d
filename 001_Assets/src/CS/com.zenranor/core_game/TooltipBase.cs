/*
 * Base for tooltips that plays an open sound and, on close, despawns its object into the "Dlg"
 * pool. Its setPosition places the content beside the touch point, kept inside vertical borders
 * that subclasses can change.
 */
using UnityEngine;

public abstract class TooltipBase : MonoBehaviour
{
	protected const float HIDE_SECONDS = 0.5f;
	private const float BORDER_UP_Y = 60f;
	private const float BORDER_DOWN_Y = 5f;

	protected SoundUIId sound_tip_open = SoundUIId.TOOLTIP_OPEN;

	public void playSoundOpen()
	{
		Managers.audioManager().playUI(sound_tip_open);
	}

	public virtual void closeTip()
	{
		Dbg.logFormat("TooltipBase.closeTip()   {0}", gameObject.name);
		PoolManager.Pools["Dlg"].Despawn(gameObject);
	}

	protected void setPosition(Vector3 touch_pos, Vector2 half_size, Transform content_tra)
	{
		// If the touch is right of centre (x > 0), the box goes left by the finger offset plus
		// half its width; otherwise it goes right by the same amount.
		Vector2 pos = CommonFuncsView.touchToScreen(touch_pos);
		if (pos.x > 0f)
		{
			pos.x = pos.x - fingerOffsetX - half_size.x;
		}
		else
		{
			pos.x = pos.x + fingerOffsetX + half_size.x;
		}
		// The box centre is raised by half its height, then clamped. For example, with half screen
		// height 320, half box height 40 and border 60, y is held within -220 to 220.
		float up_y = CommonFuncsView.halfScreenSize.y - half_size.y - borderUpY;
		float down_y = half_size.y + borderUpY - CommonFuncsView.halfScreenSize.y;
		pos.y = Mathf.Clamp(pos.y + half_size.y, down_y, up_y);
		content_tra.position = new Vector3(pos.x, pos.y, content_tra.position.z);
	}

	protected float fingerOffsetX
	{ 
		// Horizontal finger offset grows with screen dpi, so the gap stays about the same physical
		// size across devices.
		get { return CommonFuncsView.dpi * 0.4f; }
	}

	protected float fingerOffsetUpY
	{ 
		get { return CommonFuncsView.dpi * 0.2f; }
	}

	protected float fingerOffsetDownY
	{ 
		get { return CommonFuncsView.dpi * 0.2f; }
	}

	protected virtual float borderUpY
	{
		get { return BORDER_UP_Y; }
	}

	protected virtual float borderDownY
	{
		get { return BORDER_DOWN_Y; }
	}
}
