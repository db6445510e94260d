using UnityEngine;

// The bank's offers, one tab of offers at a time; the offers draw themselves when their tab shows.
public class DlgBuyOffersBasic : DlgBankBase
{
    public enum BuyOffersTabs
    {
        BasicOffers,
        SubscriptionHotOffers,
        CheapHotOffers,
        ExpensiveHotOffers,
        DisposableOffers,
    }

    private TabControl tab_control;
    private GameObject[] tab_contents;

    protected override void Awake()
    {
        tab_control = GetComponentInChildren<TabControl>(true);

        // the content of each tab: ContentDlg/Content/Tabs/<tab name>
        Transform tabs_root = transform.Find("ContentDlg/Content/Tabs");
        System.Array tabs = System.Enum.GetValues(typeof(BuyOffersTabs));
        tab_contents = new GameObject[tabs.Length];
        foreach (BuyOffersTabs tab in tabs)
        {
            tab_contents[(int)tab] = tabs_root.Find(tab.ToString()).gameObject;
        }

        tab_control.onTabButtonClicked += onTabClick;

        base.Awake();
    }

    public void showTab(BuyOffersTabs tab)
    {
        // the basic tab's five offers, in order: each the disposable one until it is bought, then the basic one
        OfferBasicUI[] basic_offers = tab_contents[(int)BuyOffersTabs.BasicOffers].GetComponentsInChildren<OfferBasicUI>(true);
        for (int i = 0; i < basic_offers.Length; i++)
        {
            BasicDisposableOfferId offer_id = BasicDisposableOfferId.BDOI_FIRST + (ushort)i;
            basic_offers[i].init(GlobalCache.p_viewer.offers.isBasicDisposableBought(offer_id) ? (ProductId)BankModel.getBasicByBasicDisposable(offer_id) : (ProductId)offer_id);
        }

        for (int i = 0; i < tab_contents.Length; i++)
        {
            tab_contents[i].SetActive(i == (int)tab);
        }

        tab_control.setSelectedTab((int)tab);
    }

    private void onTabClick(int tab_idx)
    {
        showTab((BuyOffersTabs)tab_idx);
    }
}
