/*
 * Shows VIP progress in bank dialogs. Awake caches the children and wires the VIP-info button.
 * Each enable draws the current state and subscribes to onVip so the view refreshes while shown,
 * and disable removes that handler. draw shows either a bar with the points needed for the next
 * level, or a max-level text once the next level would pass 15.
 */
using UnityEngine;


public class DlgBankBase : DlgBase
{
    private tk2dTextMesh tm_need_vip;
    private tk2dTextMesh tm_max_vip_level;

    private PointsBarUI points_bar;

    private ButtonScript bs_show_vip;

    protected override void Awake()
    {
        tm_need_vip = base.transform.Find("ContentDlg/Content/VipContent/TextNeedPoints").GetComponent<tk2dTextMesh>();
        tm_max_vip_level = base.transform.Find("ContentDlg/Content/VipContent/TextMaxVip").GetComponent<tk2dTextMesh>();

        points_bar = base.transform.Find("ContentDlg/Content/VipContent/PointsBarVip").GetComponent<PointsBarUI>();

        bs_show_vip = base.transform.Find("ContentDlg/Content/VipContent/BtnShowVip").GetComponent<ButtonScript>();

        // The init flags are passed as shown. Their meaning comes from PointsBarUI.
        points_bar.init(true, true, false, false, false, true);

        bs_show_vip.action_click += onShowVipInfo;
        base.Awake();
    }

    protected virtual void OnEnable()
    {
        draw();
        ClientEventManagerMain.onVip += onVip;
    }

    protected virtual void OnDisable()
    {
        ClientEventManagerMain.onVip -= onVip;
    }

    void draw()
    {
        Vip vp = GlobalCache.p_viewer.vip_info;

        // Example: at VIP level 3 the next level is 4. If pointsToLevel(4) returned 1000 and the
        // viewer had 700 points, the bar would fill 700 of 1000 and the text would show 300 points
        // needed. At level 15 the next level is 16, and the else branch shows the max-level text.
        byte next_vip_level = (byte)(vp.vip_level + 1);

        if (next_vip_level <= 15)
        {
            //! Current and Next Level
            int next_vip_points = Vip.pointsToLevel(next_vip_level);

            // бар с поинтами к след. уровню
            points_bar.gameObject.SetActive(true);
            points_bar.setPointsBar(vp.vip_points, next_vip_points, 0, 1, 0);
            // рисуем информацию о кол-ве поинтов
            int need_vip_points = next_vip_points - vp.vip_points;

            tm_need_vip.gameObject.SetActive(true);
            tk2dTextMeshExpands.textWith3Colors(tm_need_vip,
                DialogsS.DLG_VIP_INFO_NEED_POITS, TextGradient.RED, need_vip_points,
                TextGradient.YELLOW, CommonUIFuncs.vipLevel(next_vip_level));

            tm_max_vip_level.gameObject.SetActive(false);
        }
        else
        {
            points_bar.gameObject.SetActive(false);
            tm_need_vip.gameObject.SetActive(false);

            tm_max_vip_level.gameObject.SetActive(true);
            tm_max_vip_level.text = CommonUIFuncs.vipLevel(15);

        }
    }
    void onVip()
    {
        // Redraws only while the dialog is active in the hierarchy.
        if (gameObject.activeInHierarchy)
        { 
            draw();
        }
    }

    void onShowVipInfo()
    {
        Managers.dlgManager().addDlgVipInfo();
    }

    protected override void onChangeLanguage()
    {
        bs_show_vip.setName(BaseS.LOOK);
    }
}
