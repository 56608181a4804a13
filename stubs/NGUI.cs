// Stand-in for NGUI, the UI plug-in: UILabel, UI2DSprite and TweenPosition.Begin.
// Nothing is drawn; NGUI's events (OnClick, OnPress) reach the scripts through SendMessage.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UI2DSprite : UIWidget
{
}

/// <summary>Moves its object's local position from where it was to a target over a duration, on real time.</summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1f;
	private float elapsed;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		if (duration <= 0f) tween.Finish();
		return tween;
	}

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		transform.localPosition = Vector3.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration) Finish();
	}

	private void Finish()
	{
		transform.localPosition = to;
		enabled = false;
	}
}
