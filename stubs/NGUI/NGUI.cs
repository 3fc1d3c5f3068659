// Stand-in for the NGUI user-interface kit: the label, sprite, slider and button that the game's
// scripts read and set, and tweens that move from "from" (factor 0) to "to" (factor 1) over their
// duration after their delay, forward or in reverse. Written from the game's calls; not NGUI's code.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public int width = 100;
}

public class UISlider : MonoBehaviour
{
	public float value;
	// What runs when the player moves the slider.
	public Action onChange;
}

public class UIButton : MonoBehaviour
{
	// The button being clicked, while its click runs.
	public static UIButton current;
}

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public float factor;
	float direction;
	float startTime;

	public void PlayForward()
	{
		Play(1f);
	}

	public void PlayReverse()
	{
		Play(-1f);
	}

	void Play(float towards)
	{
		direction = towards;
		startTime = Time.time + delay;
		enabled = true;
	}

	// The tween turns itself off at either end.
	void Update()
	{
		if (Time.time < startTime)
			return;
		factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
		if (factor == 0f || factor == 1f)
			enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return from + (to - from) * factor; } }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value { get { return from + (to - from) * factor; } }
}

public class TweenScale : UITweener
{
}
