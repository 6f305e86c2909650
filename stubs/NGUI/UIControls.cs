// Stand-in for NGUI: buttons, toggles, progress bars, sliders, scroll bars and input fields (state and callbacks).
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	/// <summary>Object whose widget is tinted by state; this object unless set.</summary>
	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected State mState = State.Normal;
	bool mInitDone;
	Color mDefaultColor = Color.white;

	public State state { get { return mState; } set { SetState(value, false); } }

	/// <summary>The target widget's colour as it was first seen.</summary>
	public Color defaultColor { get { Init(); return mDefaultColor; } set { Init(); mDefaultColor = value; } }

	protected virtual void Awake() { Init(); }

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mDefaultColor = w.color;
	}

	/// <summary>Keeps the state and tints the target widget with that state's colour.</summary>
	/// <summary>Re-applies the current state's colour (after its colours were changed).</summary>
	public void UpdateColor(bool instant) { SetState(mState, instant); }

	/// <summary>Message sent when the pointer enters or leaves: Hover or Normal, unless disabled.</summary>
	protected virtual void OnHover(bool isOver)
	{
		if (enabled && mState != State.Disabled) SetState(isOver ? State.Hover : State.Normal, false);
	}

	public virtual void SetState(State state, bool instant)
	{
		Init();
		mState = state;
		if (tweenTarget == null) return;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w == null) return;
		switch (state)
		{
			case State.Hover: w.color = hover; break;
			case State.Pressed: w.color = pressed; break;
			case State.Disabled: w.color = disabledColor; break;
			default: w.color = mDefaultColor; break;
		}
	}
}

public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick runs right now.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool pixelSnap;
	string mNormalSprite;

	/// <summary>Sprite shown in the Normal state; setting it changes the target's UISprite at once.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sp = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>();
			if (sp != null) sp.spriteName = value;
		}
	}

	/// <summary>Enabled, and its collider (if any) too; setting it switches the collider (else the button) and the Disabled state.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value; else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>Message sent on a click: runs the onClick list when the button is enabled.</summary>
	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] bool mValue;

	public bool value { get { return mValue; } set { Set(value); } }

	/// <summary>Changes the value; onChange runs (with current set) when it really changed and notify is on.</summary>
	public void Set(bool state, bool notify = true)
	{
		if (mValue == state) return;
		mValue = state;
		if (!notify) return;
		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}

	/// <summary>Message sent on a click: flips the value, unless the collider is off (as NGUI's isColliderEnabled).</summary>
	void OnClick()
	{
		Collider c = GetComponent<Collider>();
		if (enabled && (c == null || c.enabled)) value = !mValue;
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	/// <summary>More than 1: the value snaps to that many evenly spaced steps.</summary>
	public int numberOfSteps;
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == mValue) return;
			mValue = v;
			UIProgressBar prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

public class UIInput : MonoBehaviour
{
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public static UIInput current;
	/// <summary>The input that has the keyboard focus, if any.</summary>
	public static UIInput selection;

	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnValidate onValidate;
	[SerializeField] string mValue = "";
	string mDefaultText;

	/// <summary>The label's text as first seen, shown while the value is empty.</summary>
	public string defaultText
	{
		get { if (mDefaultText == null) mDefaultText = label != null ? label.text : ""; return mDefaultText; }
		set { mDefaultText = value; }
	}

	public bool isSelected
	{
		get { return selection == this; }
		set { if (value) selection = this; else if (selection == this) selection = null; }
	}

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (value == mValue) return;
			string shown = defaultText;
			mValue = value;
			if (label != null) label.text = mValue.Length > 0 ? mValue : shown;
			UIInput prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}
}
