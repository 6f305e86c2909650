/*
 * Tints every child sprite of a laser effect with one colour, and starts, pauses or hides its
 * Animator on request. ChangeState runs Init on first use to gather the sprites and apply Color.
 * Finished swaps in a random palette colour from LightColors and repaints.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Controllers.Objects.LaserLight;


namespace Assets.Scripts.Controllers.Objects.LaserLight
{
    public class LaserWideController: MonoBehaviour, IUObjCompatibility
    {
        Animator animController;
        tk2dSprite[] _imgs;
        bool isInit = false;

        private Color _applyedColor = Color.black;
		[Range(0, 25)]
		public float    Speed = 1f;
        public Color    Color = Color.red;

        void Init()
        {
            animController = gameObject.GetComponent<Animator>();

            // One tk2dSprite slot per child, in the order GOManager.GetAllChilds returns them.
            var tmpL = GOManager.GetAllChilds(gameObject);
            _imgs = new tk2dSprite[tmpL.Count];
            for (int i = 0; i < tmpL.Count; i++)
            {
                _imgs[i] = tmpL[i].GetComponent<tk2dSprite>();
            }

            Colorize();

            isInit = true;
        }

        /// <summary>
        /// Applies the public Color to every gathered sprite and remembers it in _applyedColor.
        /// Init must have filled _imgs first.
        /// </summary>
        private void Colorize()
        {
            for (var i = 0; i < _imgs.Length; i++)
            {
                _imgs[i].color = Color;
            }

            _applyedColor = Color;
        }

        #region IUObjCompatibility implementation

        public void Finished ()
        {
			Color = LightColors.GetRandomColor();
            Colorize();
        }

        public void ChangeState(LaserLightStates state)
        {
            if(!isInit)
                Init();

            switch (state)
            {
                case LaserLightStates.Enable:
                    {
                        animController.speed = Speed;
                        gameObject.SetActive(true);
                        break;
                    }
                case LaserLightStates.Edit:
                    {
                        animController.speed = Speed;
                        gameObject.SetActive(true);
                        break;
                    }
                case LaserLightStates.Disable:
                    {
                        // Setting speed to 0 before hiding stops the animation from advancing, and
                        // Enable or Edit restore Speed.
                        animController.speed = 0;
                        gameObject.SetActive(false);
                        break;
                    }
            }
        }  

        #endregion

    }
}
