/*
 * Shows the room currently chosen in the theme selection window: its preview texture, upper-cased
 * name and day-adjusted rent. SetRoom is the entry point. It stores the RoomData, makes the panel
 * visible, fills the widgets and passes the room on to the owning window through
 * ChangeCurrentRoom.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class RoomChoose
    {
        public GameObject clip;
        private ThemeSelectionWindow _refWindow;
        private GameObject _scaleContainer;
        private UILabel _title;
        private UITexture _background;
        private UILabel _rentLabel;
        private RoomData _roomData;

        /// <summary>
        /// Expects a RoomZoom child holding Scale, with Background, Title and RentBg/RentLabel
        /// under Scale.
        /// </summary>
        public RoomChoose(GameObject Clip, ThemeSelectionWindow Window)
        {
            clip = Clip;
            _refWindow = Window;
            GameObject rootScale = GOManager.GetChildByName(clip, "RoomZoom");
            _scaleContainer = GOManager.GetChildByName(rootScale, "Scale");
            _background = GOManager.GetChildByName(_scaleContainer, "Background").GetComponent<UITexture>();
            GameObject rentBg = GOManager.GetChildByName(_scaleContainer, "RentBg");
            _rentLabel = GOManager.GetChildByName(rentBg, "RentLabel").GetComponent<UILabel>();
            _title = GOManager.GetChildByName(_scaleContainer, "Title").GetComponent<UILabel>();
        }

        public RoomData GetRoomData()
        {
            // Null until SetRoom has been called.
            return _roomData;
        }

        public void SetRoom(RoomData data)
        {
            _roomData = data;
            ScalePoster(true);
            SetRoomData(data);
            _refWindow.ChangeCurrentRoom(data);
        }

        private void SetRoomData(RoomData data)
        {
            string tex = data.preview;
            // A null or empty preview falls back to the NoPic_25x25 texture in the same Resources
            // folder.
            if (string.IsNullOrEmpty(data.preview))
            {
                tex = "NoPic_25x25";
            }
            _background.mainTexture = Resources.Load("Textures/RoomBagrounds/" + tex) as Texture;
            _title.text = data.name.ToUpper();
            // Rent is the room cost after the day's CostRoom event adjustment, formatted by the
            // window and followed by a dollar sign.
            _rentLabel.text = ThemeSelectionWindow.NumericFormatOut(DayEventsController.ProcessValueByDay(
                data.cost, DayEventsController.DayEventType.CostRoom)) + "$";
        }

        private void ScalePoster(bool up)
        {
            // Hiding collapses only the x axis to zero and leaves y and z at 1.
            _scaleContainer.transform.localScale = !up ? new Vector3(0f, 1f, 1f) : new Vector3(1f, 1f, 1f);
        }

        public void Destruct()
        {

            _title = null;
            _background = null;
            _rentLabel = null;
            // Destroys the Scale container rather than clip itself.
            NGUITools.Destroy(_scaleContainer);
        }
    }

}
