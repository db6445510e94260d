/*
 * Manages the game's tooltips: it loads the tooltip prefabs, spawns them from the "Dlg" pool under
 * the dialogs container and tracks what is shown in three independent slots (main, second and
 * static). Public Add* methods build the content inside a callback and pass it to delayTip, which
 * either runs it at once or schedules a single pending coroutine. That coroutine runs the callback
 * only if the press is still held after the wait. Only one delayed open can be pending, so every
 * new request cancels the previous one. Only the main slot raises the tipOpened and tipClose
 * events and drives AnyTipOpened.
 */
using System;
using UnityEngine;

public class TipManager : MonoBehaviour
{
    /// <summary>
    /// Found by name in Awake; every spawned tooltip is parented here.
    /// </summary>
    private GameObject gDialogsCont;

    /// <summary>
    /// Prefabs filled by LoadPrefab in Awake; the Add* methods dereference them, so they must not
    /// run before Awake.
    /// </summary>
    private GameObject prTooltipHeroBufParams;
	private GameObject prTooltipHeroInfo;
	private GameObject prTooltipRuneInfo;
	private GameObject prTooltipShopInfo;
	private GameObject prTooltipDynemicInfo;
	private GameObject prTooltipStaticInfo;
	private GameObject prTooltipMessage;
	private GameObject prTooltipBattleMagicInfo;

	/// <summary>
	/// Three separate slots: tip_show is the main tooltip, tip_another_show a second dynamic info
	/// on the FastMenu layer, and tip_static_show a static info. Opening one slot does not close
	/// the others.
	/// </summary>
	private TooltipBase tip_show;
	private TooltipBase tip_another_show;
	private TooltipBase tip_static_show;
	/// <summary>
	/// The one pending delayed open; each delayTip call stops it first, so only the latest request
	/// can ever show.
	/// </summary>
	private Coroutine tooltip_info_coroutine;

    public bool AnyTipOpened
    {
        get { return tip_show != null; }
    }

    public bool isTooltipHeroInfoOpened
    {
        get { return AnyTipOpened && tip_show is TooltipHeroInfoUI; }
    }

    public bool isTooltipInfoOpened
    {
        get { return AnyTipOpened && tip_show is TooltipDynamicInfoUI; }
    }

    /// <summary>
    /// With a null item this falls back to the mouse-based overload. ignore_is_pressed only affects
    /// the zero-delay path, where AddTooltipShopInfo uses it to open even when the item is not
    /// held.
    /// </summary>
    void delayTip( tk2dUIItem uiitem, Action callback, float delay = 0.2f, bool ignore_is_pressed = false)
    {
		if( uiitem == null)
		{
			delayTip( callback, delay);
			return;
		}

        this.myStopCoroutine (ref tooltip_info_coroutine);

		if( delay <= 0)
		{
			if( uiitem.IsPressed || ignore_is_pressed)
			{
				callback();
			}
		}
		else
		{
            // Releasing the item before the delay ends calls onUpUIItem, which stops the
            // coroutine. The handler is added on each delayed request and removed once per
            // release.
            uiitem.OnUpUIItem += onUpUIItem;
            tooltip_info_coroutine = StartCoroutine (delayTipCoroutine( uiitem, callback, delay));
		}
    }

	void delayTip( Action callback, float delay = 0.2f)
	{
        this.myStopCoroutine (ref tooltip_info_coroutine);

		if( delay <= 0)
		{
			callback();
			return;
		}

		tooltip_info_coroutine = StartCoroutine ( delayTipCoroutine( callback, delay));
	}

	/// <summary>
	/// Example: with a 0.2 s delay and the item still held at 0.3 s, the callback runs. If the item
	/// is released at 0.1 s, onUpUIItem has already stopped this coroutine.
	/// </summary>
	System.Collections.IEnumerator delayTipCoroutine(tk2dUIItem uiitem, Action callback, float delay)
    {
        yield return new WaitForSeconds (delay);

        if( uiitem.IsPressed)
        {
            callback ();
        }
    }

	System.Collections.IEnumerator delayTipCoroutine(Action callback, float delay)
	{
        // The start position is captured before waiting. After the wait, the open is cancelled if
        // input is no longer down or CommonFuncsView reports a scrollable touch from that start
        // point.
        Vector3 down_pos = Input.mousePosition;

        yield return new WaitForSeconds (delay);

        if (!MyInput.isDown() || CommonFuncsView.isScrollableTouch ( down_pos)) 
        {
            yield break;
        }

        callback();
	}

