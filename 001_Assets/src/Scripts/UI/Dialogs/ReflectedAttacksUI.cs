/*
 * Reflected-attacks reward block of the offline arena. It reads the viewer's reflected-attack
 * count and crystal reward from the won-you list and shows either the counts with a collect button
 * or a no-attacks message. It rereads on every enable and on the reflected-attacks event.
 * Collecting asks ArenaModel for the award. If granted, a crystal icon flies to the top panel,
 * both labels count down to zero, and the state is reread after all_time.
 */
using UnityEngine;

public class ReflectedAttacksUI : MonoBehaviour
{
    tk2dTextMesh            tm_reflected_attacks_title;
    tk2dTextMesh            tm_reflected_attacks_cnt;
    tk2dTextMesh            tm_reward_title;
    tk2dTextMesh            tm_reward_crystals;  
    GameObject              go_reward_icon;
    ButtonScript            bs_get_reward;
    GameObject              go_awards_content;
    tk2dTextMesh            tm_no_attacks;

    /// <summary>
    /// Copies of the last read values. processFlyingCrystal uses them as the starting numbers of
    /// the fly and countdown tweens.
    /// </summary>
    byte                    reflected_attacks;
    byte                    reward_crystals;

    /// <summary>
    /// Duration and delay shared by the crystal flight and both countdowns. all_time is 0.6 = 0.5 +
    /// 0.1, so the reread happens when the countdown ends.
    /// </summary>
    const float             TIME_ADD = 0.5f;
    const float             DELAY_ADD = 0.1f;
    const float             all_time = 0.6f;

	void Awake()
	{
        this.go_awards_content = this.transform.Find("AwardsContent").gameObject;
        this.tm_no_attacks = this.transform.Find("NoAttacks").GetComponent<tk2dTextMesh>();

        this.tm_reflected_attacks_title = this.go_awards_content.transform.Find("Attacks/Title").GetComponent<tk2dTextMesh>();
        this.tm_reflected_attacks_cnt = this.go_awards_content.transform.Find("Attacks/Value").GetComponent<tk2dTextMesh>();
        this.tm_reward_title = this.go_awards_content.transform.Find("Reward/Title").GetComponent<tk2dTextMesh>();
        this.tm_reward_crystals = this.go_awards_content.transform.Find("Reward/Value").GetComponent<tk2dTextMesh>();
        this.go_reward_icon = this.go_awards_content.transform.Find("Reward/CrystalIcon").gameObject;
        this.bs_get_reward = this.go_awards_content.transform.Find("BtnGetReward").GetComponent<ButtonScript>();

        this.bs_get_reward.action_click += this.onBtnGetReward;
        // Subscribed in Awake and removed in OnDestroy, so the event refreshes the block even
        // while it is disabled.
        ClientEventManagerArena.onArenaOfflineReflectedAttacks += this.onArenaOfflineReflectedAttacks;

        SkyViewEventManager.onChangeLanguage += this.onChangeLanguage;
        this.onChangeLanguage();
	}

    void OnEnable()
    {
        this.checkAttaks();
    }

    void OnDestroy()
    {
        ClientEventManagerArena.onArenaOfflineReflectedAttacks -= this.onArenaOfflineReflectedAttacks;
        SkyViewEventManager.onChangeLanguage -= this.onChangeLanguage;
    }

    void onArenaOfflineReflectedAttacks()
    {
        this.checkAttaks();
    }

    void onChangeLanguage()
    {
        this.setTitles();
    }

    void setTitles()
    {
        this.tm_no_attacks.text = ArenaS.ARENA_OFFLINE_NO_REFLECTED_ATTACKS;
        this.tm_reflected_attacks_title.text = ArenaS.ARENA_OFFLINE_REFLECTED_ATTACKS;
        this.tm_reward_title.text = ArenaS.ARENA_OFFLINE_REFLECTED_ATTACKS_REWARD;
        this.bs_get_reward.setName(ArenaS.ARENA_OFFLINE_BTN_COLLECT_REWARD);
    }

    void checkAttaks()
    {
        this.reflected_attacks = GlobalCache.p_viewer.arena_offline_info.won_you_list.reflected_attacks;
        this.reward_crystals = GlobalCache.p_viewer.arena_offline_info.won_you_list.reflectedAttackReward;

        // Any count above zero shows the reward block. With zero, only the message shows, whatever
        // reward value was read.
        if (this.reflected_attacks > 0)
        {
            this.go_awards_content.SetActive(true);
            this.tm_no_attacks.gameObject.SetActive(false);

            // Written only in this branch. With no attacks the labels keep their old text while
            // hidden.
            this.tm_reflected_attacks_cnt.text = string.Format("{0}", this.reflected_attacks);
            this.tm_reward_crystals.text = string.Format("{0}", this.reward_crystals);
        }
        else
        {
            this.go_awards_content.SetActive(false);
            this.tm_no_attacks.gameObject.SetActive(true);
        }
    }

    void onBtnGetReward()
    {
        // Animates only when the model reports the award was granted. Otherwise nothing on screen
        // changes.
        if (ArenaModel.getAwardFromReflectedAttacks())
            this.processFlyingCrystal();
    }

    void processFlyingCrystal()
    {
        TweenUIResources ui_crystal = TweenUIResourcesManagerUI.getFreeTweenResources();

        // The flight starts from the reward icon and uses the same duration and delay as the label
        // countdowns.
        ui_crystal.setSetting(this.go_reward_icon, TIME_ADD, DELAY_ADD, 0.3f, -2, -1, 0, false);
        ui_crystal.tweenCrystal(this.reward_crystals, Managers.upPanel().getCrystalPos(), Managers.upPanel().tuneCrystal);
        
        this.StartCoroutine(TweenUI.tweenNumber(this.tm_reward_crystals, this.reward_crystals, 0, TIME_ADD, DELAY_ADD));
        this.StartCoroutine(TweenUI.tweenNumber(this.tm_reflected_attacks_cnt, this.reflected_attacks, 0, TIME_ADD, DELAY_ADD));
        // Rereads the model after the animations, which normally switches to the no-attacks
        // message once the award is taken.
        this.StartCoroutine(TweenUI.waitAndDo(all_time, this.checkAttaks));
    }
}
