/*
 * Builds and swaps the render materials of a hero model. On the first init it collects the child
 * renderers, takes their materials as defaults and clones them into outline, astral and death
 * variants with their own shaders. Later inits only recolor the outline and reset the dissolve.
 * setMaterial puts one variant list on all renderers and serves highlighting, the astral state,
 * reset and death. The death coroutine switches to dissolve materials, animates the dissolve and
 * the shadow color, then deactivates the object. Shaders are cached in static fields shared by
 * every instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HeroMaterials : MonoBehaviour
{
	/////////////////////////////////////////////////////////
	#region VARIABLES
	/////////////////////////////////////////////////////////

	static Shader shader_outline					 = null;
	static Shader shader_base						 = null;
	static Shader shader_base_a						 = null;
	static Shader shader_ghost						 = null;
	static Shader shader_death						 = null;
	static Shader shader_death_a					 = null;
	bool is_initialize_mats							 = false;

	/// <summary>
	/// Every material list holds smr entries first, then mr entries, and setMaterial depends on
	/// that index layout.
	/// </summary>
	List<MeshRenderer> mr							 = new List<MeshRenderer>();
	List<SkinnedMeshRenderer> smr					 = new List<SkinnedMeshRenderer>();
	List<Material> mats_default						 = new List<Material>();
	List<Material> mats_outline						 = new List<Material>();
	List<Material> mats_astral						 = new List<Material>();
	List<Material> mats_death						 = new List<Material>();

	AnimationControllerBase acb						 = null;

	GameObject go_particle_astral					 = null;
	bool hero_in_astral								 = false;

	// Death configs -----
	protected IEnumerator death_coroutine			 = null;
	const float DISSOLVE_SPEED						 = 0.200f;
	protected float anim_speed						 = 1.000f;
	Material shadow_mat								 = null;

	#endregion
	/////////////////////////////////////////////////////////
	#region METHODS
	/////////////////////////////////////////////////////////

	public void init(AnimationControllerBase animation_controller_base)
	{
		acb = animation_controller_base;
		
		// Materials are built once per component. On a reused object, init only refreshes the
		// outline color for the new unit's team and zeroes the dissolve left by an earlier death
		// animation.
		if (is_initialize_mats)
		{
			resetMatertials();
		}
		else
		{
			GetComponentsInChildren(smr);
			for (byte i = 0; i < smr.Count; i++) { smr[i].updateWhenOffscreen = true; } // Обновлять ли, когда юнит не в кадре (для плохих устройств)

			MeshRenderer[] mr_all = GetComponentsInChildren<MeshRenderer>();
			for (byte i = 0; i < mr_all.Length; i++)
			{
				// Renderers whose name contains "Collider" are left out, so their materials are
				// neither captured nor replaced.
				if (!mr_all[i].name.Contains("Collider"))
				{
					mr.Add(mr_all[i]);
				}
			}
			makeDefaultMatertial();
		}
	}

	// Меняем материал у юнита -----
	public void setOutlineMat(bool enable_outline)
	{
		// While the unit is astral its ghost materials stay, so highlight changes are ignored.
		if (acb.curBattleUnit.inAstral) { return; }
		setMaterial(enable_outline ? mats_outline : mats_default);
	}

	// Сброс информации -----
	public void resetHero()
	{
		setMaterial(mats_default);
		acb = null;
	}

	// Установить материал -----
	void setMaterial(List<Material> mats_list)
	{
		// Entry i goes to smr[i] and entry smr.Count + i goes to mr[i]. For example, 2 skinned and
		// 1 mesh renderer use entries 0, 1 and 2.
		for (byte i = 0; i < smr.Count; i++) { smr[i].material = mats_list[i]; }
		for (byte i = 0; i < mr.Count; i++) { mr[i].material = mats_list[smr.Count + i]; }
	}

	#endregion
	/////////////////////////////////////////////////////////
	#region METHODS CHANGE MATERIAL
	/////////////////////////////////////////////////////////
	void resetMatertials()
	{
		Material m = null;
		for (byte i = 0; i < mats_default.Count; i++)
		{
			m = mats_outline[i];
			// Alpha materials keep the base alpha shader in mats_outline, so the property is
			// checked before it is set.
			if (m.HasProperty("_Outline_Color"))
			{
				m.SetColor("_Outline_Color", BattleModel.isInViewerTeam(acb.curBattleUnit.teamIdx) ? Color.green : Color.red);
			}

			m = mats_death[i];
			if (m.HasProperty("_Dissolve_Power")) { m.SetFloat("_Dissolve_Power", 0); }
		}
	}

	// Сделать материал по-умолчанию -----
	void makeDefaultMatertial()
	{
		// Marks the lists as built, so the next init takes the reset path instead of appending
		// again.
		is_initialize_mats = true;

		// Reading .material gives each renderer its own instance, so the shader swaps below affect
		// only this hero.
		for (byte i = 0; i < smr.Count; i++) { mats_default.Add(smr[i].material); }
		for (byte i = 0; i < mr.Count; i++) { mats_default.Add(mr[i].material); }

		Material m = null;
		findShaders();

		for (byte i = 0; i < mats_default.Count; i++)
		{
			bool alpha = false;
			Shader old_shader = mats_default[i].shader;
			alpha = old_shader.name.Contains("Alpha");
			mats_default[i].shader = alpha ? shader_base_a : shader_base;
			// Alpha parts get render queue 4000, which is later than the default geometry queue,
			// so they draw after the opaque parts.
			if (alpha) { mats_default[i].renderQueue = 4000; }

			// The copies are made after the shader swap, so every variant starts from the base
			// shader and its property values.
			mats_astral.Add(new Material(mats_default[i]));
			mats_outline.Add(new Material(mats_default[i]));
			mats_death.Add(new Material(mats_default[i]));

			// Призрак -----
			if (!alpha)
			{
				// Only non-alpha parts get the ghost and outline shaders. The astral and outline
				// copies of alpha parts stay base-alpha clones.
				m				 = mats_astral[i];
				m.shader		 = shader_ghost;
				m.SetColor("_Outline_Color", new Color(0, 1, 1, 1));
				m.SetFloat("_Outline_Power", 0.010f);
				m.SetColor("_Ghost_Color", new Color(0, 0, 1, 1));
			
				m				 = mats_outline[i];
				m.shader		 = shader_outline;
				m.SetColor("_Outline_Color", BattleModel.isInViewerTeam(acb.curBattleUnit.teamIdx) ? Color.green : Color.red);
				m.SetFloat("_Outline_Power", 0.020f);
			}

			// Смерть -----
			m = mats_death[i];
			// Every part gets a death variant, using the alpha version of the shader where the
			// base was alpha.
			m.shader						 = alpha ? shader_death_a : shader_death;
			m.SetFloat("_Dissolve_Power", 0);
		}
	}

	// Найти шейдеры и сформировать их -----
	void findShaders()
	{
		// Each shader is looked up only while its static field is null. A failed Shader.Find
		// leaves it null, so the lookup repeats on the next init.
		if (shader_base == null) { shader_base = Shader.Find("ZenreNo/Hero/Hero Base"); }
		if (shader_base_a == null) { shader_base_a = Shader.Find("ZenreNo/Hero/Hero Base Alpha"); }
		if (shader_outline == null) { shader_outline = Shader.Find("ZenreNo/Hero/Hero Outline"); }
		if (shader_ghost == null) { shader_ghost = Shader.Find("ZenreNo/Hero/Hero Chost"); }
		if (shader_death == null) { shader_death = Shader.Find("ZenreNo/Hero/Hero Burn"); }
		if (shader_death_a == null) { shader_death_a = Shader.Find("ZenreNo/Hero/Hero Burn Alpha"); }
	}

	// Стал призраком -----
	public void heroInAstral(bool in_astral)
	{
		if (in_astral)
		{
			// hero_in_astral makes repeated calls with the same value do nothing, so at most one
			// particle object exists.
			if (hero_in_astral) { return; }
			hero_in_astral = true;

			setMaterial(mats_astral);

			go_particle_astral = (GameObject)Instantiate(Resources.Load("Battle/Ghost_Particle"));
			go_particle_astral.transform.SetParent(this.transform, false);

			ParticleSystem ps = go_particle_astral.GetComponent<ParticleSystem>();
			ParticleSystem.ShapeModule psm = ps.shape;
			psm.enabled = true;
			psm.shapeType = ParticleSystemShapeType.SkinnedMeshRenderer;
			// Particles emit from the first skinned renderer, so this path needs at least one
			// SkinnedMeshRenderer.
			psm.skinnedMeshRenderer = smr[0];
		}
		else
		{
			if (!hero_in_astral) { return; }
			hero_in_astral = false;

			Destroy(go_particle_astral);
			setMaterial(mats_default);
		}
	}

	// Анимация смерти -----
	public void startDeathAnim(float cur_speed, Material shadow)
	{
		anim_speed = cur_speed;
		shadow_mat = shadow;
		// Stops any previous death run first, so two coroutines never write the dissolve values at
		// once.
		stopDeathAnim();
		death_coroutine = deathMaterialAnimation();
		StartCoroutine(death_coroutine);
	}
	void stopDeathAnim()
	{
		if (death_coroutine != null)
		{
			StopCoroutine(death_coroutine);
			death_coroutine = null;
		}
	}
	// Корутина плавного превращения юнита в пыль -----
	IEnumerator deathMaterialAnimation()
	{
		setMaterial(mats_death);
		// Waits 1 / anim_speed seconds before dissolving, for example 0.5 s at speed 2.
		yield return new WaitForSeconds(1 / anim_speed);

		float cur_time = 0;
		while (cur_time <= 1)
		{
			// Progress per second is DISSOLVE_SPEED * anim_speed. At speed 1 the dissolve reaches
			// 1 after about 5 s, and at speed 2 after about 2.5 s.
			cur_time += DISSOLVE_SPEED * anim_speed * Time.deltaTime;

			for (byte i = 0; i < mats_death.Count; i++)
			{
				mats_death[i].SetFloat("_Dissolve_Power", cur_time);
			}

			// The shadow fades from normal to the death color in step with the dissolve. cur_time
			// can pass 1 on the last frame.
			shadow_mat.color = Color.Lerp(ShadowBlob.shadow_normal, ShadowBlob.shadow_death, cur_time);
			yield return null;
		}
		// Deactivating the object ends this coroutine. The death materials stay at full dissolve
		// until init takes the reset path.
		this.gameObject.SetActive(false);
	}
	#endregion
	/////////////////////////////////////////////////////////

}
