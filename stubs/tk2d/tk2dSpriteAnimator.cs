// Stand-in for 2D Toolkit (tk2d): sprite animation library, clips and the animator that plays them by time.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public bool triggerEvent;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, Single }

	public string name = "Default";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public int loopStart;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	// No animation assets exist: a clip asked for by name is made with these values.
	const int MadeFrames = 6;
	const float MadeFps = 30f;

	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	/// <summary>
	/// The named clip; one not held yet is made on the spot (6 frames at 30 fps, played once, the
	/// event frame in the middle) and kept.
	/// </summary>
	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		int id = GetClipIdByName(name);
		return id < 0 ? null : clips[id];
	}

	public int GetClipIdByName(string name)
	{
		if (string.IsNullOrEmpty(name)) return -1;
		for (int i = 0; i < clips.Length; i++)
			if (clips[i] != null && clips[i].name == name) return i;
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { name = name, fps = MadeFps, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
		clip.frames = new tk2dSpriteAnimationFrame[MadeFrames];
		for (int i = 0; i < MadeFrames; i++) clip.frames[i] = new tk2dSpriteAnimationFrame { triggerEvent = i == MadeFrames / 2 };
		Array.Resize(ref clips, clips.Length + 1);
		clips[clips.Length - 1] = clip;
		return clips.Length - 1;
	}

	public tk2dSpriteAnimationClip GetClipById(int id)
	{
		return id >= 0 && id < clips.Length ? clips[id] : null;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField] tk2dSpriteAnimation library;
	[SerializeField] int defaultClipId;
	public bool playAutomatically;

	/// <summary>Called when a clip that does not loop has run its frames.</summary>
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	/// <summary>Called on each frame marked to trigger an event, with the frame index.</summary>
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	float clipFps = 30f;
	int step;
	bool playing;
	tk2dBaseSprite sprite;

	/// <summary>Never null: an empty library is added to this object when none is set.</summary>
	public tk2dSpriteAnimation Library
	{
		get { if (library == null) library = gameObject.AddComponent<tk2dSpriteAnimation>(); return library; }
		set { library = value; }
	}

	public int DefaultClipId { get { return defaultClipId; } set { defaultClipId = value; } }
	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
	public bool Playing { get { return playing; } }

	/// <summary>Speed of the current clip; Play resets it to the clip's fps, and so does a value of 0 or less.</summary>
	public float ClipFps
	{
		get { return clipFps; }
		set { clipFps = value > 0f ? value : (currentClip != null && currentClip.fps > 0f ? currentClip.fps : clipFps); }
	}

	/// <summary>The sprite this animator drives (a tk2dSprite is added if the object has none).</summary>
	public tk2dBaseSprite Sprite
	{
		get
		{
			if (sprite == null) sprite = GetComponent<tk2dBaseSprite>();
			if (sprite == null) sprite = gameObject.AddComponent<tk2dSprite>();
			return sprite;
		}
	}

	void Start()
	{
		if (playAutomatically) Play();
	}

	public tk2dSpriteAnimationClip GetClipByName(string name) { return Library.GetClipByName(name); }

	public int GetClipIdByName(string name) { return Library.GetClipIdByName(name); }

	public bool IsPlaying(string name) { return playing && currentClip != null && currentClip.name == name; }

	public bool IsPlaying(tk2dSpriteAnimationClip clip) { return playing && clip != null && currentClip == clip; }

	/// <summary>Plays the current clip again, or the default one.</summary>
	public void Play()
	{
		Play(currentClip ?? Library.GetClipById(defaultClipId));
	}

	public void Play(string name) { Play(GetClipByName(name)); }

	/// <summary>Starts the clip from its first frame at its own fps.</summary>
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null) return;
		currentClip = clip;
		clipFps = clip.fps > 0f ? clip.fps : 30f;
		clipTime = 0f;
		step = 0;
		playing = clip.frames.Length > 0;
		if (!playing) return;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single) playing = false;
		TriggerEvent(0);
	}

	public void Stop() { playing = false; }

	public void StopAndResetFrame()
	{
		if (currentClip != null) SetFrame(0);
		playing = false;
	}

	/// <summary>Jumps to a frame of the current (or default) clip, wrapped to its length.</summary>
	public void SetFrame(int frame)
	{
		if (currentClip == null) currentClip = Library.GetClipById(defaultClipId);
		if (currentClip == null || currentClip.frames.Length == 0) return;
		step = ((frame % currentClip.frames.Length) + currentClip.frames.Length) % currentClip.frames.Length;
		clipTime = step;
		TriggerEvent(step);
	}

	void Update()
	{
		if (!playing || currentClip == null) return;
		tk2dSpriteAnimationClip clip = currentClip;
		int n = clip.frames.Length;
		clipTime += Time.deltaTime * clipFps;
		int target = (int)clipTime;
		while (step < target && playing && currentClip == clip)
		{
			step++;
			if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && step >= n)
			{
				playing = false;
				if (AnimationCompleted != null) AnimationCompleted(this, clip);
				return;
			}
			TriggerEvent(FrameAt(clip, step));
			if (clipTime < target) break; // the event restarted or moved the clip
		}
	}

	/// <summary>Frame shown at the given count of frames since the clip started.</summary>
	static int FrameAt(tk2dSpriteAnimationClip clip, int step)
	{
		int n = clip.frames.Length;
		switch (clip.wrapMode)
		{
			case tk2dSpriteAnimationClip.WrapMode.LoopSection:
				int start = Mathf.Clamp(clip.loopStart, 0, n - 1);
				return step < n ? step : start + (step - start) % (n - start);
			case tk2dSpriteAnimationClip.WrapMode.PingPong:
				if (n < 2) return 0;
				int period = 2 * n - 2, p = step % period;
				return p < n ? p : period - p;
			case tk2dSpriteAnimationClip.WrapMode.Once:
				return Mathf.Min(step, n - 1);
			default:
				return step % n;
		}
	}

	void TriggerEvent(int frame)
	{
		tk2dSpriteAnimationClip clip = currentClip;
		if (clip == null || frame < 0 || frame >= clip.frames.Length) return;
		tk2dSpriteAnimationFrame f = clip.frames[frame];
		if (f != null && f.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, frame);
	}
}
