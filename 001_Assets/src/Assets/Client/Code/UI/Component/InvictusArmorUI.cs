/*
 * Drives the 3D armor model, where each armor slot maps to the materials of one or more named
 * child objects. The map is built on the first lookup. initInvictusArmour visits every part and
 * gives each slot's materials shader_base when the part is owned, or shader_gost when it is not.
 * setSelectPart highlights one slot and clears the previous one. It sets outline strength on
 * materials that have that property and ghost strength on all others, so it works with either
 * shader.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvictusArmorUI : MonoBehaviour {

	public Shader shader_base;
	public Shader shader_gost;

	private InvictusArmorId selected_ia_id;

	/// <summary>
	/// Filled on the first query while empty. A slot whose objects are not found gets an empty list
	/// rather than null, so the map is never rebuilt.
	/// </summary>
	private Dictionary<InvictusArmorId, List<Material>> armor_part_dictionary = new Dictionary<InvictusArmorId, List<Material>>();

	private const string OUTLINE_NAME = "_Outline_Power";
	private const string GHOST_NAME   = "_Ghost_Power";
	private const float OUTLINE_SELECTED = 0.01f;
	private const float OUTLINE_DEFAULT = 0f;
	private const float GHOST_SELECTED = 1.5f;
	private const float GHOST_DEFAULT = 0.5f;
	#region Object Names
	/// <summary>
	/// These are child object names searched for in the model hierarchy and must match it exactly
	/// as spelled.
	/// </summary>
	private const string HELMET = "helemet";
	private const string BIB = "bib";
	private const string R_SHOULDERPLATE = "R_shoulderplate";
	private const string L_SHOULDERPLATE = "L_shoulderplate";
	private const string R_BRACELET = "R_bracelet";
	private const string L_BRACELET = "L_bracelet";
	private const string R_GLOVE = "R_glove";
	private const string L_GLOVE = "L_glove";
	private const string BELT_1 = "belt";
	private const string BELT_2 = "R_belt2";
	private const string BELT_3 = "L_belt2";
	private const string R_FOOT = "toopFootArmour";
	private const string L_FOOT = "L_toopFootArmour";
	private const string R_KNEE_PAD = "kneePad";
	private const string L_KNEE_PAD = "L_kneePad";
	private const string R_BOOT = "R_boot";
	private const string L_BOOT = "L_boot";
	#endregion

	public void initInvictusArmour(){
		InvictusArmorModel.cycleInvictusArmorParts(setArmourShader);
	}

	private void setArmourShader(InvictusArmorParts iap){
		setArmourShader(InvictusArmorModel.invictusArmorId(iap), InvictusArmorModel.hasPart(iap));
	}

	public void setArmourShader(InvictusArmorId ia_id, bool has_part){
		List<Material> list_mat = getArmorPart(ia_id);
		if(list_mat == null)
			return;
		foreach(Material mat in list_mat){
			// Every material of the slot switches together, e.g. all three belt objects for BELT.
			mat.shader = has_part ? shader_base : shader_gost;
		}
	}

	/// <summary>
	/// setSelectMaterial always acts on selected_ia_id, so the old slot is cleared before the field
	/// changes. Selecting the same slot again clears it and highlights it again.
	/// </summary>
	public void setSelectPart(InvictusArmorId ia_id){
		if(selected_ia_id != InvictusArmorId.NONE)
			setSelectMaterial(false);
		selected_ia_id = ia_id;
		setSelectMaterial(true);
	}

	private void setSelectMaterial(bool is_selected){
		List<Material> list_mat = getArmorPart(selected_ia_id);
		if(list_mat == null)
			return;
		foreach(Material mat in list_mat){
			setSelectMaterial(is_selected, mat);
		}
	}

	private void setSelectMaterial(bool is_selected, Material mat_armour){
		// Checked per call because the shader may have been swapped. An outline material goes 0 to
		// 0.01 when selected; any other material goes 0.5 to 1.5.
		if(mat_armour.HasProperty(OUTLINE_NAME)){
			mat_armour.SetFloat(OUTLINE_NAME, is_selected ? OUTLINE_SELECTED : OUTLINE_DEFAULT);
		}else{
			mat_armour.SetFloat(GHOST_NAME,   is_selected ? GHOST_SELECTED : GHOST_DEFAULT);
		}
	}

	private List<Material> getArmorPart(InvictusArmorId ia_id){
		if(armor_part_dictionary.Count == 0){
			setArmorPartDictionary();
		}
		List<Material> list_mat = null;
		// An unregistered id such as NONE leaves list_mat null, and both callers then return
		// without changes.
		armor_part_dictionary.TryGetValue(ia_id, out list_mat);
		return list_mat;
	}

	private void setArmorPartDictionary(){
		addToDictionary(InvictusArmorId.HELMET,        new string[]{HELMET});
		addToDictionary(InvictusArmorId.BIB, new string[]{BIB});
		addToDictionary(InvictusArmorId.R_SHOULDERPLATE, new string[]{R_SHOULDERPLATE});
		addToDictionary(InvictusArmorId.L_SHOULDERPLATE, new string[]{L_SHOULDERPLATE});
		addToDictionary(InvictusArmorId.R_BRACELET, new string[]{R_BRACELET});
		addToDictionary(InvictusArmorId.L_BRACELET, new string[]{L_BRACELET});
		addToDictionary(InvictusArmorId.R_GLOVE, new string[]{R_GLOVE});
		addToDictionary(InvictusArmorId.L_GLOVE, new string[]{L_GLOVE});
		// BELT spans three objects, so ghosting and highlighting affect all three at once.
		addToDictionary(InvictusArmorId.BELT, new string[]{BELT_1, BELT_2, BELT_3});
		addToDictionary(InvictusArmorId.R_FOOT, new string[]{R_FOOT});
		addToDictionary(InvictusArmorId.L_FOOT, new string[]{L_FOOT});
		addToDictionary(InvictusArmorId.R_KNEE_PAD, new string[]{R_KNEE_PAD});
		addToDictionary(InvictusArmorId.L_KNEE_PAD, new string[]{L_KNEE_PAD});
		addToDictionary(InvictusArmorId.R_BOOT, new string[]{R_BOOT});
		addToDictionary(InvictusArmorId.L_BOOT, new string[]{L_BOOT});
	}

	private void addToDictionary(InvictusArmorId ia_id, params string[] object_name){
		List<Material> list_mat = new List<Material>();
		Material mat = null;
		foreach(string go_name in object_name){
			mat = getMaterial(go_name);
			if(mat != null)
				list_mat.Add(mat);
		}
		// Dictionary.Add throws on a duplicate key, so each slot may be registered only once.
		armor_part_dictionary.Add(ia_id, list_mat);
	}

	private Material getMaterial(string go_name){
		if(string.IsNullOrEmpty(go_name))
			return null;		
		GameObject go = CommonFuncsView.getChildrenByName(gameObject, go_name);
		if(go == null)
			return null;
		Material mat = null;
		// If the object has both renderer types, the SkinnedMeshRenderer's material wins because
		// it is read last. Renderer.material returns a per-renderer instance, so changes stay on
		// this model.
		if(go.GetComponentInChildren<MeshRenderer>() != null){
			mat = go.GetComponentInChildren<MeshRenderer>().material;
		}
		if(go.GetComponentInChildren<SkinnedMeshRenderer>() != null){
			mat = go.GetComponentInChildren<SkinnedMeshRenderer>().material;
		}
		return mat;
	}
}
