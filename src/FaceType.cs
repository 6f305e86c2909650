/*
 * Component that tags a game object with a feed avatar type, assignable in the inspector.
 */
using UnityEngine;

public class FaceType : MonoBehaviour
{
    public FeedUIWindow.AvatarTypeE faceType;
}