    /// <summary>
    /// Unsubscribes itself first, so one release handles only one pending request.
    /// </summary>
    void onUpUIItem (tk2dUIItem uiitem)
    {
        uiitem.OnUpUIItem -= onUpUIItem;
        this.myStopCoroutine (ref tooltip_info_coroutine);
    }

	/// <summary>
	/// Opens immediately with no delay and returns the tip so the caller can close or track it.
	/// </summary>
	public TooltipBase AddTooltipHeroBuf(BattleUnit battle_unit)
	{
		TooltipBase tip = AddTip( prTooltipHeroBufParams, gDialogsCont);
		(tip as TooltipHeroBufParamsUI).init( battle_unit);
		return tip;
	}

	public TooltipBase AddTooltipHeroInfo( BattleUnit battle_unit, Auras auras)
	{
		TooltipBase tip = AddTip( prTooltipHeroInfo, gDialogsCont);
		(tip as TooltipHeroInfoUI).setBattleUnit ( battle_unit, auras);
		return tip;
	}

	public TooltipDynamicInfoUI AddTooltipInfo( string message, tk2dUIItem uiitem)
	{
		// Anchored to the UI item; the third init argument is false here and true for the
		// second-slot variant.
		TooltipDynamicInfoUI tip = AddTip( prTooltipDynemicInfo, gDialogsCont) as TooltipDynamicInfoUI;
		tip.init ( message, uiitem, false);
		return tip;
	}

	/// <summary>
	/// Uses the second slot, so the main tooltip stays open alongside it.
	/// </summary>
	public TooltipDynamicInfoUI AddAnotherTooltipInfo( string message, tk2dUIItem uiitem)
	{
		TooltipDynamicInfoUI tip = AddAnotherTip( prTooltipDynemicInfo, gDialogsCont) as TooltipDynamicInfoUI;
		tip.init ( message, uiitem, true);
		return tip;
	}

	/// <summary>
	/// The default delay of 0 makes delayTip run the callback synchronously. Without a UI item, the
	/// delayed path uses the mouse-based coroutine.
	/// </summary>
	public void AddTooltipHeroInfo( UnitHero unit_hero, float delay = 0)
	{
        delayTip( () =>
		{
			TooltipHeroInfoUI tip = AddTip( prTooltipHeroInfo, gDialogsCont) as TooltipHeroInfoUI;
			tip.setUnitHero( unit_hero);
		}, delay);
    }

	public void AddTooltipRuneInfo( RuneItem rune_item, float delay = 0)
	{
        delayTip(() =>
		{
			TooltipRuneInfo tip = AddTip( prTooltipRuneInfo, gDialogsCont) as TooltipRuneInfo;
			tip.init( rune_item);
		}, delay);
    }

	public void AddTooltipShopInfo( ShopItem shop_item, tk2dUIItem uiitem, float delay = 0)
	{
        delayTip( uiitem, () =>
		{
			TooltipShopInfo tip = AddTip( prTooltipShopInfo, gDialogsCont) as TooltipShopInfo;
			tip.init( shop_item);
        }, delay, true);
	}

	public void AddTooltipHeroInfo( MissionUnit mission_unit, float delay = 0)
	{
		delayTip( () =>
		{
			TooltipHeroInfoUI tip = AddTip( prTooltipHeroInfo, gDialogsCont) as TooltipHeroInfoUI;
			tip.setMissionUnit( mission_unit);
		}, delay);
	}

	public void AddTooltipShopItemInfo(ShopItem shop_item, short level, float delay = 0)
	{
        delayTip(() =>
		{
			// The text is built when the tooltip actually opens, with the given level fed to
			// magicValue. The nested AddTooltipInfo(message) has a zero delay, so it spawns within
			// this same callback.
			InfoStrings str = SkillStrings.getBattleSkillInfo(shop_item.shop_item_id, shop_item.magicValue(level), shop_item.magicDuration);
            string message = string.Format ("{0}\n\n{1}", str.name, str.descr);
            AddTooltipInfo( message);
		}, delay);
	}

	public void AddTooltipPotionInfo (PotionType potion_type, float delay = 0)
	{
        delayTip (() => 
		{
			string message = PotionString.getPotionName( potion_type);
			// The potion name and the DialogsS text are joined first, and the result is used as
			// the format string with the experience amount as {0}.
			message = string.Format( message + "\n\n" + DialogsS.DLG_RUNES_CHEST_EXP_PER_POTION, PotionModel.getExpByPotion( potion_type));
            AddTooltipInfo (message);
		}, delay);
	}

