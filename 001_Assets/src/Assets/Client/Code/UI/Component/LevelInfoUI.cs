/*
 * Level badge that shows a number, hides itself for levels of zero or below and animates changes
 * by counting and pulsing the text. Awake is guarded and also called by the public methods, so
 * they work before Unity has run it. level holds the last value set, so tweenLevel counts on from
 * it. enoughLevel colors the text blue or red, and tryAnimateNotEnough pulses only when red.
 */
using UnityEngine;

public class LevelInfoUI : MonoBehaviour {

	public  float time_add = 0.25f;
	public  float delay_add;
	private tk2dTextMesh level_tm;
	private bool has_awaked;
	private GameObject this_go;
	private short level;
	private bool enough_level;

	private tk2dUIItem _ui_item;
	private tk2dUIItem ui_item{
		get{
			if(!_ui_item){
				_ui_item = GetComponent<tk2dUIItem>();
			}
			return _ui_item;
		}
	}

	void Awake(){
		if(has_awaked){
			return;
		}
		this_go = gameObject;
		level_tm = GetComponentInChildren<tk2dTextMesh>();
		has_awaked = true;
	}
	
	public void setLevel(short level){
		Awake();
		this.level = level;
		if(level <= 0){
			this_go.SetActive(false);
		}else{
			this_go.SetActive( true);
			level_tm.text = string.Format("{0}", level);
		}
	}

	public void setLevelTween(short new_level, short last_level = 0){
		Awake();
		// Unity cannot start coroutines on an inactive object, so the text is set directly
		// instead.
		if(!this_go.activeInHierarchy){
			setLevel(new_level);
		}else{
			level = new_level;
			StartCoroutine(TweenUI.tweenNumber(level_tm, last_level, new_level, time_add, delay_add));
		}
	}

	public void enableTween(){
		enableTween(false);
	}
	/// <summary>
	/// With ping_pong the finish callback is the parameterless overload, so the pulse repeats
	/// exactly once rather than looping.
	/// </summary>
	public void enableTween(bool ping_pong){
		Awake();
		System.Action toAction = null;
		if(ping_pong){
			toAction = enableTween;
		}
		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(level_tm.gameObject, 1, 1.2f, time_add, time_add/2, delay_add, 0.1f, toAction));
	}

	public short getLastLevel(){
		return level;
	}

	public void setNewColorText(TextGradient color_gradient) 
	{
		level_tm.textureGradient = (int)color_gradient;
	}

	public void tweenLevel(short new_level){
		tweenNewlevel(new_level, level);
	}

	/// <summary>
	/// Counting and pulse run together, and the pulse takes half of time_add each way: 0.25 gives
	/// 0.125 up and 0.125 down with no delay. The default last_level counts from 0.
	/// </summary>
	public void tweenNewlevel(short new_level, short last_level = 0){
		StartCoroutine(TweenUI.tweenNumber(level_tm, last_level, new_level, time_add, delay_add));
		float time = time_add*0.5f;
		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(level_tm.gameObject, 1, 1.2f,  time, time, 0f, 0f, null));
		level = new_level;
	}

	public void enoughLevel(bool enough_level){
		this.enough_level = enough_level;
		level_tm.textureGradient = enough_level ? (int)TextGradient.BLUE : (int)TextGradient.RED;
	}
	
	public void tryAnimateNotEnough(){
		if(!enough_level){
			StartCoroutine(TweenUI.scaleOriginalToNewAndBack(level_tm.gameObject, 1, 1.2f,  0.2f, 0.2f, 0f, 0f, null));
		}
	}

	/// <summary>
	/// Closes the tooltip that onMouseDown opens on press.
	/// </summary>
	private void onMouseUp(){
		Managers.tipManager().closeTip();
	}

	private void onMouseDown(){
		Managers.tipManager().AddTooltipInfo( CharEditS.TOOLTIP_NEED_UNIT_LVL, ui_item);	
	}
}
