/*
 * Switches the character editor's skill panel between a compact view of skill icons and an
 * enlarged skill-up view by moving and scaling the same icon objects between two sets of
 * positions. The one-time setup in Awake, which refresh and startAwake also call, records each
 * icon's start position, collects the SkillItemInfoUI children with their tk2dUITweenItem, wires
 * the revert button and moves the finish x positions to match the screen width. refresh places the
 * icons instantly according to is_active_skill_up. animateActiveSkillsUp and the revert button's
 * handler tween between the two states and flip that flag. start_pos, finish_pos and
 * skill_info_gos are read by the same index, so finish_pos needs at least as many entries as
 * skill_info_gos.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillsAnimatorUI : MonoBehaviour
{
    public GameObject                   skills_up_cont;
    public GameObject                   skills_img_cont;                            // контейнер с картинками умений, где они все, как по рядам
    /// <summary>
    /// Icon objects that get moved and scaled; entry i pairs with start_pos[i] and finish_pos[i].
    /// </summary>
    public List<GameObject>             skill_info_gos = new List<GameObject>();

    /// <summary>
    /// Awake appends each icon's local position as it is at the first setup.
    /// </summary>
    public List<Vector3>                start_pos = new List<Vector3>();            // позиция умения в исходной точке               
    /// <summary>
    /// Setup rewrites only x; y and z keep the values the list already holds.
    /// </summary>
    public List<Vector3>                finish_pos = new List<Vector3>();           // итоговая позиция умения

    private int                         skill_infos_count;

    private bool                        is_active_skill_up;                         // показаны ли сейчас большие умения (скиллапа)
    /// <summary>
    /// Guards the setup so repeated calls from refresh, startAwake or Unity do not append start
    /// positions twice or subscribe the revert handler again.
    /// </summary>
    private bool                        has_awaked;                                 // был ли вызван код в Awake
    
    public bool                        is_can_use_button_revert_to_skills_img;      // true - можно нажать кнопку возврата

    private List<SkillItemInfoUI>       skill_uis = new List<SkillItemInfoUI>();
    private List<tk2dUITweenItem>       skill_tweens = new List<tk2dUITweenItem>();

    //ANIMATION
    private Vector3                     default_scale = Vector3.zero;               // обычный скейл умения
    private Vector3                     animate_scale = Vector3.zero;               // анимируемый скейл умения

    private float                       default_scale_x = 1f;
    /// <summary>
    /// Uniform scale in the skill-up view; Awake builds both scale vectors from these two values.
    /// </summary>
    private float                       animate_scale_x = 0.9f;

    private void Awake()
    {
        if (has_awaked)
            return;

        default_scale = new Vector3(default_scale_x, default_scale_x, default_scale_x);
        animate_scale = new Vector3(animate_scale_x, animate_scale_x, animate_scale_x);

        //инициализируем UI для умений в скиллапе
        GetComponentsInChildren<SkillItemInfoUI>(skill_uis);

        List<SkillItemInfoUI> skills1 = skill_uis;
        skills1.ForEach(delegate(SkillItemInfoUI x)
        {
            skill_tweens.Add(x.GetComponent<tk2dUITweenItem>());
        });

        skill_infos_count = skill_info_gos.Count;


        // позиции иконок умений в больших скиллах
        foreach (GameObject x in skill_info_gos)
        {
            start_pos.Add(x.transform.localPosition);
        }

        // The path is looked up under this object; if that child is missing, the next line throws.
        Transform skill_up = transform.Find("SkillUP/ButtonRevert");
        tk2dUIItem btn_revert = skill_up.GetComponent<tk2dUIItem>();
        btn_revert.OnClick += onClickExitFromSkillUps;

        setSkillsImgFinishPosX();

        has_awaked = true;
    }

    /// <summary>
    /// Gives every finish position the same x, shifted by half the difference between 960 and the
    /// current 2D width: at width 1136 the offset is round((960 - 1136) / 2) = -88, so x becomes
    /// -318; at width 960, x stays -230.
    /// </summary>
    private void setSkillsImgFinishPosX()
    {
        int restrict_pos_x = -230;
        int skills_offset_border = Mathf.RoundToInt((960f - CommonFuncsView.size_2d.width) / 2f);

        int pos_x = restrict_pos_x + skills_offset_border;

        for (int i = 0; i < finish_pos.Count; i++)
        {
            Vector3 correct_pos = finish_pos[i];
            correct_pos.x = pos_x;
            finish_pos[i] = correct_pos;
        }
    }

	private void OnEnable()
	{
        refresh();

        // animateActiveSkillsUp turns the backgrounds off, so they are switched back on each time
        // the panel is shown.
        skill_uis.ForEach(x => x.activateFon(true));
	}

    /// <summary>
    /// Public entry so other components, such as SkillsPartUI, can force the one-time setup before
    /// Unity has run this Awake; the guard keeps it single.
    /// </summary>
    public void startAwake()
    {
        Awake();
    }

	/// <summary>
	/// обновляем все картинки умения в зависимости от надо ли их анимировать
	/// </summary>
    public void refresh()
    {
        // Makes sure setup has run even when refresh is called before Unity's Awake.
        Awake();

        is_can_use_button_revert_to_skills_img = true;

        // Compact state: icons jump to their start positions at default scale with no tween, and
        // the skill-up container is hidden.
        if (!is_active_skill_up)
        {
            // включаем твины на иконках
            skill_tweens.ForEach(x => x.enabled = true);

            for (int i = 0; i < skill_infos_count; i++)
            {
                skill_info_gos[i].transform.localPosition = start_pos[i];
                skill_info_gos[i].transform.localScale = default_scale;
            }

            skills_up_cont.SetActive(false);
            setActiveSkills(true);

            return;
        }

        // Skill-up state: icons jump to their finish positions at the reduced scale, and the
        // compact image container is hidden.
        for (int i = 0; i < skill_infos_count; i++)
        {
            skill_info_gos[i].transform.localPosition = finish_pos[i];
            skill_info_gos[i].transform.localScale = animate_scale;
        }

        skills_up_cont.SetActive(true);
        setActiveSkills(false);
    }

	/// <summary>
	/// анимируем увеличение умений
	/// </summary>
	public void animateActiveSkillsUp()
    {
        // One duration drives the move tweens, the scale tweens and the delayed container
        // switches.
        float time = CharEditAnimateConst.instance.animate_time_active_skills_up;
        
        for (int i = 0; i < skill_infos_count; i++)
        {
            StartCoroutine(TweenUI.tweenGameObjInLocalPos(skill_info_gos[i], start_pos[i], finish_pos[i], time));
            StartCoroutine(TweenUI.tweenScaleGameObj(skill_info_gos[i], default_scale_x, animate_scale_x, time));
        }

        skill_uis.ForEach(x => x.activateFon(false));

        StartCoroutine(TweenUI.setActiveObj(skills_up_cont, true, time));

        StartCoroutine(
            TweenUI.waitAndDo(time, delegate
                {
                    setActiveSkills(false);
                }));

        // The flag flips at once rather than when the tweens end, so a refresh during the
        // animation snaps to the skill-up state.
        is_active_skill_up = true;

        // Tells listeners that the compact skill list is hidden; SkillsPartTutorial re-runs its
        // helper on this event.
        UIEventManager.heroInfoShowSkills(false);
    }

	/// <summary>
	/// анимируем уменьшение существующих умений
	/// </summary>
    private void animateActiveSkillsImg()
    {
        float time = CharEditAnimateConst.instance.animate_time_active_skills_up;

        // выключаем твины на иконках, чтобы было более красиво
        skill_tweens.ForEach(x => x.enabled = false);

        for (int i = 0; i < skill_infos_count; i++)
        {
            StartCoroutine(TweenUI.tweenGameObjInLocalPos(skill_info_gos[i], finish_pos[i], start_pos[i], time));
            StartCoroutine(TweenUI.tweenScaleGameObj(skill_info_gos[i], animate_scale_x, default_scale_x, time));
        }

        // Unlike the way up, the containers switch immediately while the icons are still tweening
        // back.
        skills_up_cont.SetActive(false);
        setActiveSkills(true);

        // включаем твины на иконках обратно
        StartCoroutine(
            TweenUI.waitAndDo(time, delegate
            {
                // Tweens and backgrounds come back only after the tween duration.
                skill_tweens.ForEach(x => x.enabled = true);
                skill_uis.ForEach(x => x.activateFon(true));
            }));

        is_active_skill_up = false;

        UIEventManager.heroInfoShowSkills(true);
    }

    private void setActiveSkills(bool is_active)
    {
        skills_img_cont.SetActive(is_active);
    }

    private void onClickExitFromSkillUps()
    {
        // Clicks are ignored while this public flag is false; refresh sets it to true.
        if (!is_can_use_button_revert_to_skills_img)
            return;

        Managers.tipManager().closeTip();

        animateActiveSkillsImg();

        // While the icons shrink back, the skills part reloads the hero's skills into the info
        // icons.
        Managers.charEditPanel().skills_part.updateSkillsInfo();
    }

    //GET
    public bool isActiveSkillUp
    {
        get
        {
            return is_active_skill_up;
        }
    }
}
