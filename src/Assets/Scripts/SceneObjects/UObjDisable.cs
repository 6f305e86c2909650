/*
 * Scene object whose Use runs the area manager's CastOut action on a one-element area array
 * holding the type's default value.
 */
using Assets.Scripts.Controllers.Game;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    public class UObjDisable : UObjectBase
    {
        public override void Init(GameObject clip)
        {
            base.Init(clip);
            
        }
        public override void Use()
        {
            AreaManager.AreaAction(AreaManager.AreaActions.CastOut, new AreaManager.Areas[1]);
        }

        void OnDestroy()
        {
            Destruct();
        }
    }

}
