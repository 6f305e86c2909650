/*
 * Unity component for a GameObject whose Start and Update callbacks are empty.
 */
using UnityEngine;

public class UnityUiHelper : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
