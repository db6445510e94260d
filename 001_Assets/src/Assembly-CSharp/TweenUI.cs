/*
 * Static coroutines animate objects over time: positions, rotations, scales, colors, sprite sizes,
 * anchor offsets, material floats, and the numbers or text shown in a text mesh, plus timed
 * callbacks. A caller must run each one through StartCoroutine. Most first apply the start value
 * and wait delay_start seconds when it exceeds 0.0002. They then lerp by elapsed/duration once per
 * frame, adding tk2dUITime.deltaTime after each frame yield. After the loop the exact finish value
 * is applied and any given callback runs, so a duration of zero or less jumps straight to the
 * finish.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has only static members; deriving from MonoBehaviour lets moveDuplicate and bendingMoveGlobal
/// call Instantiate and Destroy unqualified.
/// </summary>
public class TweenUI : MonoBehaviour {

	/// <summary>
	/// Takes no delay parameter; Quaternion.Lerp blends the two rotations directly, unlike
	/// tweenGameObjInLocalAngl, which blends Euler angles.
	/// </summary>
	public static IEnumerator tweenLocalRotate(Transform tween_trans, Quaternion start_rot, Quaternion finish_rot, float time) {
		tween_trans.localRotation = start_rot;

		float tweenTimeElapsed = 0;
		float tween_duration_change = time;

		while (tweenTimeElapsed < tween_duration_change) {
			Quaternion tween_currentValue = Quaternion.Lerp(start_rot, finish_rot, tweenTimeElapsed / tween_duration_change);
			tween_trans.localRotation = tween_currentValue;

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		tween_trans.localRotation = finish_rot;

		yield break;
	}

	public static IEnumerator tweenBar(tk2dSlicedSprite bar_sprt, float start_width, float finish_width, float time_seconds = 1, float delay_start = 0f) {
		// Only the width animates; the height is read once here and rewritten every frame, so a
		// height change made during the tween is overwritten.
		Vector2 start_pos = new Vector2( start_width, bar_sprt.dimensions.y );
		Vector2 finish_pos = new Vector2( finish_width, bar_sprt.dimensions.y );
		bar_sprt.dimensions = start_pos;

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;

		while (tweenTimeElapsed < tween_duration_change) {
			Vector2 tween_currentValue = Vector2.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);
			bar_sprt.dimensions = tween_currentValue;

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		bar_sprt.dimensions = finish_pos;

		yield break;
	}

	public static IEnumerator tweenTypewriter(tk2dTextMesh text_mesh, string msg, float time_letter = 0.01f, float delay_start = 0f, Action func = null) {
		string tmp = msg;
		text_mesh.text = "";

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		// Each step inserts the marker string before character num_sym. For msg "abc" the text
		// goes marker+"abc", then "a"+marker+"bc", then "ab"+marker+"c", and finally plain "abc".
		// An empty msg skips the loop, sets the text to msg and still runs func.
		for (int num_sym = 0; num_sym < msg.Length; num_sym++) {
			tmp = tmp.Insert(num_sym, "^c1111");
			text_mesh.text = tmp;
			// The wait is time_letter multiplied by tk2dUITime.deltaTime, not time_letter alone.
			yield return new WaitForSeconds(time_letter * tk2dUITime.deltaTime);

			// Removing the marker at the same index returns tmp to msg, so the next insertion
			// lands one character further on.
			tmp = tmp.Remove(num_sym, "^c1111".Length);
		}

		text_mesh.text = msg;

		if (func != null) {
			func();
		}

		yield break;
	}

	public static IEnumerator tweenNumber(tk2dTextMesh number, float start_val, float finish_val, float time_seconds = 1, float delay_start = 0f) {
		// The first frame shows start_val with default float formatting, while the loop shows the
		// value cast to int. For start 0 and finish 10, a factor of 0.57 gives 5.7, shown as "5".
		number.text = start_val.ToString();

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;

		while (tweenTimeElapsed < tween_duration_change) {
			float tween_currentValue = start_val + (tweenTimeElapsed / tween_duration_change) * (finish_val - start_val);
			number.text = ((int)tween_currentValue).ToString();

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		// The end text is finish_val with default formatting, so a finish of 10.5 ends as "10.5"
		// even though the loop showed only whole numbers.
		number.text = finish_val.ToString();

		yield break;
	}

	/// <summary>
	/// Fractional part above 0.09: 2.5 gives true and 2.05 gives false. For negatives, Truncate
	/// moves toward zero and the difference is negative, so -2.5 gives false.
	/// </summary>
	public static bool hasFraction(double number){
		return (number - Math.Truncate(number)) > 0.09;
	}

	/// <summary>
	/// str is a composite format string such as one containing {0}; the value is passed as its only
	/// argument.
	/// </summary>
	public static IEnumerator tweenNumber(tk2dTextMesh number, float start_val, float finish_val, string str, float time_seconds = 1, float delay_start = 0f) {
		number.text = String.Format(str, start_val);

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		// Decided after the delay from the two endpoints. Start 1 and finish 2.5 tween in tenths
		// (a factor of 0.4 gives 1.6), while 1 and 3 tween in whole numbers.
		bool tweenAsFloat = hasFraction(start_val) || hasFraction(finish_val);

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;

		float tmp_float = 0;
		while (tweenTimeElapsed < tween_duration_change) {
			tmp_float = start_val + (tweenTimeElapsed / tween_duration_change) * (finish_val - start_val);
			if(tweenAsFloat) {
				tmp_float = (float)Math.Round(tmp_float, 1);
			} else {
				tmp_float = Mathf.RoundToInt(tmp_float);
			}

			number.text = String.Format(str, tmp_float);

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		number.text = String.Format(str, finish_val);

		yield break;
	}

	public static IEnumerator tweenMove(InsideAnchor ins_sprt, Vector2 start_pos, Vector2 finish_pos, float time_seconds = 1f, float delay_start = 0f, Action func = null) {
		// Only x and y come from start_pos; z keeps the anchor's current offset in every
		// assignment below.
		ins_sprt.xyz_offset = new Vector3( start_pos.x, start_pos.y, ins_sprt.xyz_offset.z );

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;

		while (tweenTimeElapsed < tween_duration_change) {
			Vector2 tween_currentValue = Vector2.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);

			ins_sprt.xyz_offset = new Vector3( tween_currentValue.x, tween_currentValue.y, ins_sprt.xyz_offset.z );
			// Anchors are recomputed right after each new offset, before the frame yield.
			ins_sprt.forceUpdateAnchors();

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		// The final offset is applied only after an extra end-of-frame wait, and the callback runs
		// after that.
		yield return new WaitForEndOfFrame();

		ins_sprt.xyz_offset = new Vector3( finish_pos.x, finish_pos.y, ins_sprt.xyz_offset.z );
		ins_sprt.forceUpdateAnchors();

		if (func != null) {
			func();
		}

		yield break;
	}

	/// <summary>
	/// time_seconds and delay_start have no defaults here.
	/// </summary>
	public static IEnumerator tweenMainOffsetConteiner(InsideAnchorConteiner ins_sprt, Vector2 start_pos, Vector2 finish_pos, float time_seconds, float delay_start, Action callback = null) {
		ins_sprt.offset_main = new Vector2( start_pos.x, start_pos.y );

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		float tweenTimeElapsed = 0f;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Vector2 tween_currentValue = Vector2.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);
			
			ins_sprt.offset_main = new Vector2( tween_currentValue.x, tween_currentValue.y );

			// Each step sets offset_main, waits for the end of the frame, recomputes anchors, then
			// waits a further frame.
			yield return new WaitForEndOfFrame();
			ins_sprt.forceUpdateAnchors();

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		// The callback runs before the final value is set. The exact finish_pos is applied only
		// after one more end-of-frame wait, and it is not followed by forceUpdateAnchors.
		if (callback != null) {
			callback();
		}
		
		yield return new WaitForEndOfFrame();
		ins_sprt.offset_main = new Vector2( finish_pos.x, finish_pos.y );
		
		yield break;
	}

	public static IEnumerator tweenGameObjInLocalPos(GameObject tween_obj, Vector3 start_pos, Vector3 finish_pos, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		Transform tween_trans = tween_obj.transform;
		tween_trans.localPosition = start_pos;

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Vector3 tween_currentValue = Vector3.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);
			tween_trans.localPosition = tween_currentValue;

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		tween_trans.localPosition = finish_pos;

		if (func != null) {
			func();
		}
		
		yield break;
	}

	/// <summary>
	/// The Euler vectors are lerped component by component, so a tween from 0 to 350 degrees passes
	/// through 175 rather than turning -10.
	/// </summary>
	public static IEnumerator tweenGameObjInLocalAngl(GameObject tween_obj, Vector3 start_pos, Vector3 finish_pos, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		Transform tween_trans = tween_obj.transform;
		tween_trans.localEulerAngles = start_pos;

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Vector3 tween_currentValue = Vector3.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);
			tween_trans.localEulerAngles = tween_currentValue;

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		tween_trans.localEulerAngles = finish_pos;

		if (func != null) {
			func();
		}
		
		yield break;
	}
	
	/// <summary>
	/// Schedules a damped swing by starting several tweenGameObjInLocalAngl coroutines at once,
	/// each delayed by the total time of the ones before it.
	/// </summary>
	public static IEnumerator tweenLockAngl(GameObject tween_obj, float max_angl, float attenuation, float iteration_time = 1f, float delay_start = 0f, bool is_endless = false) {
		float min_angl_for_stop = 8f;
		// The child tweens run on the first MonoBehaviour found on tween_obj, so one must be
		// present; stopping this coroutine does not stop children already started.
		MonoBehaviour tween_obj_mono_script = tween_obj.GetComponent<MonoBehaviour>();

		do {
			if (delay_start > 0.0002f) {
				yield return new WaitForSeconds(delay_start);
			}

			float iteration_angl = max_angl;
			float time = 0f;
			// Each pass starts four segments of iteration_time each: 0 to +a, back to 0, then
			// after damping 0 to -a and back, damping again. With max 30 and attenuation 0.5 you
			// get +30 and -15, after which 7.5 is at most 8 and the loop ends. With max_angl above
			// 8, the loop ends only when attenuation is below 1.
			while(iteration_angl > min_angl_for_stop) {
				tween_obj_mono_script.StartCoroutine(tweenGameObjInLocalAngl(tween_obj, new Vector3(0,0,  0), new Vector3(0,0,   iteration_angl), iteration_time, time));
				time += iteration_time;

				tween_obj_mono_script.StartCoroutine(tweenGameObjInLocalAngl(tween_obj, new Vector3(0,0,iteration_angl), new Vector3(0,0,   0), iteration_time, time));
				time += iteration_time;
				iteration_angl *= attenuation;


				tween_obj_mono_script.StartCoroutine(tweenGameObjInLocalAngl(tween_obj, new Vector3(0,0,  0), new Vector3(0,0, - iteration_angl), iteration_time, time));
				time += iteration_time;

				tween_obj_mono_script.StartCoroutine(tweenGameObjInLocalAngl(tween_obj, new Vector3(0,0,-iteration_angl), new Vector3(0,0,   0), iteration_time, time));
				time += iteration_time;
				iteration_angl *= attenuation;
			}

			// In endless mode it waits for the whole scheduled sequence, then repeats it, applying
			// delay_start again before each repeat.
			if(is_endless) {
				yield return new WaitForSeconds(time);
			}
		} while (is_endless);

		yield return null;
	}

	public static IEnumerator tweenGameObjInGlobalPos(GameObject tween_obj, Vector3 start_pos, Vector3 finish_pos, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		Transform tween_trans = tween_obj.transform;
		tween_trans.position = start_pos;
		
		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Vector3 tween_currentValue = Vector3.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);
			tween_trans.position = tween_currentValue;
			
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		tween_trans.position = finish_pos;
		
		if (func != null) {
			func();
		}
		
		yield break;
	}

	/// <summary>
	/// Moves a clone rather than move_obj itself. The clone is created at move_obj's position and
	/// rotation, and then placed at start_pos. The original object is not changed.
	/// </summary>
	public static IEnumerator moveDuplicate(GameObject move_obj, Vector3 start_pos, Vector3 finish_pos, float time_seconds = 1, float delay_start = 0f, bool destroy_on_finish = true, Action func = null) {
		GameObject tween_obj = Instantiate(move_obj, move_obj.transform.position, move_obj.transform.rotation) as GameObject;
		Transform tween_trans = tween_obj.transform;
		tween_trans.position = start_pos;
		
		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Vector3 tween_currentValue = Vector3.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);
			tween_trans.position = tween_currentValue;
			
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		tween_trans.position = finish_pos;
		
		if (func != null) {
			func();
		}
		
		// With destroy_on_finish false, the clone stays at finish_pos after the callback.
		if(destroy_on_finish) {
			Destroy(tween_obj);
		}
		
		yield break;
	}

	/// <summary>
	/// Unlike the Vector3 overload, the start scale is applied only after the delay, so the object
	/// keeps its current scale while waiting.
	/// </summary>
	public static IEnumerator tweenScaleGameObj(GameObject tween_obj, float start_scale, float finish_scale, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		tween_obj.transform.localScale = new Vector3(start_scale, start_scale, start_scale);

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			float tween_currentValue = Mathf.Lerp(start_scale, finish_scale, tweenTimeElapsed / tween_duration_change);

			tween_obj.transform.localScale = new Vector3(tween_currentValue, tween_currentValue, tween_currentValue);
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		tween_obj.transform.localScale = new Vector3(finish_scale, finish_scale, finish_scale);
		
		if (func != null) {
			func();
		}
		
		yield break;
	}

	public static IEnumerator tweenScaleGameObj(GameObject tween_obj, Vector3 start_scale, Vector3 finish_scale, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		tween_obj.transform.localScale = start_scale;

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Vector3 tween_currentValue = Vector3.Lerp(start_scale, finish_scale, tweenTimeElapsed / tween_duration_change);
			
			tween_obj.transform.localScale = tween_currentValue;
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		tween_obj.transform.localScale = finish_scale;
		
		if (func != null) {
			func();
		}
		
		yield break;
	}

	/// <summary>
	/// Two linear phases on a uniform scale. With original 1, new 1.2, time_to_new 1 and
	/// time_to_back 0.5, it grows for one second, waits delay_before_back if set, then shrinks back
	/// in half a second before func runs.
	/// </summary>
	public static IEnumerator scaleOriginalToNewAndBack(GameObject tween_obj, float original_scale, float new_scale, float time_to_new = 1, float time_to_back = 0.5f, float delay_before_new = 0f, float delay_before_back = 0f, Action func = null) {
		Transform cur_transform = tween_obj.transform;
		cur_transform.localScale = new Vector3(original_scale, original_scale, original_scale);

		//original -> new
		if (delay_before_new > 0.0002f) {
			yield return new WaitForSeconds(delay_before_new);
		}

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_to_new;
		
		while (tweenTimeElapsed < tween_duration_change) {
			float tween_currentValue = Mathf.Lerp(original_scale, new_scale, tweenTimeElapsed / tween_duration_change);
			cur_transform.localScale = new Vector3(tween_currentValue, tween_currentValue, tween_currentValue);

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		cur_transform.localScale = new Vector3(new_scale, new_scale, new_scale);

		//new -> original
		if (delay_before_back > 0.0002f) {
			yield return new WaitForSeconds(delay_before_back);
		}
		
		tweenTimeElapsed = 0;
		tween_duration_change = time_to_back;
		
		while (tweenTimeElapsed < tween_duration_change) {
			float tween_currentValue = Mathf.Lerp(new_scale, original_scale, tweenTimeElapsed / tween_duration_change);
			cur_transform.localScale = new Vector3(tween_currentValue, tween_currentValue, tween_currentValue);

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		cur_transform.localScale = new Vector3(original_scale, original_scale, original_scale);

		if (func != null) {
			func();
		}

		yield break;
	}

	public static IEnumerator tweenColor(tk2dBaseSprite sprite, Color start_color, Color finish_color, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		sprite.color = start_color;

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Color tween_currentValue = Color.Lerp(start_color, finish_color, (tweenTimeElapsed / tween_duration_change));
			sprite.color = tween_currentValue;

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		sprite.color = finish_color;

		if (func != null) {
			func();
		}

		yield break;
	}

	/// <summary>
	/// Ping-pongs between the two colors with no end. When timer reaches time_seconds, the colors
	/// swap, the reached color is shown and timer resets, so the loop condition stays true. A
	/// time_seconds of zero or less leaves first_color set and ends at once.
	/// </summary>
	public static IEnumerator colorFlicker(tk2dSlicedSprite sprite, Color first_color, Color second_color, float time_seconds = 1, float delay_start = 0f) {
		sprite.color = first_color;
		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		float timer = 0;
		while (timer < time_seconds) {
			Color cur_color = Color.Lerp(first_color, second_color, (timer / time_seconds));
			timer += tk2dUITime.deltaTime;

			// timer is advanced before this check, so the frame that crosses the limit shows the
			// exact end color instead of a lerp.
			if(timer >= time_seconds) {
				Color tmp = second_color;
				second_color = first_color;
				first_color = tmp;

				sprite.color = tmp;
				timer = 0;
			} else {
				sprite.color = cur_color;
			}
			yield return null;			
		}
	}

	public static IEnumerator tweenColorText(tk2dTextMesh text_mesh, Color start_color, Color finish_color, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		tk2dTextMesh tween_tm = text_mesh;
		tween_tm.color = start_color;
		
		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Color tween_currentValue = Color.Lerp(start_color, finish_color, (tweenTimeElapsed / tween_duration_change));
			tween_tm.color = tween_currentValue;
			
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		
		tween_tm.color = finish_color;

		if (func != null) {
			func();
		}
		
		yield break;
	}

	/// <summary>
	/// Alternates the text mesh between tg_glow and its starting gradient every time_seconds,
	/// forever. A null text mesh ends the coroutine at once.
	/// </summary>
	public static IEnumerator tweenGradientText(tk2dTextMesh text_mesh, TextGradient tg_glow, float time_seconds = 1) {
		if (text_mesh == null) {
			yield break;
		}
		// The starting gradient is captured once, before the first switch, so a change made
		// elsewhere later is overwritten on the next toggle.
		TextGradient tg_defa = (TextGradient)text_mesh.textureGradient;
		
		// One wait object is created and yielded for both halves of every cycle.
		WaitForSeconds wfs = WaitForSecondsFactory.createWFS(time_seconds);
		while (true) {
			text_mesh.textureGradient = (int)tg_glow;
			yield return wfs;
			
			text_mesh.textureGradient = (int)tg_defa;
			yield return wfs;
		}
	}

	/// <summary>
	/// Animates a named float property on the material. The start value is written before the
	/// delay.
	/// </summary>
	public static IEnumerator tweenSetFloatMat(Material mat, string property_name, float start_value, float finish_value, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		float value = start_value;
		mat.SetFloat(property_name, value);

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			value = Mathf.Lerp(start_value, finish_value, (tweenTimeElapsed / tween_duration_change));
			mat.SetFloat(property_name, value);

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		value = finish_value;
		mat.SetFloat(property_name, value);

		if (func != null) {
			func();
		}
		
		yield break;
	}	



	//SIMPLE TIMER
	public static IEnumerator setActiveObj(GameObject tween_obj, bool is_active, float delay_start = 0f) {
		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		tween_obj.SetActive(is_active);
		
		yield break;
	}

	/// <summary>
	/// The callback is invoked with no null check, so it must be non-null. This threshold is 0.0001
	/// rather than the 0.0002 used elsewhere.
	/// </summary>
	public static IEnumerator waitTimeAndDoFuncWithParams(float start_delay, Action<object[]> callback, params object[] objects) {
		if (start_delay > 0.0001f) {
			yield return new WaitForSeconds(start_delay);
		}
		
		callback(objects);
		
		yield break;
	}

	public static IEnumerator waitAndDo(float delay_start = 0f, Action callback = null, int delay_start_frames = 0) {
		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}

		// Frames are counted after the seconds delay. With a delay of 0 and one frame, the
		// callback runs one frame after starting.
		for (int num = 0; num < delay_start_frames; num++) {
			yield return null;
		}

		if (callback != null) {
			callback();
		}

		yield break;
	}

	/// <summary>
	/// Options for bendingMoveGlobal. A new BendingParams() is all zeros, because for a struct that
	/// expression does not call the constructor below.
	/// </summary>
	public struct BendingParams {
		public float time_delay;
		public float time_seconds;
		public float bending;
		public float divider;
		public float random_factor;
		public float time_destroy;
		public float time_delay_after;

		/// <summary>
		/// Parameter order differs from field order: the fifth positional argument is time_destroy
		/// and the sixth is random_factor.
		/// </summary>
		public BendingParams(
			float time_delay = 0f, 
			float time_seconds = 0.5f, 
			float bending = 0.3f, 
			float divider = -2f,
			float time_destroy = -1f,
			float random_factor = 0.05f,
			float time_delay_after = 0f) {
			this.time_delay 	= time_delay;
			this.time_seconds 	= time_seconds;
			this.bending 		= bending;
			this.divider 		= divider;
			this.random_factor 	= random_factor;
			this.time_destroy 	= time_destroy;
			this.time_delay_after 	= time_delay_after;
		}
	}

	/// <summary>
	/// Writes the full Vector3 offset, including z, and recomputes anchors at the top of each later
	/// step. That recompute uses the offset set before the previous yield.
	/// </summary>
	public static IEnumerator tweenInsideAnchorSlowButTrue(InsideAnchor tween_obj, Vector3 start_pos, Vector3 finish_pos, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		InsideAnchor tween_trans = tween_obj;

		tween_trans.xyz_offset = start_pos;
		tween_trans.forceUpdateAnchors();

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Vector3 tween_currentValue = Vector3.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);
			tween_trans.xyz_offset = tween_currentValue;

			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;

			tween_trans.forceUpdateAnchors();
		}
		
		tween_trans.xyz_offset = finish_pos;
		tween_trans.forceUpdateAnchors();

		if (func != null) {
			func();
		}
		
		yield break;
	}

	/// <summary>
	/// Measures the local positions that finish_pos and start_pos produce by applying each offset
	/// and recomputing anchors. This leaves the object at the start position. It then tweens
	/// localPosition directly, with no anchor recompute per frame.
	/// </summary>
	public static IEnumerator tweenInsideAnchorOptimized(InsideAnchor tween_obj, Vector3 start_pos, Vector3 finish_pos, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		Transform tween_trans = tween_obj.transform;

		tween_obj.xyz_offset = finish_pos;
		tween_obj.forceUpdateAnchors();
		Vector3 finish_pos_transform = tween_trans.localPosition;

		tween_obj.xyz_offset = start_pos;
		tween_obj.forceUpdateAnchors();
		Vector3 start_pos_transform = tween_trans.localPosition;

		// Yielding the nested coroutine runs it to completion. Its callback restores the real
		// finish offset and anchors before calling func, so the offset and the position agree at
		// the end.
		yield return tweenGameObjInLocalPos(tween_trans.gameObject, start_pos_transform, finish_pos_transform, time_seconds, delay_start, delegate () {
			tween_obj.xyz_offset = finish_pos;
			tween_obj.forceUpdateAnchors();

			if (func != null) {
				func();
			}
		});

		yield break;
	}

	/// <summary>
	/// Tweens size_offset as a Vector4, recomputing anchors after each frame yield as
	/// tweenInsideAnchorSlowButTrue does.
	/// </summary>
	public static IEnumerator tweenBordersInsideAnchor(InsideAnchor tween_obj, Vector4 start_pos, Vector4 finish_pos, float time_seconds = 1, float delay_start = 0f, Action func = null) {
		InsideAnchor tween_trans = tween_obj;
		tween_trans.size_offset = start_pos;
		tween_trans.forceUpdateAnchors();

		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		float tweenTimeElapsed = 0;
		float tween_duration_change = time_seconds;
		
		while (tweenTimeElapsed < tween_duration_change) {
			Vector4 tween_currentValue = Vector4.Lerp(start_pos, finish_pos, tweenTimeElapsed / tween_duration_change);
			tween_trans.size_offset = tween_currentValue;
			
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;

			tween_trans.forceUpdateAnchors();
		}

		tween_trans.size_offset = finish_pos;
		tween_trans.forceUpdateAnchors();
		
		if (func != null) {
			func();
		}
		
		yield break;
	}

	private static Vector3 bendingPos(Vector3 cur_pos, Vector2 dir, float bending = 100, float time_seconds = 1) {
		// The displacement is bending times sin(t·π): 0 at t=0 and t=1, and full at t=0.5. With
		// bending 30, the midpoint is pushed 30 units along dir.
		float parametr = bending * Mathf.Sin( Mathf.Clamp01(time_seconds) * Mathf.PI);
		cur_pos.x += dir.x * parametr;
		cur_pos.y += dir.y * parametr;
		return cur_pos;
	}

	public static IEnumerator bendingMoveGlobal(GameObject go, Vector3 start_pos, Vector3 finish_pos, Action func = null, TweenUI.BendingParams bending_params = new TweenUI.BendingParams()) {
		// Replaces the all-zero value, which a default argument produces, with the constructor
		// defaults: 0.5 s, bending 0.3, divider -2, random factor 0.05 and time_destroy -1.
		if (bending_params.Equals(default(TweenUI.BendingParams))) {
			bending_params = new TweenUI.BendingParams(0f);
		}
		Transform tween_trans = go.transform;
		tween_trans.position = start_pos;
		
		float lenth_move = Vector3.Distance(start_pos, finish_pos);
		float tween_time_move = 0;
		
		float tween_time_elapsed = 0;
		float tween_duration_change = bending_params.time_seconds;
		
		// The bend strength is drawn once per call. With the defaults it falls between 0.25 and
		// 0.35 and is later multiplied by the path length.
		float bending = UnityEngine.Random.Range(bending_params.bending - bending_params.random_factor, bending_params.bending + bending_params.random_factor);
		// Sideways direction from the endpoints. From (0,0) to (10,0) with divider -2 it is
		// (0,-5), which normalizes to (0,-1), so the path bows downward by about 2.5 to 3.5 units.
		Vector2 dir = new Vector2(start_pos.y - finish_pos.y, (finish_pos.x - start_pos.x)/bending_params.divider);
		dir.Normalize();

		if (bending_params.time_delay > 0.0002f) {
			yield return new WaitForSeconds(bending_params.time_delay);
		}
		
		while (tween_time_elapsed < tween_duration_change) {
			tween_time_move = tween_time_elapsed/tween_duration_change;
			
			Vector3 tween_currentValue = Vector3.Lerp(start_pos, finish_pos, tween_time_move);
			tween_trans.position = bendingPos(tween_currentValue, dir, lenth_move*bending, tween_time_move);
			
			yield return null;
			tween_time_elapsed += tk2dUITime.deltaTime;
		}
		
		tween_trans.position = finish_pos;

		if (bending_params.time_delay_after > 0.0002f) {
			yield return new WaitForSeconds(bending_params.time_delay_after);
		}

		if (func != null) {
			func();
		}
		
		// Any positive time_destroy destroys go right after the callback; its size is not used as
		// a time.
		if(bending_params.time_destroy > 0f) {
			Destroy(go);
		}
		
		yield break;
	}

	/// <summary>
	/// Scrolls only when item id_item lies outside the estimated visible index range. It then
	/// tweens scroll.Value so the item's row sits near the middle of the view.
	/// </summary>
	public static IEnumerator tweenScrollToPosition(tk2dUIScrollableArea scroll, int id_item, float time, Action callback = null) {
		GameObject contentent = scroll.contentContainer;
		GridLayout gl = contentent.GetComponent<GridLayout>();

		int y_content = (int)contentent.transform.localPosition.y;
		int min_visible = 0;
		int max_visible = 0;
		int x_count = 2;
		int y_size = 100;

		if (gl) {
			x_count = gl.x_count;
			y_size = (int)gl.size_child.y;

			// With 2 columns, rows 100 tall, content y 350 and visible length 400: integer
			// division gives min = 3·2 = 6 and max = 6 + 4·2 = 14. Without a GridLayout, the
			// defaults of 2 columns and 100 units apply and max is min + 10.
			min_visible = y_content / y_size * x_count;
			max_visible = min_visible + ((int)scroll.VisibleAreaLength / y_size * x_count);
		} else {
			min_visible = y_content / y_size * x_count;
			max_visible = min_visible + 10;
		}

		// An item already inside the range only triggers the callback, with no scrolling.
		if (id_item <= max_visible && id_item >= min_visible) {
			if (callback != null) {
				callback();
			}
			yield break;
		}
			
		// The row offset minus half the view: item 30 in the example gives 15·100 - 200 = 1300.
		// Values below zero are clamped to the top.
		int y_cor = id_item / x_count * y_size - (int)scroll.VisibleAreaLength/2;

		if (y_cor < 0) {
			y_cor = 0;
		}

		// Normalizes to scroll.Value's range. With content length 3000, 1300/2600 = 0.5, and
		// Math.Min caps the result at 1.
		int max_scroll = (int)(scroll.ContentLength - scroll.VisibleAreaLength);
		float value = (float)y_cor / (float)max_scroll;
		value = Math.Min(value, 1);

		yield return tweenFloatValue(scroll.Value, value, time, 0f, delegate(float f) {
			scroll.Value = f;
		});

		if (callback != null) {
			callback();
		}

		yield break;
	}

	/// <summary>
	/// Drives any float setter: action receives each lerped value and then exactly finish_val.
	/// action is called with no null check.
	/// </summary>
	public static IEnumerator tweenFloatValue(float start_val, float finish_val, float time_seconds, float delay_start, Action<float> action, Action callback = null) {
		if (delay_start > 0.0002f) {
			yield return new WaitForSeconds(delay_start);
		}
		
		float tween_time_elapsed = 0;

		while (tween_time_elapsed < time_seconds) {
			float cur_value = Mathf.Lerp(start_val, finish_val, tween_time_elapsed/time_seconds);
			action(cur_value);
			
			yield return null;
			tween_time_elapsed += tk2dUITime.deltaTime;
		}
		
		action(finish_val);

		if (callback != null) {
			callback();
		}

		yield break;
	}
}
