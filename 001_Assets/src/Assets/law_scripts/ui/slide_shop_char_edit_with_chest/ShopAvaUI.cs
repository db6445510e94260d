/*
 * Places one shop avatar in a horizontal strip of equal-width parts and keeps its label in the
 * current language. init stores the part width and indexes, subscribes to language changes and
 * sets the label text at once. setAvaPosition then tweens the anchor for the selected sector.
 */
using UnityEngine;

public class ShopAvaUI : MonoBehaviour {  
  public tk2dTextMesh             text_label;
  public InsideAnchor	      inside_anchor; 

  private float part_size; 
  private byte slide_idx; 
  private byte shop_idx; 
  
  public void init(float part_size, byte slide_idx, ShopIdx shop_idx) {
    this.part_size = part_size; 
    this.slide_idx = slide_idx;
    this.shop_idx = (byte)shop_idx;
    
    // Removing the handler before adding it keeps repeated init calls from subscribing twice;
    // OnDestroy removes it for good.
    SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    onChangeLanguage();  
  } 
 
  public void setAvaPosition(int sector_idx, float time) { 
    int sign = 0;
    if (sector_idx + 1 <= slide_idx) { 
    sign = 1; }

    // Example with part_size 100 and slide_idx 2: sector 1 gives sign 1 and x 350; sector 2 gives
    // 250 plus 50, so 300; sector 3 gives 250.
    float x_offset = (slide_idx + sign) * part_size + part_size / 2.0f; 
    if (sector_idx == slide_idx) {
    x_offset += part_size / 2.0f;
    }
    text_label.gameObject.SetActive(sector_idx == slide_idx);
    tweenAva(x_offset, time, (sector_idx == slide_idx));
  }  

  public void doAnim() {
    StartCoroutine(TweenUI.tweenScaleGameObj(gameObject, 1.0f, 1.2f, 0.4f, 0.0f)); 
    StartCoroutine(TweenUI.tweenScaleGameObj(gameObject, 1.2f, 1.0f, 0.4f, 0.4f));
  }

  public byte slideIdx { 
    get { return slide_idx; } 
  }

  void OnDestroy() {
    SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
  }

  void tweenAva(float x_pos, float time, bool is_active) { 
    StopAllCoroutines(); 
    
    Vector3 _to = inside_anchor.xyz_offset; 
    _to.x = x_pos; 
    _to.y = is_active ? -18f : 0f;
    StartCoroutine(TweenUI.tweenInsideAnchorSlowButTrue(inside_anchor, inside_anchor.xyz_offset, _to, time, 0, null)); 
  }

  private void onChangeLanguage() {
    text_label.text = CommonFuncsView.getStringByName(string.Format("SLIDE_SHOP_{0:0}", shop_idx), typeof(CharEditS));
  }
}
