/*
 * Drives a laser effect made of three child shapes, each tinted with one colour and animated by
 * the Animator on the same object. The first call to ChangeState runs Init, which looks up the
 * children named Shape1, Shape2 and Shape3, collects the tk2dSprite of each of their children and
 * paints them. Later calls only switch the animation speed and whether the object is active.
 * Finished picks three new random colours from LightColors and repaints, so it depends on Init
 * having already filled the sprite arrays.
 */
using System;
using Controllers.Objects.LaserLight;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;



namespace Assets.Scripts.Controllers.Objects.LaserLight
{
    public class LaserShapeController: MonoBehaviour, IUObjCompatibility
    {
        GameObject shape1, shape2, shape3;
        tk2dSprite[] _imgsShape1, _imgsShape2, _imgsShape3;
        Animator animController;
        bool isInit = false;

        private Color _applyedColor1 = Color.black,
                      _applyedColor2 = Color.black,
                      _applyedColor3 = Color.black;
		
		/// <summary>
		/// Playback speed handed to the Animator for Enable and Edit; the inspector slider limits
		/// it to 0..25.
		/// </summary>
		[Range(0, 25)]
		public float    Speed = 1f;
        public Color    ColorLeft = Color.blue,
                        ColorMiddle = Color.red,
                        ColorRight = Color.green;

        void Init()
        {
            animController = gameObject.GetComponent<Animator>();
            shape1 = GOManager.GetChildByName(gameObject, "Shape1");
            shape2 = GOManager.GetChildByName(gameObject, "Shape2");
            shape3 = GOManager.GetChildByName(gameObject, "Shape3");

            GetAllSprites(shape1, out _imgsShape1);
            GetAllSprites(shape2, out _imgsShape2);
            GetAllSprites(shape3, out _imgsShape3);

            Colorize();

            isInit = true;
        }

        /// <summary>
        /// The array gets one slot per child returned by GOManager.GetAllChilds, and each slot
        /// holds that child's tk2dSprite at the same index.
        /// </summary>
        private void GetAllSprites(GameObject go, out tk2dSprite[] imgs)
        {
            var tmpL = GOManager.GetAllChilds(go);
            imgs = new tk2dSprite[tmpL.Count];

            for (int i = 0; i < tmpL.Count; i++)
            {
                imgs[i] = tmpL[i].GetComponent<tk2dSprite>();
            }
        }

        /// <summary>
        /// The mapping is crossed: Shape1 takes ColorMiddle, Shape2 takes ColorRight and Shape3
        /// takes ColorLeft, and the _applyedColor fields record the same pairing.
        /// </summary>
        private void Colorize()
        {
            _applyedColor1 = ColorMiddle;
            _applyedColor2 = ColorRight;
            _applyedColor3 = ColorLeft;

            for (var i = 0; i < _imgsShape1.Length; i++)
            {
                _imgsShape1[i].color = ColorMiddle;
            }
            for (var i = 0; i < _imgsShape2.Length; i++)
            {
                _imgsShape2[i].color = ColorRight;
            }
            for (var i = 0; i < _imgsShape3.Length; i++)
            {
                _imgsShape3[i].color = ColorLeft;
            }
        }

        #region IUObjCompatibility implementation
        public void Finished()
        {
            Debug.Log("LaserShapeController: Finished");
            
            ColorLeft = LightColors.GetRandomColor();
            ColorRight = LightColors.GetRandomColor();
            ColorMiddle = LightColors.GetRandomColor();
            Colorize();
        }
        public void ChangeState(LaserLightStates state)
        {
            // Init runs once, on the first state change, so the Shape children must exist by then.
            if(!isInit)
                Init();
            
			Debug.Log("ChangeState: " + state);
			switch (state)
			{
			// Enable and Edit are handled the same way: restore the configured Speed and show the
			// object.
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
                    // Speed 0 pauses the Animator on its current frame before the object is
                    // hidden.
                    animController.speed = 0;
                    gameObject.SetActive(false);
                    break;
                }
			}
        }
        #endregion
    }
}
