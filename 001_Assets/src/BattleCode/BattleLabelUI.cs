using System.Collections;
using UnityEngine;

// One flying label above a hero in battle (damage, crit, miss...): shown by Play, flies up and hides itself.
public class BattleLabelUI : MonoBehaviour
{
	private const float SHOW_TIME        = 2.0f;
	private const float FLY_HEIGHT       = 60f;
	private const int   NUMBER_MAX_CHARS = 5;

	public tk2dTextMesh text_mesh;

	private bool      is_playing = false;
	private Coroutine play_coroutine = null;

	public tk2dTextMesh text
	{
		get
		{
			if (text_mesh == null)
			{
				text_mesh = GetComponentInChildren<tk2dTextMesh>(true);
			}
			return text_mesh;
		}
	}

	public bool isPlaying
	{
		get { return is_playing; }
	}

	// long labels are made smaller to keep the width of a number
	public void setScaleForNumber()
	{
		int length = text.text.Length;
		float scale = length > NUMBER_MAX_CHARS ? (float)NUMBER_MAX_CHARS / length : 1f;
		text.transform.localScale = new Vector3(scale, scale, 1f);
	}

	public void Play()
	{
		Stop();
		gameObject.SetActive(true);
		is_playing = true;
		play_coroutine = StartCoroutine(fly());
	}

	public void Stop()
	{
		if (play_coroutine != null)
		{
			StopCoroutine(play_coroutine);
			play_coroutine = null;
		}
		is_playing = false;
		text.transform.localPosition = Vector3.zero;
		gameObject.SetActive(false);
	}

	IEnumerator fly()
	{
		float time = 0f;
		while (time < SHOW_TIME)
		{
			text.transform.localPosition = new Vector3(0f, FLY_HEIGHT * time / SHOW_TIME, 0f);
			yield return null;
			time += Time.deltaTime;
		}
		play_coroutine = null;
		Stop();
	}
}
