/*
 * Fits a sliced-sprite frame gizmo around the active renderers of a workshop item. UpdateSize
 * takes the lowest x and y of those renderers' bounds as the frame's corner and the largest
 * transform z as its depth. The frame then stretches from that corner to the top-right of the
 * combined bounds, and the wall gizmo sits 0.001 beyond that depth. With renderers spanning x from
 * 1 to 4 and y from 2 to 5, the clip moves to (1, 2) and gets size (3, 3).
 */
using System.Linq;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	public class WorkshopObjFrameGizmo : WorkshopTileGizmoBase
	{
		public override void Init(tk2dSlicedSprite clip)
		{
			base.Init(clip);
			SelectedColor = new Color(190, 175, 255);
		}

		public void UpdateSize(WorkshopEditItem item)
		{
			// Bounds is taken from the first active renderer, so the origin is not included
			// unless a renderer covers it.
			Bounds bounds = new Bounds();
			bool boundsSet = false;
			// z starts at negative infinity because it tracks the largest z, unlike x and y, which
			// track the smallest.
			Vector3 minPos = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.NegativeInfinity);
			var wsItemRenderers = item.Clip.GetComponentsInChildren<Renderer>().ToList();
			if (wsItemRenderers.Count <= 0)
			{
				// An item without renderers leaves the frame where it was.
				return;
			}

			foreach (Renderer wsItemRenderer in wsItemRenderers)
			{
				// Hidden renderers are skipped so the frame fits only what is visible.
				if (!wsItemRenderer.gameObject.activeInHierarchy)
				{
				    continue;	
				}
				
				if (wsItemRenderer.bounds.min.x < minPos.x)
				{
					minPos.x = wsItemRenderer.bounds.min.x;
				}
				if (wsItemRenderer.bounds.min.y < minPos.y)
				{
					minPos.y = wsItemRenderer.bounds.min.y;
				}
				if (wsItemRenderer.gameObject.transform.position.z > minPos.z)
				{
					minPos.z = wsItemRenderer.gameObject.transform.position.z;
				}
				if (!boundsSet)
				{
					bounds = wsItemRenderer.bounds;
					boundsSet = true;
				}
				bounds.Encapsulate(wsItemRenderer.bounds);
			}

			Clip.transform.position = new Vector3(minPos.x, minPos.y, Clip.transform.position.z);
			SetDimensions(new Vector2(bounds.max.x - minPos.x, bounds.max.y - minPos.y));
			GOManager.SetZ(WsTileWallGizmo.gameObject, minPos.z + 0.001f);
		}
	}
}
