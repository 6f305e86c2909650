using UnityEngine;

namespace Assets.Scripts.Controllers.Objects.YachtSinking
{
    /// <summary>
    /// The yacht level's sinking: each stage, once shown, stays shown; the scene object
    /// "YachtSinking" holds one child per stage ("First", "Second"), activated with it.
    /// </summary>
    public class SinkingController
    {
        public enum YachtStage
        {
            First,
            Second,
            Both
        }

        private static readonly SinkingController _instance = new SinkingController();

        public static SinkingController Instance
        {
            get { return _instance; }
        }

        public void ShowStage(YachtStage stage)
        {
            if (stage != YachtStage.Second)
                Activate(YachtStage.First);
            if (stage != YachtStage.First)
                Activate(YachtStage.Second);
        }

        private static void Activate(YachtStage stage)
        {
            var root = GameObject.Find("YachtSinking");
            if (root == null)
                return;
            var child = root.transform.Find(stage.ToString());
            if (child != null)
                child.gameObject.SetActive(true);
        }
    }
}
