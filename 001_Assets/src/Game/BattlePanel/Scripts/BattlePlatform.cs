using System.Collections.Generic;
using UnityEngine;

// The platform a hero stands on in battle: its glow by the hero's state, up and down on hits, the hero's
// shadow and centre, the hero's fight bar and the particle of the hero's appearance.
public class BattlePlatform : MonoBehaviour
{
	private const float PLATFORM_MOVE_TIME = 0.2f;
	private const float PLATFORM_DOWN_Y    = -0.1f;

	public GameObject     platform;
	public MeshRenderer   glow;
	public MeshRenderer   shadow;
	public GameObject     appear_particle;
	public Transform      hero_center;

	private FightBarMainUI fight_bar = null;

	private static Dictionary<HeroAvaGlowMode, Color> glow_colors = new Dictionary<HeroAvaGlowMode, Color>()
	{
		{ HeroAvaGlowMode.PRESS,              UIConst.CLR_AVA_HIGH_LIGHT_PRESS },
		{ HeroAvaGlowMode.BOUGHT,             UIConst.CLR_AVA_HIGH_LIGHT_BOUGHT },
		{ HeroAvaGlowMode.ATTAKER,            UIConst.CLR_AVA_HIGH_LIGHT_ATTAKER },
		{ HeroAvaGlowMode.TARGET_HIT,         UIConst.CLR_AVA_HIGH_LIGHT_TARGET_HIT },
		{ HeroAvaGlowMode.TARGET_MAGIC_ENEMY, UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY },
		{ HeroAvaGlowMode.TARGET_MAGIC_ALLY,  UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY },
		{ HeroAvaGlowMode.ASTRAL,             UIConst.CLR_AVA_HIGH_LIGHT_ASTRAL },
		{ HeroAvaGlowMode.LEVEL_UP,           UIConst.CLR_AVA_HIGH_LIGHT_LEVEL_UP },
	};

	public Transform heroCenter
	{
		get { return hero_center; }
	}

	public Material getShadowMat
	{
		get { return shadow.material; }
	}

	public FightBarMainUI initFightBar(BattleUnit battle_unit, float hero_height, Transform hero_transform)
	{
		if (fight_bar == null)
		{
			fight_bar = GetComponentInChildren<FightBarMainUI>(true);
		}
		fight_bar.transform.position = hero_transform.position + Vector3.up * hero_height;
		fight_bar.gameObject.SetActive(true);
		fight_bar.init(battle_unit);
		return fight_bar;
	}

	// the shadow under the hero's body
	public void initRootShadow(Transform hero_collider)
	{
		Vector3 pos = shadow.transform.position;
		shadow.transform.position = new Vector3(hero_collider.position.x, pos.y, hero_collider.position.z);
	}

	public void setHeroCenterPos(float hero_height)
	{
		hero_center.localPosition = new Vector3(0f, hero_height * 0.5f, 0f);
	}

	public void setActiveShadow(bool enable)
	{
		shadow.gameObject.SetActive(enable);
	}

	public void setLocationColor(float alpha, Color color)
	{
		foreach (MeshRenderer r in platform.GetComponentsInChildren<MeshRenderer>(true))
		{
			r.material.color = new Color(color.r, color.g, color.b, alpha);
		}
	}

	public void setPlatformMode(HeroAvaGlowMode mode)
	{
		Color color;
		bool enable = glow_colors.TryGetValue(mode, out color);
		glow.gameObject.SetActive(enable);
		if (enable)
		{
			glow.material.color = color;
		}
	}

	public void setPlatformUp()
	{
		movePlatform(0f);
	}

	public void setPlatformDown()
	{
		movePlatform(PLATFORM_DOWN_Y);
	}

	private void movePlatform(float y)
	{
		Vector3 to_pos = new Vector3(platform.transform.localPosition.x, y, platform.transform.localPosition.z);
		if (!gameObject.activeInHierarchy)
		{
			platform.transform.localPosition = to_pos;
			return;
		}
		StopAllCoroutines();
		StartCoroutine(TweenUI.tweenGameObjInLocalPos(platform, platform.transform.localPosition, to_pos, PLATFORM_MOVE_TIME));
	}

	public void showHeroApperParticle(bool show)
	{
		appear_particle.SetActive(false);
		appear_particle.SetActive(show);
	}
}
