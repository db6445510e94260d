/*
 * Dialog offering to finish a running work early for crystals. init starts a loop that runs until
 * the work is done; on each pass it refreshes the price and the OK button's enabled state, then
 * sleeps for an interval the work reports. Once the work is done, the loop shows a tooltip and
 * closes the dialog a second later. Money changes refresh the same two things. Pressing down on OK
 * while short of funds opens a need-money dialog for the current cost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DlgSpeedUpWork : DlgBase
{
	private tk2dTextMesh    tm_crystal_value;
    private Coroutine       crystal_coroutine;

	private Work            cur_work;
	private int             crystal_cost;

    //============
	
    protected override void Awake()
    {
        tm_crystal_value = transform.Find("ContentDlg/PosMoney").GetComponentInChildren<tk2dTextMesh>();
        btn_ok.action_click += onSpeedUpWork;
        btn_ok.action_down += onShowWatsNeed;

        btn_cancel.action_click += closeDlg;
		
        base.Awake();
    }

    private void OnEnable()
    {
        ClientEventManagerMain.onViewerMoney += onMoney;
    }

    private void OnDisable()
    {
        ClientEventManagerMain.onViewerMoney -= onMoney;
        MonoBehaviourExpands.myStopCoroutine(this, ref crystal_coroutine);
    }

    //====================

    public void init(Work  work)
    {
        cur_work = work;
        // Stored so OnDisable can stop the loop if the dialog closes first.
        crystal_coroutine = StartCoroutine(updateTimer());
    }

    private IEnumerator updateTimer()
    {
        bool is_working = !cur_work.isDone(); 

        while (is_working) {            
            changePriceColor();
            btnInteractiveCanSpeedUpWork();            
            // Sleeps for the interval the work reports, then checks again whether it is done.
            yield return new WaitForSeconds(cur_work.timeToChangeCrystalsToSpeedUpWork());
            is_working = !cur_work.isDone();
        }
        Managers.tipManager().AddTooltipMessage(WorkshopS.WORK_DONE);
        StartCoroutine(TweenUI.waitAndDo(1f, () => { closeDlg(); }, 0));   
    }

    private void btnInteractiveCanSpeedUpWork()
    {
        btn_ok.setInteractive(WorkshopModel.canSpeedUpWork(cur_work));
    }

    private void changePriceColor()
    {
        // The previous cost is kept so the number tweens from old to new over 0.2 s; on the first
        // pass it tweens up from 0.
        int last_price = crystal_cost;
        crystal_cost = cur_work.crystalsToSpeedUpWork();
        StartCoroutine(TweenUI.tweenNumber(tm_crystal_value, last_price, crystal_cost, 0.2f, 0f));
        tm_crystal_value.textureGradient = GlobalCache.p_viewer.hasCrystalMoney(crystal_cost, false) ? (int)TextGradient.GREEN_LIGHT : (int)TextGradient.RED_LIGHT;
    }

    private void onSpeedUpWork()
    {
        // The dialog stays open when the speed-up call reports failure.
        bool is_ok = WorkshopModel.speedUpWork(cur_work.work_id);
        if (is_ok) {
            closeDlg();
        }
    }

    private void onShowWatsNeed()
    {
        if (!GlobalCache.p_viewer.hasCrystalMoney(crystal_cost, false)) {
            Managers.dlgManager().AddDlgNeedMoney(MoneyId.SAU_Gold, crystal_cost, true);
        }
    }

    private void onMoney(MoneyInfo money)
    {
        changePriceColor();
        btnInteractiveCanSpeedUpWork();
    }

    protected override void onChangeLanguage()
    {
        setScaledTitle(WorkshopS.DLG_SPEED_UP_TITLE);
        setSubtitle(WorkshopS.DLG_SPEED_UP_SUB_TITLE);
        btn_ok.setName(BaseS.OK);
        btn_cancel.setName(BaseS.CANCEL);
    }
}
