using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves and scales transforms over the frames. A tween with the same id on the same transform
/// replaces the one running.
/// </summary>
public class Animate : MonoBehaviour
{
	static Animate instance;

	/// <summary>
	/// The one Animate, made on first use and kept across scene loads.
	/// </summary>
	public static Animate Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject holder = new GameObject("Animate");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<Animate>();
			}
			return instance;
		}
	}

	class Tween
	{
		public int id;
		public Transform target;
		public bool isScale;
		public Vector3 start, end;
		public float duration, delay, elapsed;
		public bool started;
		public Ease ease;
	}

	List<Tween> tweens = new List<Tween>();

	/// <summary>
	/// Moves target to position (world space) in duration seconds, after delay seconds.
	/// </summary>
	public void MoveTo(int id, Transform target, Vector3 position, float duration, float delay, Ease ease)
	{
		Add(id, target, false, position, duration, delay, ease);
	}

	/// <summary>
	/// Scales target to scale (local) in duration seconds, after delay seconds.
	/// </summary>
	public void ScaleTo(int id, Transform target, Vector3 scale, float duration, float delay, Ease ease)
	{
		Add(id, target, true, scale, duration, delay, ease);
	}

	void Add(int id, Transform target, bool isScale, Vector3 end, float duration, float delay, Ease ease)
	{
		tweens.RemoveAll(t => t.id == id && t.target == target);
		Tween tween = new Tween();
		tween.id = id;
		tween.target = target;
		tween.isScale = isScale;
		tween.end = end;
		tween.duration = duration;
		tween.delay = delay;
		tween.ease = ease;
		tweens.Add(tween);
	}

	void Update()
	{
		foreach (Tween tween in tweens.ToArray())
		{
			if (tween.target == null)
			{
				tweens.Remove(tween);
				continue;
			}
			tween.elapsed += Time.deltaTime;
			if (tween.elapsed < tween.delay)
			{
				continue;
			}
			if (!tween.started)
			{
				tween.start = tween.isScale ? tween.target.localScale : tween.target.position;
				tween.started = true;
			}
			float time = tween.duration > 0 ? Mathf.Clamp01((tween.elapsed - tween.delay) / tween.duration) : 1;
			Vector3 value = time >= 1 ? tween.end : tween.start + (tween.end - tween.start) * Evaluate(tween.ease, time);
			if (tween.isScale)
			{
				tween.target.localScale = value;
			}
			else
			{
				tween.target.position = value;
			}
			if (time >= 1)
			{
				tweens.Remove(tween);
			}
		}
	}

	/// <summary>
	/// The share of the way done at time (0-1). After Linear the enum holds four forms of each
	/// curve: In, Out (In mirrored), InOut (In then Out, each over half the time) and OutIn.
	/// </summary>
	static float Evaluate(Ease ease, float time)
	{
		if (ease == Ease.Linear)
		{
			return time;
		}
		int curve = ((int)ease - 1) / 4;
		switch (((int)ease - 1) % 4)
		{
			case 0:
				return In(curve, time);
			case 1:
				return Out(curve, time);
			case 2:
				return time < 0.5f ? In(curve, time * 2) / 2 : 0.5f + Out(curve, time * 2 - 1) / 2;
			default:
				return time < 0.5f ? Out(curve, time * 2) / 2 : 0.5f + In(curve, time * 2 - 1) / 2;
		}
	}

	static float Out(int curve, float time)
	{
		return 1 - In(curve, 1 - time);
	}

	/// <summary>
	/// The In form of the curves in enum order: Quad, Cubic, Quart, Quint, Sine, Expo, Circ,
	/// Elastic, Back, Bounce.
	/// </summary>
	static float In(int curve, float t)
	{
		switch (curve)
		{
			case 0:
				return t * t;
			case 1:
				return t * t * t;
			case 2:
				return t * t * t * t;
			case 3:
				return t * t * t * t * t;
			case 4:
				return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case 5:
				return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
			case 6:
				return 1 - Mathf.Sqrt(1 - t * t);
			case 7:
				// Period 0.3 of the time, starting a quarter period in.
				return t <= 0 || t >= 1 ? t : -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);
			case 8:
				return t * t * (2.70158f * t - 1.70158f);
			default:
				return 1 - BounceOut(1 - t);
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1 / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2 / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
