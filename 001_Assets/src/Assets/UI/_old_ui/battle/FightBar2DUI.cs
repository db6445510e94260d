using UnityEngine;

// The 2D health and mana bar of a hero on the battle panel: follows the hero's 3D fight bar on the screen and
// holds the hero's flying labels.
public class FightBar2DUI : MonoBehaviour
{
	public tk2dUIProgressBar hp_bar;
	public tk2dUIProgressBar mp_bar;
	public tk2dTextMesh      hp_text;
	public tk2dTextMesh      mp_text;

	private BattleLabelsUI battle_labels = null;
	private Transform      follow_transform = null;

	public BattleLabelsUI battleLabels
	{
		get
		{
			if (battle_labels == null)
			{
				battle_labels = GetComponentInChildren<BattleLabelsUI>(true);
			}
			return battle_labels;
		}
	}

	public void init(Transform follow)
	{
		follow_transform = follow;
		gameObject.SetActive(true);
		updatePosition();
	}

	public void setBarValue(float health_ratio, float mana_ratio)
	{
		hp_bar.Value = health_ratio;
		mp_bar.Value = mana_ratio;
	}

	public void setTextValue(int cur_hp, int cur_mp)
	{
		hp_text.text = cur_hp.ToString();
		mp_text.text = cur_mp.ToString();
	}

	void LateUpdate()
	{
		updatePosition();
	}

	private void updatePosition()
	{
		if (follow_transform == null)
			return;

		Vector3 pos = CommonFuncsView.screenPosFrom3DInvert(follow_transform, false, false, false);
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
	}
}
