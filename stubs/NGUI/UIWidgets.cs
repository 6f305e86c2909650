// Stand-in for NGUI: UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIAtlas (widget state kept, nothing drawn).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }
	public delegate void OnDimensionsChanged();

	/// <summary>Called whenever width or height change.</summary>
	public OnDimensionsChanged onChange;
	public Pivot pivot = Pivot.Center;
	public int depth;

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	AspectRatioSource mKeepAspect = AspectRatioSource.Free;
	float mAspectRatio = 1f;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>Setting BasedOnWidth/BasedOnHeight keeps the current width/height ratio from then on.</summary>
	public AspectRatioSource keepAspectRatio
	{
		get { return mKeepAspect; }
		set { mKeepAspect = value; if (value != AspectRatioSource.Free && mHeight > 0) mAspectRatio = (float)mWidth / mHeight; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			int h = mKeepAspect == AspectRatioSource.BasedOnWidth ? Mathf.RoundToInt(value / mAspectRatio) : mHeight;
			SetSize(value, h);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			int w = mKeepAspect == AspectRatioSource.BasedOnHeight ? Mathf.RoundToInt(value * mAspectRatio) : mWidth;
			SetSize(w, value);
		}
	}

	protected void SetSize(int w, int h)
	{
		w = Mathf.Max(w, 2);
		h = Mathf.Max(h, 2);
		if (w == mWidth && h == mHeight) return;
		mWidth = w;
		mHeight = h;
		if (onChange != null) onChange();
	}

	/// <summary>
	/// This does nothing here; in NGUI a widget's MakePixelPerfect also rounds its transform's
	/// position and resets its scale to unit size.
	/// </summary>
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public Color effectColor = Color.black;
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

	public string text { get { return mText; } set { mText = value ?? ""; Resize(); } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; Resize(); } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Resize(); } }

	/// <summary>
	/// A label that resizes itself takes a size estimated from its text (half the font size per
	/// character, one font size per line; colour markup such as [ff0000] and [-] is not counted).
	/// </summary>
	void Resize()
	{
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
		// NGUI sizes a label from its font's glyph widths and strips all of its markup; here width
		// is a character count, and only six-digit colours and [-] are removed.
		string plain = Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-)\]", "");
		float charWidth = Mathf.Max(1f, mFontSize * 0.5f);
		int lines = 0, longest = 0;
		foreach (string line in plain.Split('\n'))
		{
			longest = Mathf.Max(longest, line.Length);
			// With ResizeHeight, font size 16 and width 100, a 20-character line counts ceil(20 ×
			// 8 / 100) = 2 lines, so the height becomes 32.
			lines += mOverflow == Overflow.ResizeHeight ? Mathf.Max(1, Mathf.CeilToInt(line.Length * charWidth / mWidth)) : 1;
		}
		if (mOverflow == Overflow.ResizeFreely) SetSize(Mathf.CeilToInt(longest * charWidth), lines * mFontSize);
		else SetSize(mWidth, lines * mFontSize);
	}
}

public class UISpriteData
{
	public string name = "Sprite";
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (UISpriteData s in spriteList) list.Add(s.name);
		return list;
	}
}

/// <summary>NGUI's list type: size is the count; reading past it gives the default value.</summary>
public class BetterList<T>
{
	public T[] buffer = new T[0];
	public int size;

	/// <summary>
	/// NGUI's indexer reads the buffer directly, with no check against size.
	/// </summary>
	public T this[int i] { get { return i >= 0 && i < size ? buffer[i] : default(T); } set { buffer[i] = value; } }

	public void Add(T item)
	{
		if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
		buffer[size++] = item;
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	/// <summary>Takes the sprite's own size from the atlas when the atlas knows it.</summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sd != null && sd.width > 0 && sd.height > 0) SetSize(sd.width, sd.height);
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public Vector2 clipOffset;
	/// <summary>Clip area: x,y centre, z,w size (zero when the prefab's values are unknown).</summary>
	public Vector4 baseClipRegion;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
