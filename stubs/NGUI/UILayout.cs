// Stand-in for NGUI: UIGrid, UIScrollView, UIRoot, UICamera, UIAnchor (layout and scale maths, no input of their own).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells per row (Horizontal) or column (Vertical); 0 keeps all in one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Set to lay the grid out again on its next Update.</summary>
	public bool repositionNow;
	public OnReposition onReposition;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	/// <summary>The active children, in hierarchy order.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (c.gameObject.activeSelf) list.Add(c);
		}
		return list;
	}

	public void AddChild(Transform trans, bool sort)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	/// <summary>Puts active child i at column i % maxPerLine, row i / maxPerLine (swapped for Vertical), keeping z.</summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; i++)
		{
			int a = maxPerLine > 0 ? i % maxPerLine : i;
			int b = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * a, -cellHeight * b, z)
				: new Vector3(cellWidth * b, -cellHeight * a, z);
		}
		if (onReposition != null) onReposition();
	}
}

public class UIScrollView : MonoBehaviour
{
	UIPanel mPanel;
	Vector3 mStartPos;
	Vector2 mStartClip;
	bool mStarted;
	Bounds mBounds;
	bool mCalcBounds;

	void Awake() { Remember(); }

	void Remember()
	{
		if (mStarted) return;
		mStarted = true;
		mPanel = GetComponent<UIPanel>();
		mStartPos = transform.localPosition;
		if (mPanel != null) mStartClip = mPanel.clipOffset;
	}

	/// <summary>Area covered by the active widgets below the scroll view, in its local space.</summary>
	public Bounds bounds
	{
		get
		{
			if (mCalcBounds) return mBounds;
			mCalcBounds = true;
			bool any = false;
			mBounds = new Bounds(Vector3.zero, Vector3.zero);
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				Vector3 p = transform.InverseTransformPoint(w.transform.position);
				Bounds b = new Bounds(p, new Vector3(w.width, w.height, 0f));
				if (any) mBounds.Encapsulate(b); else mBounds = b;
				any = true;
			}
			return mBounds;
		}
	}

	/// <summary>True when the content is taller than the panel's clip area.</summary>
	public bool shouldMoveVertically
	{
		get { Remember(); return bounds.size.y > (mPanel != null ? mPanel.baseClipRegion.w : 0f); }
	}

	public void InvalidateBounds() { mCalcBounds = false; }

	public void UpdatePosition() { InvalidateBounds(); }

	public void UpdateScrollbars(bool recalculateBounds = true) { if (recalculateBounds) InvalidateBounds(); }

	/// <summary>Moves the panel back to where it started (its first position and clip offset).</summary>
	public void ResetPosition()
	{
		Remember();
		InvalidateBounds();
		transform.localPosition = mStartPos;
		if (mPanel != null) mPanel.clipOffset = mStartClip;
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public bool fitWidth;
	public bool fitHeight = true;

	/// <summary>Virtual screen height: the fitted side's size, or the real screen height when neither side is fitted.</summary>
	public int activeHeight
	{
		get
		{
			float aspect = (float)Screen.width / Mathf.Max(1, Screen.height);
			float byWidth = manualWidth / aspect;
			if (fitWidth && fitHeight) return Mathf.RoundToInt(Mathf.Max(byWidth, manualHeight));
			if (fitWidth) return Mathf.RoundToInt(byWidth);
			if (fitHeight) return manualHeight;
			return Screen.height;
		}
	}

	void Update() { UpdateScale(true); }

	/// <summary>Scales the root so that activeHeight units fill the 2-unit-high view.</summary>
	public void UpdateScale(bool updateAnchors = true)
	{
		float s = 2f / Mathf.Max(1, activeHeight);
		transform.localScale = new Vector3(s, s, s);
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>Object under the pointer; whoever drives the pointer sets it.</summary>
	public static GameObject hoveredObject;
}

public class UIAnchor : MonoBehaviour { }
