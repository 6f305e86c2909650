/*
 * Shows a custom cursor texture while this component exists and restores the default cursor on
 * destroy.
 */
using UnityEngine;

public class WorkshopCursor : MonoBehaviour
{
	public Texture2D texture;
	public Vector2 offset;

	private void Awake()
	{
		Cursor.SetCursor(texture, offset, CursorMode.Auto);
	}

	private void OnDestroy()
	{
		Cursor.SetCursor(null, offset, CursorMode.Auto);
	}
}
