/*
 * Declares an empty serializable MonoBehaviour with no members of its own.
 */
using System;

namespace Assets.Scripts.Config
{
    [Serializable]
    public class ConfigManipulator : UnityEngine.MonoBehaviour
    {
    }
}
