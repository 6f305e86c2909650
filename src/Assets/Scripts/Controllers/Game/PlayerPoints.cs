using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// The points sign shown over an NPC's head ("Gui/PlayerPointsSign"); it removes itself
    /// after a second.
    /// </summary>
    public class PlayerPoints : MonoBehaviour
    {
        public enum PointsTypeE
        {
            regular,
            combo
        }

        private const float LifeTime = 1f;

        [SerializeField]
        private tk2dTextMesh _label;

        public void Show(int points, string text, PointsTypeE type)
        {
            _label.text = "+" + points + " " + text;
            _label.color = type == PointsTypeE.combo ? Color.yellow : Color.white;
            FrameCreator.AddDelayedTask(() => GOManager.Destroy(gameObject), LifeTime, "PlayerPoints " + GetInstanceID());
        }
    }
}