	public void AddTooltipStoneInfo( StoneType stone_type, float delay = 0)
	{
		delayTip( () =>
		{
			AddTooltipInfo( StoneItemUI.getStoneName( stone_type));
		}, delay);
	}

	public void AddTooltipSoulInfo (BarrackItemId soul_id, float delay = 0)
	{
        delayTip (() => 
		{
			InfoStrings info = HeroStrings.getHeroInfo( soul_id);
			// The description fills {0} and the name fills {1} of the dialog string.
			string message = string.Format( DialogsS.TOOLTIP_SOUL_PREPARED_BATTLE_2, info.descr, info.name);
            AddTooltipInfo (message);
		}, delay);
	}

	/// <summary>
	/// This overload has no default delay, which keeps it apart from AddTooltipInfo(string, float);
	/// it forwards to the item-anchored variant.
	/// </summary>
	public void AddTooltipInfo( string message, tk2dUIItem uiitem, float delay)
	{
		delayTip( uiitem, () =>
		{
			AddTooltipInfo( message, uiitem);
		}, delay);
	}

	public void AddTooltipInfoBattleMagic ( byte cur_value, byte max_value, string message, tk2dUIItem uiitem, float delay = 0.2f)
	{
		delayTip ( uiitem, () =>
		{
			TooltipBattleMagicInfo tip = AddTip ( prTooltipBattleMagicInfo, gDialogsCont) as TooltipBattleMagicInfo;
			tip.init ( cur_value, max_value, message, uiitem);
		}, delay);
	}

	public void AddTooltipInfoBattleMagic ( int need_mana, bool is_mana, string message, tk2dUIItem uiitem, float delay = 0.2f)
	{
		delayTip ( uiitem, () =>
			{
				TooltipBattleMagicInfo tip = AddTip ( prTooltipBattleMagicInfo, gDialogsCont) as TooltipBattleMagicInfo;
				tip.init ( need_mana, is_mana, message, uiitem);
			}, delay);
	}

	/// <summary>
	/// Defaults to a longer 0.5 s wait. The open dialog check happens when the tooltip would open,
	/// not when it is requested, and the tooltip is placed at the mouse position from that moment.
	/// </summary>
	public void AddTooltipInfoScrollable( string message, tk2dUIItem ui_item = null, float delay = 0.5f)
	{
        delayTip( ui_item, () =>
		{
            if( Managers.dlgManager ().AnyDlgOpened)
			{
				return;
			}

			TooltipBase tip = AddTip( prTooltipDynemicInfo, gDialogsCont);
			(tip as TooltipDynamicInfoUI).init( message, Input.mousePosition);
		}, delay);
	}

	/// <summary>
	/// Goes to the static slot and therefore does not replace the main tooltip.
	/// </summary>
	public void AddTooltipInfoStatic( string message, Vector2 screen_pos, float delay = 0)
	{
		delayTip( () =>
			{
				TooltipBase tip = AddStaticTip( prTooltipStaticInfo, gDialogsCont);
				(tip as TooltipStaticInfoUI).initStatic( message, screen_pos);
			}, delay);
	}

    public void AddTooltipInfo( string message, float delay = 0)
    {
        delayTip (() => 
		{
            TooltipDynamicInfoUI tip = AddTip(prTooltipDynemicInfo, gDialogsCont) as TooltipDynamicInfoUI;
            tip.init (message, Input.mousePosition);
        }, delay);
    }

	public void AddTooltipMessage(string message)
	{
		TooltipBase tip = AddTip( prTooltipMessage, gDialogsCont);
		(tip as TooltipMessageUI).init( message);
	}

    /// <summary>
    /// LoadPrefab must run before anything spawns, and the container lookup depends on an object
    /// named "DialogsCont" existing in the scene.
    /// </summary>
    void Awake()
    {
        LoadPrefab();
        gDialogsCont = GameObject.Find ("DialogsCont");
    }

