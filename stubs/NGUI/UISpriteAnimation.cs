// Stand-in for NGUI: UISpriteAnimation, cycles a UISprite through the atlas sprites whose names start with a prefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] int mFPS = 30;
	[SerializeField] string mPrefix = "";
	[SerializeField] bool mLoop = true;

	UISprite mSprite;
	float mDelta;
	int mIndex;
	bool mActive = true;
	List<string> mSpriteNames = new List<string>();

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

	public string namePrefix
	{
		get { return mPrefix; }
		set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } }
	}

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				mActive = mLoop;
			}
			// NGUI also calls MakePixelPerfect after each frame when snapping is on; here only the
			// name changes.
			if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	/// <summary>Frames: the sprite's atlas entries starting with the prefix, sorted by name.</summary>
	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix)) mSpriteNames.Add(sd.name);
		mSpriteNames.Sort();
	}

	public void Play()
	{
		if (mSpriteNames.Count == 0) RebuildSpriteList();
		mActive = true;
	}

	public void StopAndReset()
	{
		mActive = false;
		mIndex = 0;
		mDelta = 0f;
		if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
	}
}
