using UnityEngine;

// The content of a shop tab: the shop chests laid out as an anchor container.
public class InsideShopUI : InsideAnchorConteiner {
  // The last chest laid out, null when there is none.
  public Transform get_last_child {
    get {
      autoFindChild();
      return listChild.Count > 0 ? listChild[listChild.Count - 1].transform : null;
    }
  }

  // Place of the chest among the laid out ones, -1 when it is not there.
  public int getChildIndex(ShopChestUI shop_chest) {
    return listChild.FindIndex(x => x.gameObject == shop_chest.gameObject);
  }
}
