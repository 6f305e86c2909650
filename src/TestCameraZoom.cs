/*
 * Moves and zooms the tk2d camera on this GameObject every frame. While Space is held it eases
 * toward maxZoomFactor and the x/y of objectCameraPos; otherwise it eases back to the zoom and
 * position recorded at Start. A string state marks which direction is active, so the lerp timers
 * reset only when the direction switches.
 */
using UnityEngine;

public class TestCameraZoom : MonoBehaviour
{

    public Transform objectCameraPos;
    tk2dCamera mainGameCamera;
    Vector3 defaultCameraPos;
    Vector3 targetCameraPos;

    private float defaultZoomFactor = 1;
    private float maxZoomFactor = 2.9f;

    private float lerpTime = 1f;
    private float currentLerpTimeZoom;
    private float currentLerpTimeMove;

    public float lerpSpeedZoom = 1f;
    public float lerpSpeedMove = 1f;

    /// <summary>
    /// Starts as neither mode, so the first Update always counts as a switch and resets the timers.
    /// </summary>
    string state = "default";

    private void Start()
    {
        mainGameCamera = gameObject.GetComponent<tk2dCamera>();
        // Recorded once, so zooming out always returns to this point, even if the camera is moved
        // elsewhere later.
        defaultCameraPos = mainGameCamera.transform.position;
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            ZoomCameraIn();
        }
        else
        {
            ZoomCameraOut();
        }
    }

    void ZoomCameraOut()
    {
        if (state != "zoomOut")
        {
            UpdateCameraTargetPosition();
            currentLerpTimeZoom = 0f;
            currentLerpTimeMove = 0f;
            state = "zoomOut";
        }
        currentLerpTimeZoom += Time.deltaTime * lerpSpeedZoom;
        // Clamping holds the fraction at 1 once reached, so the camera then stays on its goal.
        currentLerpTimeZoom = Mathf.Clamp(currentLerpTimeZoom, 0f, lerpTime);

        currentLerpTimeMove += Time.deltaTime * lerpSpeedMove;
        currentLerpTimeMove = Mathf.Clamp(currentLerpTimeMove, 0f, lerpTime);

        // Each frame lerps from the camera's current value with a growing fraction, so motion
        // eases out and lands on the goal when the fraction hits 1. For example, speed 1 with 0.5
        // s frames gives 0.5, then 1.
        float perc_zoom = currentLerpTimeZoom / lerpTime;
        float perc_move = currentLerpTimeMove / lerpTime;

        mainGameCamera.ZoomFactor = Mathf.Lerp(mainGameCamera.ZoomFactor, defaultZoomFactor, perc_zoom);
        mainGameCamera.transform.position = Vector3.Lerp(mainGameCamera.transform.position, defaultCameraPos, perc_move);
    }

    void ZoomCameraIn()
    {
        Debug.Log("ZoomCameraIn");
        if (state != "zoomIn")
        {
            // The target is taken only at the switch, so the camera does not follow
            // objectCameraPos if it moves while Space stays held.
            UpdateCameraTargetPosition();
            currentLerpTimeZoom = 0f;
            currentLerpTimeMove = 0f;
            state = "zoomIn";
        }
        currentLerpTimeZoom += Time.deltaTime * lerpSpeedZoom;
        currentLerpTimeZoom = Mathf.Clamp(currentLerpTimeZoom, 0f, lerpTime);

        currentLerpTimeMove += Time.deltaTime * lerpSpeedMove;
        currentLerpTimeMove = Mathf.Clamp(currentLerpTimeMove, 0f, lerpTime);

        float perc_zoom = currentLerpTimeZoom / lerpTime;
        float perc_move = currentLerpTimeMove / lerpTime;

        mainGameCamera.transform.position = Vector3.Lerp(mainGameCamera.transform.position, targetCameraPos, perc_move);
        mainGameCamera.ZoomFactor = Mathf.Lerp(mainGameCamera.ZoomFactor, maxZoomFactor, perc_zoom);
    }

    void UpdateCameraTargetPosition()
    {
        // Keeps the default z, so only x and y change and the camera's depth stays put.
        targetCameraPos = new Vector3(objectCameraPos.position.x, objectCameraPos.position.y, defaultCameraPos.z);
    }
}
