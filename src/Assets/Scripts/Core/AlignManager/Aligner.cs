/*
 * Pins a GameObject to a corner, edge or centre of the display bounds that DisplayController
 * reports, then shifts it by a pixel offset that can be scaled to the current display size.
 * ExecuteInEditMode makes Start and OnEnable run in the editor too, but UpdatePosition returns
 * early there unless UpdateInEditor is set. Each Start or enable registers the component with
 * AlignerController, which re-applies positions to its registered list. OnDestroy unregisters it.
 */
using UnityEngine;

namespace Assets.Scripts.Core.AlignManager
{
    [ExecuteInEditMode]
    public class Aligner : MonoBehaviour
    {
        public enum HorizontalPosition
        {
            Left,
            Middle,
            Right
        }

        public enum VerticalPosition
        {
            Top,
            Center,
            Bottom
        }

        public enum RelativeToScreen
        {
            ToX,
            ToY,
            ToXY,
            False
        }

        public HorizontalPosition Horizontal;
        public VerticalPosition Vertical;
        public int OffsetX;
        public int OffsetY;
        public bool UpdateInEditor;
        public RelativeToScreen Relative = RelativeToScreen.False;
        /// <summary>
        /// Reference resolution the offsets were authored for. Scaled offsets are multiplied by the
        /// current display size divided by this.
        /// </summary>
        public Vector2 ScreenResolution = new Vector2(Screen.width, Screen.height);

        public bool UpdateAligner = true;

        void Start()
        {
            UpdatePosition(1, 1);
            AlignerController.Add(this);
        }

        void OnEnable()
        {
            UpdatePosition(1, 1);
            AlignerController.Add(this);
        }

        public void OnDestroy()
        {
            AlignerController.Remove(this);
        }

        public void UpdatePosition(double factorX, double factorY)
        {
            // In play mode the position is always applied. In the editor it is applied only when
            // UpdateInEditor is ticked.
            if (!Application.isPlaying && !UpdateInEditor)
            {
                return;
            }

            // Starts from the bottom-left corner. Left and Bottom keep these values; the other
            // choices replace them with the centre or the maximum edge.
            int minX = DisplayManager.DisplayController.MinX;
            int minY = DisplayManager.DisplayController.MinY;

            if (Horizontal == HorizontalPosition.Middle)
            {
                minX = DisplayManager.DisplayController.CenterX;
            }
            else if (Horizontal == HorizontalPosition.Right)
            {
                minX = DisplayManager.DisplayController.MaxX;
            }

            if (Vertical == VerticalPosition.Center)
            {
                minY = DisplayManager.DisplayController.CenterY;
            }
            else if (Vertical == VerticalPosition.Top)
            {
                minY = DisplayManager.DisplayController.MaxY;
            }

            int offsetX = 0;
            int offsetY = 0;

            if (Relative == RelativeToScreen.ToX || Relative == RelativeToScreen.ToXY)
            {
                // Reduces to OffsetX * Width / ScreenResolution.x, truncated to int. Example:
                // OffsetX 100, reference width 800 and display width 1600 give 100 - (100 - 200) =
                // 200.
                offsetX = (int)(OffsetX - (OffsetX - OffsetX * (DisplayManager.DisplayController.Width / ScreenResolution.x)));
            }
            if (Relative == RelativeToScreen.ToY || Relative == RelativeToScreen.ToXY)
            {
                // Assigned like the X offset, so a scaled Y offset moves up just as the unscaled
                // OffsetY in the other modes does.
                offsetY = (int)(OffsetY - (OffsetY - OffsetY * (DisplayManager.DisplayController.Height / ScreenResolution.y)));
            }

            // An axis that is not scaled uses its raw Offset value unchanged.
            if (Relative == RelativeToScreen.ToX)
            {
                minX += offsetX;
                minY += OffsetY;
            }
            else if (Relative == RelativeToScreen.ToY)
            {
                minY += offsetY;
                minX += OffsetX;
            }
            else if (Relative == RelativeToScreen.ToXY)
            {
                minY += offsetY;
                minX += offsetX;
            }
            else if (Relative == RelativeToScreen.False)
            {
                minX += OffsetX;
                minY += OffsetY;
            }
      
            // Only X and Y are written; Z keeps the object's current depth.
            gameObject.transform.position = new Vector3(minX, minY, gameObject.transform.position.z);
        }
    }
}
