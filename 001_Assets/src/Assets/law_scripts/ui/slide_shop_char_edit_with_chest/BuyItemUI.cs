// Buying a shop item for the hero: into the hero's inventory (buy_to_unit) or into the chest.
public static class BuyItemUI {
  public static bool submitBuy(ShopItem si, UnitHero unit, bool buy_to_unit) {
    return ShopModel.buyItem(si, unit.unitId, buy_to_unit);
  }
}
