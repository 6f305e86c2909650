/*
 * On scene start, initialises the disco ball controller, then the resolution controller, and only
 * after that calls its NGUI scale change with true.
 */
using Assets.Scripts.View.Interface.DiscoBall;
using UnityEngine;

public class EnterPoinDiscoBall : MonoBehaviour
{
    private void Start()
    {
        DiscoBallController.Init();
        Assets.Scripts.Controllers.Game.ResolutionController.Init();

        Assets.Scripts.Controllers.Game.ResolutionController.ChangeScaleNgui(true);
    }
}