	/// <summary>
	/// If the same prefab is already shown, it is returned without respawning or replaying the
	/// sound. A different prefab first closes the current one through closeTip, which raises
	/// tipClose before the new tipOpened.
	/// </summary>
	private TooltipBase AddTip(GameObject tip, GameObject root)
	{
		if( AnyTipOpened)
		{
			if( tip_show.name == tip.name)
			{
				return tip_show;
			}
			else
			{
				closeTip();
			}
		}

        Dbg.logFormat ("Tooltip {0} is added", tip.name);

        GameObject newtip = PoolManager.Pools["Dlg"].Spawn(tip, Vector3.zero, Quaternion.identity, root.transform);
        // Re-parenting with worldPositionStays false keeps the spawned local transform relative to
        // the container.
        newtip.transform.SetParent(root.transform, false);
        // Resetting the name to the prefab's name is what the name check above compares against on
        // the next call.
        newtip.name = tip.name;

        tip_show = newtip.GetComponent<TooltipBase>();
        LayersManager.changeSortingLayer(newtip, "DLGLayer5");
        // The world position is set after the layer change, placing the tip at z -150.
        newtip.transform.position = new Vector3(0, 0, -150f);

        tip_show.playSoundOpen();
		UIEventManager.tipOpened();

        return tip_show;
    }

	/// <summary>
	/// Same reuse-by-name rule as AddTip, but it raises no UI events and uses the FastMenu sorting
	/// layer.
	/// </summary>
	private TooltipBase AddAnotherTip(GameObject tip, GameObject root)
	{
		if( tip_another_show != null)
		{
			if( tip_another_show.name == tip.name)
			{
				return tip_another_show;
			}
		}

		GameObject newtip = PoolManager.Pools["Dlg"].Spawn(tip, Vector3.zero, Quaternion.identity, root.transform);
		newtip.transform.SetParent(root.transform, false);

		tip_another_show = newtip.GetComponent<TooltipBase>();
		LayersManager.changeSortingLayer(newtip, "FastMenu");
		newtip.transform.position = new Vector3(0, 0, -150f);

		tip_another_show.playSoundOpen();

		return tip_another_show;
	}

	/// <summary>
	/// Unlike the other two slots, no open sound is played and no event is raised; it uses the
	/// DLGLayer4 sorting layer.
	/// </summary>
	private TooltipBase AddStaticTip(GameObject tip, GameObject root)
	{
		if( tip_static_show != null)
		{
			if( tip_static_show.name == tip.name)
			{
				return tip_static_show;
			}
		}

		GameObject newtip = PoolManager.Pools["Dlg"].Spawn(tip, Vector3.zero, Quaternion.identity, root.transform);
		newtip.transform.SetParent(root.transform, false);

		tip_static_show = newtip.GetComponent<TooltipBase>();
		LayersManager.changeSortingLayer(newtip, "DLGLayer4");
		newtip.transform.position = new Vector3(0, 0, -150f);

		return tip_static_show;
	}

	/// <summary>
	/// Safe to call with nothing shown; SceneManager calls it on every scene change. It asks the
	/// tooltip to close, clears the slot and then raises tipClose.
	/// </summary>
	public void closeTip()
	{
		if( !AnyTipOpened)
		{
			return;
		}

        Dbg.logFormat ("Tooltip {0} is closed", tip_show.name);

		tip_show.closeTip();
		tip_show = null;

        UIEventManager.tipClose();
    }

	/// <summary>
	/// Clears only the second slot and raises no event.
	/// </summary>
	public void closeAnotherTip()
	{
		if( tip_another_show == null)
		{
			return;
		}

		tip_another_show.closeTip();
		tip_another_show = null;
	}

	public void closeStaticTip()
	{
		if( tip_static_show == null)
		{
			return;
		}

		tip_static_show.closeTip();
		tip_static_show = null;
	}

    void LoadPrefab()
    {
		prTooltipHeroBufParams	= (GameObject)Resources.Load ("UIPrefabs/Tooltips/TooltipHeroBufParams");
		prTooltipHeroInfo		= (GameObject)Resources.Load ("UIPrefabs/Tooltips/TooltipHeroInfoLit");
		prTooltipRuneInfo		= (GameObject)Resources.Load ("UIPrefabs/Tooltips/TooltipRuneInfo");
		prTooltipShopInfo		= (GameObject)Resources.Load ("UIPrefabs/Tooltips/TooltipShopInfo");
		prTooltipDynemicInfo	= (GameObject)Resources.Load ("UIPrefabs/Tooltips/TooltipInfo");
		prTooltipStaticInfo		= (GameObject)Resources.Load ("UIPrefabs/Tooltips/TooltipStaticInfo");
		prTooltipMessage		= (GameObject)Resources.Load ("UIPrefabs/Tooltips/TooltipMessage");
		prTooltipBattleMagicInfo = (GameObject)Resources.Load ("UIPrefabs/Tooltips/TooltipBattleMagicInfo");
	}
}
