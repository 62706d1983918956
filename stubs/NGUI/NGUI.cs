// Stand-in for the NGUI plug-in: widgets, panels, tables, scroll views, event triggers and
// tweens, with the members the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public int depth;
	public float alpha = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIPanel : MonoBehaviour
{
	public float x, y;
	public float width = 960f;
	public float height = 640f;

	public void SetRect(float x, float y, float width, float height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;
	/// <summary>What the scene wires to a click, run in order.</summary>
	public List<Action> onClick = new List<Action>();
}

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding;

	/// <summary>Lays the children in a grid of columns, each cell as large as the largest widget.</summary>
	public void Reposition()
	{
		List<Transform> cells = Enumerable.Range(0, transform.childCount).Select(transform.GetChild).ToList();
		float w = cells.Max(c => (float?)c.GetComponent<UIWidget>()?.width) ?? 0f;
		float h = cells.Max(c => (float?)c.GetComponent<UIWidget>()?.height) ?? 0f;
		for (int i = 0; i < cells.Count; i++)
		{
			int col = columns > 0 ? i % columns : i;
			int row = columns > 0 ? i / columns : 0;
			cells[i].localPosition = new Vector3(col * (w + 2 * padding.x), -row * (h + 2 * padding.y), 0f);
		}
	}
}

/// <summary>Moves between from (factor 0) and to (factor 1) in Update, then switches itself off.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public float tweenFactor;
	public Action onFinished;
	bool forward = true;
	bool started;
	float startTime;

	public void PlayForward() => Play(true);
	public void PlayReverse() => Play(false);
	public void Toggle() => Play(!forward || tweenFactor == 0f);

	void Play(bool forwards)
	{
		forward = forwards;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		started = false;
		tweenFactor = forward ? 0f : 1f;
		Sample(tweenFactor);
	}

	void Update()
	{
		if (!started)
		{
			started = true;
			startTime = Engine.time + delay;
		}
		if (Engine.time < startTime) return;
		tweenFactor = Math.Clamp(tweenFactor + (forward ? 1f : -1f) * Engine.step / duration, 0f, 1f);
		Sample(tweenFactor);
		if (tweenFactor == (forward ? 1f : 0f))
		{
			enabled = false;
			onFinished?.Invoke();
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float alpha = 1f;

	/// <summary>The widget's alpha, where the object has a widget.</summary>
	public float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : alpha; }
		set { alpha = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
	}

	protected override void Sample(float factor) => value = from + (to - from) * factor;
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white, value = Color.white;
	protected override void Sample(float factor) => value = Color.Lerp(from, to, factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public void SetStartToCurrentValue() => from = transform.localPosition;
	protected override void Sample(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) => transform.eulerAngles = Vector3.Lerp(from, to, factor);
}
