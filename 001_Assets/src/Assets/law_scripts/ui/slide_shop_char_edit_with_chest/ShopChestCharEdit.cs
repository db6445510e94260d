/*
 * Builds, refreshes and animates seven scrollable tabs of item entries for the character edit
 * panel. Each tab holds the unit's chest items followed by shop items. refreshShopChest rebuilds
 * only when the unit's item list no longer matches a copied snapshot, or when forced. During a
 * rebuild, current entries are parked in a local queue and reused while each tab is refilled;
 * leftovers are despawned to the "ShopChest" pool and every tab's scroll length is recomputed. Buy
 * and move calls play insert, delete or fly-to-inventory tweens, disable colliders across the
 * panel while these run, and commit the real buy or move in a delayed callback. shop_chest_list is
 * the shared registry that rebuild, collider, affordability and lookup code all iterate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ShopChestCharEdit : MonoBehaviour {
  public GameObject prefab_shop_chest;
  public InventoryUI inventory_for_move; 
  public List<tk2dUIScrollableArea> scroll_rect_content; 
	
  /// <summary>
  /// Awake fills these in the same loop as scroll_rect_content, so index i in drag_scroll, contents
  /// and scroll_rect_content refers to the same tab.
  /// </summary>
  private List<ShopChestScrollRectUI> drag_scroll = new List<ShopChestScrollRectUI>(); 
  private List<Transform> contents = new List<Transform>();  
  /// <summary>
  /// Every entry placed in any tab, including preview entries added by insert animations, until the
  /// next rebuild or delete.
  /// </summary>
  private List<ShopChestUI> shop_chest_list = new List<ShopChestUI>();  
  /// <summary>
  /// Snapshot of the unit's items taken at the last rebuild; isUIListChanged compares the live list
  /// against it.
  /// </summary>
  private List<UserItem> all_chest_item = new List<UserItem>();

  /// <summary>
  /// Holds entries parked by removeAllItem during a rebuild. spawnShopChest takes from here before
  /// spawning, and despawnLitePool returns whatever is left to the pool.
  /// </summary>
  private Queue<ShopChestUI> pool_lite = new Queue<ShopChestUI>(); 

  /// <summary>
  /// Start and end scales of the copy that flies into an inventory slot in
  /// startAnimationMoveToInventory.
  /// </summary>
  private float default_scale_inventory = 0.627f; 
  private float max_scale_inventory = 1.35f; 

  const float SHOP_CHEST_SCALE_DEF = 0.6f; 
  const float SHOP_CHEST_SCALE_MAX = 1.3f; 
  const int SHOP_ITEM_SIZE_Y = 288; 
  /// <summary>
  /// Both offsets pad a tab's scroll length past its last child in refreshContent.
  /// </summary>
  const float SHOP_ITEM_OFFSET = 15f; 
  const int SCROLL_OFFSET_Y = 88; 
  
  /// <summary>
  /// refreshShopChest calls this again when contents is empty, so a refresh that arrives before
  /// Awake still finds its containers.
  /// </summary>
  void Awake() { 
    for (int i = 0; i < scroll_rect_content.Count; i++) {
      contents.Add(scroll_rect_content[i].contentContainer.transform);
      drag_scroll.Add(scroll_rect_content[i].gameObject.GetComponent<ShopChestScrollRectUI>());
    }
    LayersManager.changeSortingLayer(gameObject, "SceneLayer"); 
 	}
  
	/// <summary>
	/// Paired with the removals in OnDisable; while enabled, camera-tap blocking and money or VIP
	/// changes reach the entries.
	/// </summary>
	void OnEnable() {
		SkyViewEventManager.setBlockTapCamera += setBlockTap; 
    ClientEventManagerMain.onViewerMoney += onMoney;
    ClientEventManagerMain.onVip += onVip;
	}

	void OnDisable() {
		SkyViewEventManager.setBlockTapCamera -= setBlockTap; 
    ClientEventManagerMain.onViewerMoney -= onMoney;
    ClientEventManagerMain.onVip -= onVip;
	} 

	/// <summary>
	/// Blocking camera taps also stops entries from opening their item dialog, and unblocking
	/// allows it again.
	/// </summary>
	void setBlockTap(bool blocked) { 
		setCanOpenDlgShopItem(!blocked); 
	}

  void onMoney(MoneyInfo money) {
    updateCanBuy(); 
  }

  void onVip() {
    updateCanBuy();
  }

  /// <summary>
  /// Reached on every money or VIP change while enabled; runs refreshChest on each listed entry.
  /// </summary>
  public void updateCanBuy() {
    foreach (ShopChestUI shop_chest in shop_chest_list) { 
      shop_chest.refreshChest();
    }
  }

  private void updateChestList() {
    all_chest_item.Clear();

    // Entries are stored as deepCopy results in the model's order, and isUIListChanged relies on
    // that order.
    foreach (var item in InventoryModel.getAllUnitItems(Managers.charEditPanel().getUnit)) {
      all_chest_item.Add(item.deepCopy());
    }
  }
  
  private void initShopsChest() {
    updateChestList();
    // Tab indexes 0 to 6 passed here must match the order of scroll_rect_content and the fixed
    // 0..6 loop in refreshAllContent.
    initShopChest(ShopIdx.chest   , 0); 
    initShopChest(ShopIdx.glove   , 1); 
    initShopChest(ShopIdx.neck    , 2); 
    initShopChest(ShopIdx.chear   , 3); 
    initShopChest(ShopIdx.boot    , 4); 
    initShopChest(ShopIdx.gear    , 5); 
    initShopChest(ShopIdx.relict  , 6); 
    // Re-enabling colliders after the rebuild also unblocks the shop slider.
    setActiveShopChestCollider(true); 

	// Reused entries may still carry the enlarged scale set by getAndInsertTmpShopChest, so every
	// entry is reset to the default scale.
	foreach(ShopChestUI chest in shop_chest_list) {
		chest.transform.localScale = new Vector3(SHOP_CHEST_SCALE_DEF, SHOP_CHEST_SCALE_DEF, SHOP_CHEST_SCALE_DEF);
	}

	foreach(ShopChestUI chest in shop_chest_list) {
		if (!chest.gameObject.activeSelf) {
			chest.gameObject.SetActive(true);
		}
	}
	// The queue now holds only entries that were not reused. For example, 20 old entries and 17
	// new ones leave 3, which go back to the pool.
	despawnLitePool();
	refreshAllContent();
  }

  /// <summary>
  /// Compares element by element in order, so the same items in a different order also count as a
  /// change and trigger a rebuild.
  /// </summary>
  private bool isUIListChanged() {
    var cur_items = new List<UserItem>(InventoryModel.getAllUnitItems(Managers.charEditPanel().getUnit)); 
    if (cur_items.Count != all_chest_item.Count) { 
      return true; 
    }

    for (int i = 0; i < cur_items.Count; i++) {
      if (!cur_items[i].equals(all_chest_item[i])) {
        return true; 
      }
    }
    return false; 
  }

  /// <summary>
  /// When unforced and the list is unchanged, nothing happens. Otherwise StopAllCoroutines cancels
  /// every tween and pending waitAndDo callback started on this component, and only then are
  /// entries recycled and all tabs rebuilt.
  /// </summary>
  public void refreshShopChest(bool is_slow = false, bool is_force = false) { 
    if (!is_force && !isUIListChanged()) {

      return;
    }

    if (contents.Count == 0) { 
      Awake(); 
    }
    
    Dbg.log("Refresh chest"); 
    StopAllCoroutines();
    removeAllItem();
    initShopsChest(); 
  }
  
  private void removeAllItem() {
    foreach (ShopChestUI item in shop_chest_list) {
		despawnShopChest(item); 
    }  
    shop_chest_list.Clear(); 
  }
  
  /// <summary>
  /// Parks the entry in pool_lite instead of despawning it, and keeps it active for reuse in the
  /// rebuild that follows.
  /// </summary>
  private void despawnShopChest(ShopChestUI item) {
	item.gameObject.SetActive(true);
	pool_lite.Enqueue(item);
  }

  private void despawnLitePool() {
	foreach (ShopChestUI item in pool_lite) {
		PoolManager.Pools["ShopChest"].Despawn(item.gameObject); 
	}
	pool_lite.Clear();
  } 

  /// <summary>
  /// Reuses a parked entry by moving it under the tab; otherwise spawns a fresh one from the
  /// "ShopChest" pool with the tab as parent.
  /// </summary>
  private ShopChestUI spawnShopChest(Transform parent) {
	  if (pool_lite.Count > 0) {
		var chest = pool_lite.Dequeue();
		chest.transform.parent = parent;
		return chest;
	  }
      return PoolManager.Pools["ShopChest"].Spawn(prefab_shop_chest, Vector3.one, Quaternion.identity, parent).GetComponent<ShopChestUI>();
  }

  /// <summary>
  /// Fills one tab: id_content picks the content container and drag script, and shops picks which
  /// chest and shop items belong to it.
  /// </summary>
  private void initShopChest(ShopIdx shops, int id_content) {
    Dbg.logFormat("ShopChestCharEdit.initShopChest( shops {0}  id_content {1} )", shops, id_content); 
    // Сначала идут вещи в сундуке 
    List<UserItem> userItemList = InventoryModel.getItemsForChestTab(shops, Managers.charEditPanel().getUnit);
    foreach (UserItem userItem in userItemList) {
      addChestItem(userItem, id_content);  
    }

    // Потом идет Список ShopItem 
    List<ShopItem> shopItemList = GlobalCache.getItemsListForShop(shops, Managers.charEditPanel().getUnit);
    foreach (ShopItem shopItem in shopItemList) {
      addShopItem(shopItem, id_content); 
    }
  }

  /// <summary>
  /// Indexes 0 to 6 directly, so contents and scroll_rect_content need at least seven entries.
  /// </summary>
  private void refreshAllContent() {
    for (int i = 0; i <= 6; i++) {
      refreshContent(i);
	  LayersManager.changeSortingLayer(contents[i].gameObject, "SceneLayer");
    }
  }

  /// <summary>
  /// The scroll length is the last child's downward offset plus both paddings. For example, a last
  /// child at local y -1000 gives 1000 + 15 + 88 = 1103. An empty tab keeps its previous length.
  /// </summary>
  private void refreshContent(int content_id) {
    var horizontal = contents[content_id].GetComponent<InsideShopUI>();
    horizontal.forceUpdateAnchors();
    
    Transform child = horizontal.get_last_child; 
    if (child != null) {
      scroll_rect_content[content_id].ContentLength =
      -child.localPosition.y + SHOP_ITEM_OFFSET + SCROLL_OFFSET_Y; 
    }
  }

  private void addShopItem(ShopItem si, int id_content) {
    Transform content = contents[id_content]; 
    ShopChestUI tmp_shop_chest = spawnShopChest(content);  
    // Each entry gets the drag script of the tab it is placed in, matched by the same index.
    tmp_shop_chest.gameObject.GetComponent<DragShopChestItemUI>().scroll_rect_script = drag_scroll[id_content]; 
   	shop_chest_list.Add(tmp_shop_chest); 
    
    initShopChest(tmp_shop_chest, si); 
  }

  private void addChestItem(UserItem ui, int id_content) { 
    Transform content = contents[id_content]; 
    ShopChestUI tmp_shop_chest = spawnShopChest(content);  
    tmp_shop_chest.gameObject.GetComponent<DragShopChestItemUI>().scroll_rect_script = drag_scroll[id_content]; 
   	shop_chest_list.Add(tmp_shop_chest); 
    
    initShopChest(tmp_shop_chest, ui);
  }

  /// <summary>
  /// Both overloads set the entry's data, then call UpdateParent on its tk2dUIItem after it was
  /// spawned or moved under a tab.
  /// </summary>
  private void initShopChest(ShopChestUI shop_chest, ShopItem si) { 
    shop_chest.setShopItem(si);
    shop_chest.gameObject.GetComponent<tk2dUIItem>().UpdateParent();
  }

  private void initShopChest(ShopChestUI shop_chest, UserItem ui) { 
    shop_chest.setUserItem(ui); 
    shop_chest.gameObject.GetComponent<tk2dUIItem>().UpdateParent();
  }

	/// <summary>
	/// Plays a preview animation, then submits the real purchase after the animation time. When
	/// buying to the unit, a preview copy flies to the inventory slot at index CountInventory.
	/// Otherwise a preview entry is inserted into the active tab.
	/// </summary>
	public void buyWithAnimation(float time, ShopItem si, bool is_buy_to_unit) {
	  int id_tab = gameObject.GetComponent<AnimatorSlideShopChestUI>().curActiveTab;

    UserItem tmp_ui = getTmpUserItem(si); 

    bool is_moved = false; 
    if (is_buy_to_unit) { 
      startAnimationMoveToInventory(time, getTmpUserItem(si), Managers.charEditPanel().getUnit.items_holder.CountInventory); 
    } else { 
      is_moved = startAnimationInsertItem(id_tab, time, tmp_ui); 
    }

    // An insert that first had to scroll runs in two phases, so the wait doubles: a time of 0.4
    // becomes 0.8.
    if (is_moved) { time *= 2; }

    UnitHero cur_unit = Managers.charEditPanel().getUnit; 
    StartCoroutine(TweenUI.waitAndDo(time, () =>
      {
        // A failed submit removes the bought handler and forces a rebuild, which clears the
        // preview entry left in the tab.
        if (!BuyItemUI.submitBuy(si, cur_unit, is_buy_to_unit)) { 
            ClientEventManagerShop.onShopItemBought -= onShopItemBought; 
            refreshShopChest(is_force : true);
        }
      }));
    // Subscribed for this purchase only; onShopItemBought removes itself on the first bought event
    // and hides the flying copy.
    ClientEventManagerShop.onShopItemBought += onShopItemBought;
  }

  private void onShopItemBought(ShopItemId shop_item_id, BarrackItemId barrack_item_id) {
    ClientEventManagerShop.onShopItemBought -= onShopItemBought;
    inventory_for_move.gameObject.SetActive(false);
  }

	/// <summary>
	/// Inserts a preview of ui into the active tab and calls ItemToChest.onMoveToChest after the
	/// animation time, doubled if the tab had to scroll first. Returns whether it scrolled.
	/// </summary>
	public bool moveToChestWithAnimation(float time, UserItem ui) {
	  int id_tab = gameObject.GetComponent<AnimatorSlideShopChestUI>().curActiveTab;
    bool is_moved = startAnimationInsertItem(id_tab, time, ui); 

    if (is_moved) { time *= 2; }

    StartCoroutine(TweenUI.waitAndDo(time, () =>
      {
        ItemToChest.onMoveToChest(ui);
      }));
    
    return is_moved; 
  }  
   
  /// <summary>
  /// Whichever tab is active gets re-anchored after the deletion.
  /// </summary>
  private void startAnimationDelete(float time, ShopChestUI shop_chest) { 
    int id_tab = gameObject.GetComponent<AnimatorSlideShopChestUI>().curActiveTab;
      
    startAnimationDelete(shop_chest, id_tab, time);
  }

  /// <summary>
  /// The flight to the inventory and the deletion from the tab run at the same time; after time,
  /// the real move runs and the flying copy is hidden.
  /// </summary>
  public void moveToInventoryWithAnimation(float time, UserItem ui, ShopChestUI shop_chest) {
    startAnimationMoveToInventory(time, ui, Managers.charEditPanel().getUnit.items_holder.CountInventory); 
    startAnimationDelete(time, shop_chest); 

	  StartCoroutine(TweenUI.waitAndDo(time, () =>
    	{ 
		    ItemToUnit.onMoveToUnitWithErrorDialogs(ui, null); 
		    inventory_for_move.gameObject.SetActive(false);
    	}));
  }

  /// <summary>
  /// inventory_id selects the target slot in inventory_obj. Colliders stay off for time while the
  /// copy starts at a fixed world point on the dialog layer and shrinks from 1.35 to 0.627 as it
  /// travels.
  /// </summary>
  private void startAnimationMoveToInventory(float time, UserItem ui, int inventory_id) {
    inventory_for_move.gameObject.SetActive(true);
    setActiveShopChestCollider(false);

    StartCoroutine(TweenUI.waitAndDo(time, () =>
    {
          setActiveShopChestCollider(true);
    }, 0));

    inventory_for_move.dress(ui, Managers.charEditPanel().getUnit.level.level);
    inventory_for_move.setShowModeFull(true); 
    LayersManager.changeSortingLayer(inventory_for_move.gameObject, "DLGLayer0"); 
    inventory_for_move.gameObject.transform.position = new Vector3(314, 104, 0); 
    Vector3 to = Managers.charEditPanel().animator.inventory_animator.inventory_obj[inventory_id].transform.position;
    StartCoroutine(TweenUI.tweenGameObjInGlobalPos(inventory_for_move.gameObject, inventory_for_move.gameObject.transform.position, to, time)); 
	inventory_for_move.gameObject.SetActive(true);
    StartCoroutine(TweenUI.tweenScaleGameObj(inventory_for_move.gameObject, max_scale_inventory, default_scale_inventory, time));
  }  

  /// <summary>
  /// Unlike removeAllItem, this despawns straight to the pool. It then tweens the remaining entries
  /// of content_id into their new anchors over time.
  /// </summary>
  private void startAnimationDelete(ShopChestUI delete_item, int content_id, float time) { 
    Transform content = contents[content_id];
    
    delete_item.toDefault();  
    var horizontal = content.GetComponent<InsideShopUI>();
     
    shop_chest_list.Remove(delete_item); 

    PoolManager.Pools["ShopChest"].Despawn(delete_item.getGO());

    horizontal.forceUpdateAnchors(time);
  }

	/// <summary>
  /// Выполняет анимацию вставки,только визуальное 
  /// </summary>
  private ShopChestUI getAndInsertTmpShopChest(int content_id, UserItem ui) { 
    // The preview is listed in shop_chest_list like any other entry. It starts at the same fixed
    // world point as the inventory flight, at maximum scale, and draws on the dialog layer above
    // the tabs.
    Transform content = contents[content_id]; 
    
    ShopChestUI tmp_shop_chest = spawnShopChest(content);  
    tmp_shop_chest.gameObject.GetComponent<DragShopChestItemUI>().scroll_rect_script = drag_scroll[content_id]; 
    shop_chest_list.Add(tmp_shop_chest); 

    tmp_shop_chest.gameObject.GetComponent<tk2dUIItem>().UpdateParent();
    tmp_shop_chest.setUserItem(ui); 
    
    tmp_shop_chest.transform.position = new Vector3(314, 104, 0); 
    tmp_shop_chest.transform.localScale = new Vector3(SHOP_CHEST_SCALE_MAX, SHOP_CHEST_SCALE_MAX, SHOP_CHEST_SCALE_MAX);

    LayersManager.changeSortingLayer(tmp_shop_chest.gameObject, "DLGLayer0"); 
    return tmp_shop_chest;
  }
   
  /// <summary>
  /// Выполняет анимацию вставки,только визуальное 
  /// </summary>
  private bool startAnimationInsertItem(int content_id, float time, UserItem ui) {
    // Timeline for time t with a scroll: the entry holds its start point for t while the tab
    // scrolls, then over the next t it shrinks to the default scale as the tab re-anchors it; at
    // the end it returns to SceneLayer and colliders come back. With t = 0.3, everything ends at
    // 0.6.
    bool is_moves = false; 
    Transform content = contents[content_id];
    var horizontal = content.GetComponent<InsideShopUI>(); 
    
    ShopChestUI tmp_shop_chest = getAndInsertTmpShopChest(content_id, ui);

    // The new child must be found first, or getChildIndex cannot report its position.
    horizontal.autoFindChild();
    is_moves = tweenScrollToPosition(horizontal.getChildIndex(tmp_shop_chest), content_id, time); 
    float delay_scroll = 0f; 
    float time_ok = time; 
    if (is_moves) { delay_scroll = time; }

    setActiveShopChestCollider(false); 
    StartCoroutine(TweenUI.waitAndDo(time_ok + delay_scroll, () =>
      { 
        setActiveShopChestCollider(true);  
      }, 0));
    StartCoroutine(TweenUI.tweenScaleGameObj(tmp_shop_chest.gameObject, SHOP_CHEST_SCALE_MAX, SHOP_CHEST_SCALE_DEF, time_ok, delay_scroll));
    StartCoroutine(TweenUI.tweenGameObjInGlobalPos(tmp_shop_chest.gameObject, 
      tmp_shop_chest.transform.position, 
      tmp_shop_chest.transform.position, 
      delay_scroll)); 
    StartCoroutine(TweenUI.waitAndDo(delay_scroll, () =>
      { 
        horizontal.forceUpdateAnchors(time_ok); 
      }, 0));
    StartCoroutine(TweenUI.waitAndDo(delay_scroll + time_ok, () =>
      {
        LayersManager.changeSortingLayer(tmp_shop_chest.gameObject, "SceneLayer"); 
      }, 0));

    return is_moves;
  } 
  
  public void setActiveScroll(bool is_active) {
    foreach (tk2dUIScrollableArea _scrollableArea in scroll_rect_content) {
      _scrollableArea.allowSwipeScrolling = is_active; 
    }
  }

  /// <summary>
  /// Выполняет анимацию перемещения если вставленный объект не видент 
  /// </summary>
  private bool tweenScrollToPosition(int id_item, int content_id, float time) {
    bool is_moved = false; 

    tk2dUIScrollableArea scroll = scroll_rect_content[content_id];
    GameObject go = scroll.contentContainer;
    
    // Integer math treats every 100 units of offset as two items and the window as the next 10.
    // For example, cur_y 350 gives start 6 and end 16; item 20 lies outside, so click_id is 20/2-5
    // = 5 and move_y is 700.
    int cur_y = (int)go.transform.localPosition.y;  

	int start_id = cur_y / 100 * 2; 
	int end_id = start_id + 10; 

	  if (id_item > end_id || id_item < start_id) {
		int click_id = id_item / 2 - 5;
		int move_y = click_id * 100 + 200; 
		// Items near the top give a negative target: item 3 gives click_id -4 and move_y -200,
		// which is clamped to 0.
		if (move_y < 0) { 
			move_y = 0; 
		}
	    Vector3 new_pos = go.transform.localPosition;
	    new_pos.y = move_y; 

	    // move_y over the scrollable range becomes the normalized Value, which is set when the
	    // container tween ends 0.1 before time so the scroll area agrees with the moved container.
	    int total = (int)(scroll.ContentLength - scroll.VisibleAreaLength); 

	    float val = (float)(move_y) / (float)(total); 

	    StartCoroutine(TweenUI.tweenGameObjInLocalPos(go, go.transform.localPosition, new_pos, time - 0.1f, 0, () => { 
	      scroll.Value = val; 
	    })); 
	    is_moved = true; 
	  }
	
	return is_moved;
  }

 /// <summary>
 /// Нужно для чтобы отобразить _preview_ интерфейс 
 /// </summary>
  private UserItem getTmpUserItem(ShopItem si) {
    return new UserItem() { level = 1, si = si, shop_item_id = si.shop_item_id, stats = si.all_stats, user_item_id = -2 }; 
  }
  
  /// <summary>
  /// Tweens each anchor to the position getPosition returns for it. listChild is indexed by the
  /// position count, so it must have at least that many entries.
  /// </summary>
  public void updateItemPositionWithTween(int content_id, float time) { 
    var horizont = contents[content_id].GetComponent<InsideAnchorConteiner>();
    List<InsideAnchor> to_anchors = horizont.listChild; 
    List<Vector2> new_positions = horizont.getPosition();
    to_anchors = horizont.listChild; 
    for (int i = 0; i < new_positions.Count; i++) {
      StartCoroutine(
          TweenUI.tweenInsideAnchorOptimized(to_anchors[i], 
                              to_anchors[i].xyz_offset, 
                              new_positions[i], 
                              time
                            )
        ); 
    }
  } 

  /// <summary>
  /// Disabling here also blocks the shop slider; the WithoutShopSlider variant leaves the slider
  /// alone.
  /// </summary>
  public void setActiveShopChestCollider(bool is_active) {
    setActiveShopChestColliderWithoutShopSlider(is_active);
    Managers.charEditPanel().animator.setBlockSlideShopChest(!is_active); 
  } 

  /// <summary>
  /// Entry colliders, inventory colliders, closing the inventory by click and the next and previous
  /// hero buttons are all toggled together.
  /// </summary>
  public void setActiveShopChestColliderWithoutShopSlider(bool is_active) { 
    Dbg.log("isActiveShopChestCollider = " + is_active); 
    setActiveShopItemCollider(is_active); 
    Managers.charEditPanel().animator.inventory_animator.setActiveInventoryCollider(is_active); 
    Managers.charEditPanel().animator.is_block_click_close_inventory = !is_active;
    Managers.charEditPanel().animator.setCanClickButtonNextPrevHero(is_active);
  }

  public void setActiveShopItemCollider(bool is_active) {
    foreach (var shop_chest in shop_chest_list) {
      shop_chest.setColliderActive(is_active);
    }
  }

  public void setCanOpenDlgShopItem(bool is_can_open) {
    foreach (var shop_chest in shop_chest_list) {
      shop_chest.is_can_open_dlg = is_can_open; 
    }
    
  }

  /// <summary>
  /// Returns the last matching shop-offer entry, or null when there is none; chest entries are
  /// ignored.
  /// </summary>
  public ShopChestUI getShopChestFromShop(ShopItemId shop_item_id) {
    return shop_chest_list.FindLast((ShopChestUI shop_chest) => { 
        return shop_chest.isShopItem && 
                  shop_chest.shopItem.shop_item_id == shop_item_id;
      });
  }

  /// <summary>
  /// Counterpart for chest entries, matched by their user item's shop_item_id; also returns null
  /// when nothing matches.
  /// </summary>
  public ShopChestUI getShopChestFromChest(ShopItemId shop_item_id) {
    return shop_chest_list.FindLast((ShopChestUI shop_chest) => { 
        return !shop_chest.isShopItem && 
                  shop_chest.userItem.shop_item_id == shop_item_id;
      });
  }
} 
