/*
 * Every frame writes sin(fixedTime × WaveSpeed) into the material's _WaterTiming value, a wave
 * between -1 and 1.
 */
using UnityEngine;

public class WaterRipple : MonoBehaviour
{
    public float WaveSpeed;

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        this.GetComponent<Renderer>().material.SetFloat("_WaterTiming", Mathf.Sin(Time.fixedTime * WaveSpeed));
    }
}
