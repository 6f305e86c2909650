/*
 * Tilts and shifts the world map's camera anchor toward the mouse each frame. Init caches the map
 * and anchor, registers Update with FrameManager, stores half screen sizes and derives per-pixel
 * factors. LockedMap pauses the motion, and Destruct unregisters Update and drops the cached
 * transforms. UpdateResolution reuses the half sizes stored by Init, not the current screen size.
 */
using Assets.Scripts.Core;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;
using FrameManager = Assets.Scripts.Core.FrameManager;

public class MapViewController
{
    //cache
    private Transform _map;
    private Transform _cameraAnchor;

    private const float START_ANGLE = -10;
    private const float ANGLE_X = 5;
    private const float ANGLE_Z = 2;
    private const float SHIFT_X = 7;
    private const float SHIFT_Y = 5;
    private const float SPEED_SHIFT = 2;
    private const float SPEED_ROTATE = 2;

    private Vector3 _endRot;
    private Vector3 _endPos;
    private float _halfScreenWidth;
    private float _halfScreenHeight;

    private bool _locked;

    private float _angle_X;
    private float _angle_Z;
    private float _shift_X;
    private float _shift_Y;

    static readonly MapViewController _instance = new MapViewController();

    public static MapViewController Instance
    {
        get
        {
            return _instance;
        }
    }

    public void Init()
    {
        GameObject worldMapGO = GameObject.FindGameObjectWithTag("WorldMap");
        GameObject mapGO = GameObjectManager.GOManager.GetChildByName(worldMapGO, "Map");
        _map = mapGO.GetComponent<Transform>();
        _cameraAnchor = GameObjectManager.GOManager.GetChildByName(_map.gameObject, "CameraAnchor").GetComponent<Transform>();

        _halfScreenWidth = Screen.width * 0.5f;
        _halfScreenHeight = Screen.height * 0.5f;

        FrameManager.FrameCreator.AddNormal(Update);

        _locked = false;

        UpdateResolution();
    }

    public static void UpdateResolution()
    {
        // Turns pixels into degrees or units. On a 1920x1080 screen, _shift_X is 7/960, so mouse x
        // of 0 gives -7, 960 gives 0 and 1920 gives +7.
        _instance._angle_X = (ANGLE_X / Screen.height);
        _instance._angle_Z = (ANGLE_Z / _instance._halfScreenWidth);
        _instance._shift_X = (SHIFT_X / _instance._halfScreenWidth);
        _instance._shift_Y = (SHIFT_Y / _instance._halfScreenHeight);
    }

    public static void LockedMap(bool state)
    {
        _instance._locked = state;
    }

    void Update()
    {
        if (_locked)
        {
            return;
        }

        Vector3 mousePos = Input.mousePosition;
        mousePos = new Vector3(Mathf.Abs(mousePos.x), mousePos.y, mousePos.z);

        // angleX runs from -10 at the bottom edge to -5 at the top. angleZ runs from +2 at the
        // left edge to -2 at the right, and it is written into the y rotation.
        float angleX = (_angle_X) * mousePos.y + START_ANGLE;
        float angleZ = -((_angle_Z) * mousePos.x - ANGLE_Z);
        float shiftX = (_shift_X) * mousePos.x - SHIFT_X;
        float shiftZ = (_shift_Y) * mousePos.y - SHIFT_Y;

        _endRot.x = angleX;
        _endRot.y = angleZ;
        _endRot.z = 359.0f;

        _endPos.x = shiftX;
        _endPos.y = shiftZ;
        _endPos.z = _cameraAnchor.localPosition.z;

        Quaternion quaternion = Quaternion.Euler(_endRot);

        // Lerping by deltaTime times 2 covers that fraction of the remaining gap each frame, so
        // motion eases out rather than moving at a fixed speed.
        _cameraAnchor.localPosition = Vector3.Lerp(_cameraAnchor.localPosition, _endPos, Time.deltaTime * SPEED_SHIFT);
        _cameraAnchor.localRotation = Quaternion.Lerp(_cameraAnchor.localRotation, quaternion, Time.deltaTime * SPEED_ROTATE);
    }

    public void Destruct()
    {
        FrameManager.FrameCreator.RemoveNormal(Update);

        _map = null;
        _cameraAnchor = null;
    }
}
