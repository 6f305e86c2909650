// Stand-in for Camera Filter Pack's rain effect (CameraFilterPack_Atmosphere_Rain): renders nothing, holds the fade the game sets.
using UnityEngine;

public class CameraFilterPack_Atmosphere_Rain : MonoBehaviour
{
    /// <summary>Strength of the rain, 0 (none) to 1; a field, as HOTween tweens it by name.</summary>
    public float Fade = 1f;
}
