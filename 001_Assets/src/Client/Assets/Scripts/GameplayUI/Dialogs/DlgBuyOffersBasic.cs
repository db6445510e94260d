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
