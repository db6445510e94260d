/*
 * Drives one armor-part button: it works out the slot it stands for, draws that slot's icon, tints
 * it by ownership and reports presses to DlgInvictusArmor. The two init overloads start from
 * opposite ends. One takes a part and derives its slot. The other takes a slot and finds the
 * matching part by letting cycleInvictusArmorParts feed every part to setArmorIds. Pressing sends
 * the stored part, and releasing sends the NONE part.
 */
using UnityEngine;

public class InvictusArmorPartUI : MonoBehaviour {

	private tk2dSlicedSprite ss_icon;
	private tk2dSlicedSprite ss_fon;
	private InvictusArmorId ia_id;
	private InvictusArmorParts iap;

	private void Awake(){
		ss_icon = transform.GetComponent<tk2dSlicedSprite>();
		// Needs a child named "Fon" with a sliced sprite; if Find returns null, GetComponent on it
		// throws a NullReferenceException.
		ss_fon = transform.Find("Fon").GetComponent<tk2dSlicedSprite>();
		tk2dUIItem btn = GetComponent<tk2dUIItem>();
		btn.OnDown += OnDown;
		btn.OnUp += OnUp;
	}

	public void init(InvictusArmorParts iap){
		this.iap = iap;
		ia_id = InvictusArmorModel.invictusArmorId(iap);
		initIcon(ia_id);
		// The part overload draws the slot as owned and the slot overload as missing; call
		// initPart afterwards to change that.
		initPart(true);
	}

	public void init(InvictusArmorId ia_id){
		this.ia_id = ia_id;
		// If several parts map to this slot, the last one the cycle visits is kept; if none match,
		// iap keeps its previous value.
		InvictusArmorModel.cycleInvictusArmorParts(setArmorIds);
		initIcon(ia_id);
		initPart(false);
	}

	public void initPart(bool has_part){
		setAvaGrayscale(has_part);
	}

	public InvictusArmorParts invictusArmorParts{
		get{
			return iap;
		}
	}

	private void setArmorIds(InvictusArmorParts iap){
		if(ia_id == InvictusArmorModel.invictusArmorId(iap)){
			this.iap = iap;
		}
	}

	/// <summary>
	/// Left and right parts share one sprite, and left ones are mirrored through FlipX; an id with
	/// no case leaves the icon unchanged.
	/// </summary>
	private void initIcon(InvictusArmorId ia_id){
		switch(ia_id){
		case InvictusArmorId.HELMET:
			initIcon("Invictus006", false);
			break;
		case InvictusArmorId.BIB:
			initIcon("Invictus002", false);
			break;
		case InvictusArmorId.R_SHOULDERPLATE:
			initIcon("Invictus008", false);
			break;
		case InvictusArmorId.L_SHOULDERPLATE:
			initIcon("Invictus008", true);
			break;
		case InvictusArmorId.R_BRACELET:
			initIcon("Invictus004", false);
			break;
		case InvictusArmorId.L_BRACELET:
			initIcon("Invictus004", true);
			break;
		case InvictusArmorId.R_GLOVE:
			initIcon("Invictus005", false);
			break;
		case InvictusArmorId.L_GLOVE:
			initIcon("Invictus005", true);
			break;
		case InvictusArmorId.BELT:
			initIcon("Invictus001", false);
			break;
		case InvictusArmorId.R_FOOT:
			initIcon("Invictus009", false);
			break;
		case InvictusArmorId.L_FOOT:
			initIcon("Invictus009", true);
			break;
		case InvictusArmorId.R_KNEE_PAD:
			initIcon("Invictus007", false);
			break;
		case InvictusArmorId.L_KNEE_PAD:
			initIcon("Invictus007", true);
			break;
		case InvictusArmorId.R_BOOT:
			initIcon("Invictus003", false);
			break;
		case InvictusArmorId.L_BOOT:
			initIcon("Invictus003", true);
			break;
		}
	}

	private void initIcon(string icon_name, bool is_invert){
		Managers.spriteHelper().setSpriteInvictusArmor(ss_icon, icon_name);
		ss_icon.FlipX = is_invert;
	}

	/// <summary>
	/// Owned gives a red background, an opaque icon and _isGrayscale 0. Missing gives a pale blue
	/// background, icon alpha 0x80 and _isGrayscale 1. Renderer.material returns this renderer's
	/// own instance, so other icons are untouched.
	/// </summary>
	private void setAvaGrayscale(bool has_part){
		ss_fon.color = has_part ? 
			CommonFuncsView.hexToColor("FF0000FF") : 
			CommonFuncsView.hexToColor("93A7E2FF");
		ss_icon.color = has_part ? 
			CommonFuncsView.hexToColor("FFFFFFFF") : 
			CommonFuncsView.hexToColor("FFFFFF80");
		float value = has_part ? 0 : 1;
		ss_icon.GetComponent<MeshRenderer>().material.SetFloat("_isGrayscale", value);
	}

	private void OnDown(){
		DlgInvictusArmor.onSelectedPart(iap);
	}
	private void OnUp(){
		DlgInvictusArmor.onSelectedPart(InvictusArmorParts.INVICTUS_ARMOR_PART_NONE);
	}
}
