/*
 * At Start, applies GamePauseScreen's title localization to this component's own GameObject.
 */
using App.View.Interface;
using UnityEngine;

namespace Assets.Scripts.View.Interface
{
    public class ControlsMenuLocalizer : MonoBehaviour
    {
        void Start()
        {
            GamePauseScreen.LocalizeTitles(gameObject);
        }
    }
}
