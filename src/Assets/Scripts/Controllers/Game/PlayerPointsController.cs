using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Stacks an NPC's points signs in a line above its face, each new one above the ones still
    /// shown.
    /// </summary>
    public class PlayerPointsController
    {
        private const float LineStep = 12f;

        private GameObject _parent;
        private readonly List<PlayerPoints> _line = new List<PlayerPoints>();

        public void Init(GameObject parent)
        {
            _parent = parent;
            _line.Clear();
        }

        public void AddPointsToLine(int points, string text, PlayerPoints.PointsTypeE type)
        {
            _line.RemoveAll(e => e == null);
            var sign = GOManager.Instantiate(NpcCompsFarm.Instance.PlayerPoints.gameObject).GetComponent<PlayerPoints>();
            GOManager.SetParent(_parent, sign.gameObject);
            GOManager.SetY(sign.gameObject, LineStep * _line.Count);
            _line.Add(sign);
            sign.Show(points, text, type);
        }
    }
}
