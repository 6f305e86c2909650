/*
 * A static pair of actions. CashScattered swaps the two cash objects in the level's Repository to
 * scattered sprites and starts their particle emitters. ThiefGoOut stops those emitters. Each
 * method clears the other's flag, so each runs at most once until the other has run, which lets
 * the two alternate. Both share the objects and emitters cached by CashScattered.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Core.SpriteManager;
using UnityEngine;

namespace Assets.Scripts.Controllers.Objects
{
    public static class ThiefFunc
    {
        private static bool _isActed;
        private static bool _isActed2;

        /// <summary>
        /// The container path and child names are fixed. An emitter is looked up under each cash
        /// object, and when no "CashEm" child exists, the previously cached emitter is kept and
        /// played.
        /// </summary>
        public static void CashScattered()
        {
            if (_isActed)
            {
                return;
            }
            _isActed = true;
            _isActed2 = false;

            GameObject container = GameObject.Find("Level/Objects/DynamicZ/Repository"); 

            _cashA = container.GetChildByName("Cash_a");
            _cashB = container.GetChildByName("Cash_b");

            tk2dSprite cashA = new tk2dSprite();
            tk2dSprite cashB = new tk2dSprite();

            cashA = _cashA.GetComponent<tk2dSprite>();
            GameObject emmAGo = _cashA.GetChildByName("CashEm");
            if (emmAGo!=null)
            {
                _emmA = emmAGo.GetComponent<ZennerelEmitter>();
            }
            cashB = _cashB.GetComponent<tk2dSprite>();
            GameObject emmBGo = _cashB.GetChildByName("CashEm");
            if (emmBGo != null)
            {
                _emmB = emmBGo.GetComponent<ZennerelEmitter>();
            }
           
            // Both sprites come from the "scGameItems" collection. If either cash object is
            // missing, the call fails before this point.
            SpriteManager.SetSprite(cashA, "scGameItems", "cash_1a");
            SpriteManager.SetSprite(cashB, "scGameItems", "cash_1b");

            if (_emmA!=null)
            {
                _emmA.PlayEmitter();
            }
            if (_emmB != null)
            {
                _emmB.PlayEmitter();
            }
        }
         
        private static GameObject _cashA;

        private static GameObject _cashB;

        private static ZennerelEmitter _emmA;

        private static ZennerelEmitter _emmB;

        /// <summary>
        /// Stops only the emitters cached by an earlier CashScattered. It does not put back the
        /// cash sprites.
        /// </summary>
        public static void ThiefGoOut()
        {
            if (_isActed2)
            {
                return;
            }
            _isActed2 = true;
            _isActed = false;

            if (_emmA != null)
            {
                _emmA.StopEmitter();
            }
            if (_emmB != null)
            {
                _emmB.StopEmitter();
            }
        }
    }
}
