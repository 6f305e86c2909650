/*
 * Scene component naming a location icon's room type, arrival point and zone.
 */
using Assets.Scripts.Windows.ThemeSelectionWindow;
using UnityEngine;

namespace Assets.Scripts.WorldMap {
  public class PartyIconType : MonoBehaviour {
    public ThemeSelectionWindow.RoomTypeE Room;
    public GameObject ArrivedPoint;
    public GameObject Zone;
  }
}
