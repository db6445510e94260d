/*
 * Shows a VIP level title. setLevel only stores the value, which is drawn on enable, while
 * drawLevel(byte) stores and draws at once.
 */
using UnityEngine;

public class VipLevelUI : MonoBehaviour {

	private tk2dTextMesh title;
	private byte level;

	private void Awake(){
		title = transform.Find("VipTitle").GetComponent<tk2dTextMesh>();
	}

	private void OnEnable(){
		drawLevel();
	}

	public void setLevel(byte level){
		this.level = level;
	}

	public void drawLevel(byte level){
		setLevel(level);
		drawLevel();
	}

	private void drawLevel(){
		title.text = CommonUIFuncs.vipLevel(level);
	}
}
