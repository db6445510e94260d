/*
 * Added to the chest by MainMenuPrize; relays animation events 0, 1 and 2 to its splash and
 * particle handlers, ignoring other ids.
 */
using UnityEngine;

public class MainMenuPrizeChest : MonoBehaviour
{
	MainMenuPrize main_menu_prize;

	void Awake()
	{
		main_menu_prize = GetComponentInParent<MainMenuPrize>();
	}

	void OnAnimEvent(int anim_id)
	{
		switch (anim_id)
		{
			case 0:
				main_menu_prize.OnAnimEventSplash();
				break;
			case 1:
				main_menu_prize.OnAnimEventOpenParticleShow();
				break;
			case 2:
				main_menu_prize.OnAnimEventOpenParticleHide();
				break;

			default:
				break;
		}
	}

}
