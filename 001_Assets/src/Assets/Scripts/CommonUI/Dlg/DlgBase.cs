/*
 * Base class for pooled dialogs. Awake caches the base sprite and its starting position, wires the
 * close button to closeDlg and subscribes to language changes. It calls onChangeLanguage once so a
 * subclass fills in its text at once. Subclasses that look up their own children must do so before
 * calling base.Awake. closeDlg fades the dialog, can shrink it toward a point set by
 * setClosePosition, and despawns it into the "Dlg" pool. OnDespawn then restores the sprite's
 * position and scale for the next spawn.
 */
using System.Collections;
using UnityEngine;

public abstract class DlgBase : MonoBehaviour 
{
	private tk2dUITweenItem dlg_tween_item;
	protected TweenUIColorGroup ui_color_group;
	public tk2dTextMesh txt_title;
	public tk2dTextMesh txt_subtitle;
	public tk2dSlicedSprite spr_base;
	public ButtonScript btn_ok;
	public ButtonScript btn_cancel;
	public ButtonScript btn_close;

	[HideInInspector]
	public string sorting_layer_name = "DLGLayer0";
	public bool hide_of_another_dlg_open = true;
	protected SoundUIId sound_dlg_open = SoundUIId.DLG_OPEN;
	protected SoundUIId sound_dlg_close = SoundUIId.DLG_CLOSE;
	/// <summary>
	/// One-shot request set by setClosePosition; closeDlg uses it for a single close and then
	/// resets it.
	/// </summary>
	private bool close_to_position = false;
	private Vector3 position_to_close = Vector3.zero;
	/// <summary>
	/// Base sprite position taken in Awake; OnDespawn restores its x and y but keeps the current z.
	/// </summary>
	private Vector2 dlg_position = Vector2.zero;
	private float close_tween_duration = 0.2f;

	protected virtual void Awake() 
	{ 
		// Falls back to a sprite on this object, because the code below and OnDespawn dereference
		// spr_base.
		if (spr_base == null) 
		{
			spr_base = GetComponent<tk2dSlicedSprite>();
		}
		dlg_position = spr_base.transform.position;
		if (btn_close)
		{
			btn_close.action_click += closeDlg;
		}
		dlg_tween_item = GetComponent<tk2dUITweenItem>();
		ui_color_group = GetComponentInChildren<TweenUIColorGroup>();

		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		// Called once here so subclass labels are filled before the first language change event.
		onChangeLanguage();
	}

	public void setTitle( string name_title )
	{
		if (txt_title != null) 
		{
			if (name_title != null)
			{
				txt_title.text = name_title;
			}
		}
	}

	public void setScaledTitle(string str_title)
	{
		if (txt_title != null)
		{
			if (str_title != null)
			{
				tk2dTextMeshExpands.scaledOneLineText(txt_title, str_title);
			}
		}
	}

	public void setSubtitle( string name_subtitle )
	{
		if (txt_subtitle != null) 
		{
			if (name_subtitle != null)
			{
				txt_subtitle.text = name_subtitle;
			}
		}
	}

	public void changeSortingLayer(string sorting_layer_name = "DLGLayer0")
	{
		this.sorting_layer_name = sorting_layer_name;

		LayersManager.changeSortingLayer(gameObject, sorting_layer_name);
	}

	public void setClosePosition(Vector3 pos)
	{
		// Only the next closeDlg uses this; it clears the flag afterwards.
		close_to_position = true;
		position_to_close = pos;
	}

	public virtual void closeDlg()
	{
		Dbg.logFormat("DlgBase.closeDlg()   {0}", gameObject.name);

		if (ui_color_group != null)
		{
			ui_color_group.setGroupAlpha(0f, close_tween_duration, 0f);
		}

		// The despawn waits for the close tween, e.g. 0.2 s, so the shrink animation can finish
		// before the object returns to the pool.
		float delay_despawn = 0;
		// The tween needs an active object to run coroutines and a time scale above 0.1. Otherwise
		// it would stall, so the dialog despawns at once.
		if (close_to_position && gameObject.activeInHierarchy && Time.timeScale > 0.1f)
		{
			StartCoroutine(TweenUI.tweenScaleGameObj(spr_base.gameObject, spr_base.transform.localScale.x, 0, close_tween_duration, 0, null));
			StartCoroutine(TweenUI.tweenGameObjInLocalPos(spr_base.gameObject, spr_base.transform.position, position_to_close, close_tween_duration, 0, null));
			delay_despawn = close_tween_duration;
		}

		PoolManager.Pools["Dlg"].Despawn(gameObject, delay_despawn);

		SkyViewEventManager.closeDlg(this);
		UIEventManager.dlgClose(this);

		// Reset so a later close without setClosePosition despawns at once without tweening.
		position_to_close = Vector3.zero;
		close_to_position = false;
	}

	#region PoolManagers
	private IEnumerator OnSpawn()
	{
		if (dlg_tween_item != null)
		{
			dlg_tween_item.ButtonDown();
		}
		
		if (ui_color_group != null)
		{
			ui_color_group.setGroupAlpha(-1f, close_tween_duration, 0f);
		}

		Managers.audioManager().playUI(sound_dlg_open);

		yield return null;
	}

	private IEnumerator OnDespawn()
	{
		// Undoes the close tween's move and shrink so the pooled dialog reopens at its original
		// spot and scale.
		spr_base.transform.position = new Vector3(dlg_position.x, dlg_position.y, spr_base.transform.position.z);
		spr_base.transform.localScale = Vector3.one;

		Managers.audioManager().playUI(sound_dlg_close);

		yield return null;
	}

	#endregion

	protected virtual void onChangeLanguage() {}

	protected GameObject spawnItem( ItemsUIIds items_ui_ids, Transform root )
	{
		return MonoBehaviourExpands.mySpawnItem(this, items_ui_ids, root, sorting_layer_name);
	}

	protected void despawnItems(GridLayout grid_layout)
	{
		MonoBehaviourExpands.myDespawnItems(this, grid_layout);
	}

	protected void despawnItem(GameObject go_item)
	{
		MonoBehaviourExpands.myDespawnItem(this, go_item);
	}
}
