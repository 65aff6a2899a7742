// Small working replacement for the LeanTween tweening library: alpha fades the Image on a
// RectTransform's object to a value over game time, then calls the completion action.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
	public static LTDescr alpha (RectTransform rectTrans, float to, float time)
	{
		var tween = rectTrans.gameObject.AddComponent<LTDescr> ();
		tween.to = to;
		tween.time = time;
		return tween;
	}
}

public class LTDescr : MonoBehaviour
{
	internal float to, time;
	float from, elapsed;
	Action onComplete;

	public LTDescr setOnComplete (Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	void Start ()
	{
		from = GetComponent<Image> ().color.a;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		var done = elapsed >= time;
		GetComponent<Image> ().color.a = done ? to : from + (to - from) * elapsed / time;
		if (done) {
			Destroy (this);
			onComplete?.Invoke ();
		}
	}
}
