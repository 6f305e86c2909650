// Stand-in for 2D Toolkit (tk2d): sprites, text mesh, camera and UI item (state kept, nothing drawn).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	// No sprite collections exist: each sprite name gets an id the first time it is asked for.
	static readonly Dictionary<string, int> spriteIds = new Dictionary<string, int>();

	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] int _spriteId;
	[SerializeField] int _sortingOrder;

	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
	public int SortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; } }

	/// <summary>Flipped when the scale's x is negative.</summary>
	public bool FlipX
	{
		get { return _scale.x < 0f; }
		set { _scale.x = value ? -Mathf.Abs(_scale.x) : Mathf.Abs(_scale.x); }
	}

	public bool FlipY
	{
		get { return _scale.y < 0f; }
		set { _scale.y = value ? -Mathf.Abs(_scale.y) : Mathf.Abs(_scale.y); }
	}

	public void SetSprite(int newSpriteId) { _spriteId = newSpriteId; }

	public bool SetSprite(string spriteName)
	{
		int id = GetSpriteIdByName(spriteName);
		if (id < 0) return false;
		_spriteId = id;
		return true;
	}

	/// <summary>-1 for an empty name.</summary>
	public int GetSpriteIdByName(string name)
	{
		if (string.IsNullOrEmpty(name)) return -1;
		int id;
		if (!spriteIds.TryGetValue(name, out id)) { id = spriteIds.Count; spriteIds[name] = id; }
		return id;
	}

	/// <summary>Local bounds of the drawn mesh: there is no mesh, so a point at the origin.</summary>
	public Bounds GetBounds() { return new Bounds(Vector3.zero, Vector3.zero); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	[SerializeField] Rect _clipRect = new Rect(0f, 0f, 1f, 1f);

	public Rect ClipRect { get { return _clipRect; } set { _clipRect = value; } }
}

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] int _maxChars = 16;
	[SerializeField] bool _inlineStyling;

	public string text { get { return _text; } set { _text = value ?? ""; } }
	public Color color { get { return _color; } set { _color = value; } }
	public int maxChars { get { return _maxChars; } set { _maxChars = value; } }
	public bool inlineStyling { get { return _inlineStyling; } set { _inlineStyling = value; } }

	/// <summary>Would rebuild the mesh; nothing is drawn here.</summary>
	public void Commit() { }
}

[Serializable]
public class tk2dCameraSettings
{
	public float orthographicPixelsPerMeter = 100f;
	public float fieldOfView = 60f;
	public Rect rect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dCamera : MonoBehaviour
{
	[SerializeField] tk2dCameraSettings cameraSettings = new tk2dCameraSettings();
	[SerializeField] float zoomFactor = 1f;

	public tk2dCameraSettings CameraSettings { get { return cameraSettings; } }
	public float ZoomFactor { get { return zoomFactor; } set { zoomFactor = Mathf.Max(0.01f, value); } }

	/// <summary>As tk2d's RequireComponent: the object has an orthographic Unity camera.</summary>
	void Awake()
	{
		Camera cam = GetComponent<Camera>();
		if (cam == null) cam = gameObject.AddComponent<Camera>();
		cam.orthographic = true;
	}

	/// <summary>Applies the settings to the Unity camera: pixel-per-meter size over the zoom, field of view.</summary>
	void LateUpdate()
	{
		Camera cam = GetComponent<Camera>();
		if (cam == null) return;
		cam.orthographicSize = Screen.height / (2f * cameraSettings.orthographicPixelsPerMeter) / zoomFactor;
		cam.fieldOfView = cameraSettings.fieldOfView;
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnHoverOver;
	public event Action OnHoverOut;
}
