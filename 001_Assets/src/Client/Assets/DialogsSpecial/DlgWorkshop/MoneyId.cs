// Amounts of money passed to DlgManager.AddDlgNeedMoney(int need_gold, int need_crystal, ...).
public static class MoneyId
{
    // no gold is needed (the price is in crystals)
    public const int SAU_Gold = 0;
}
