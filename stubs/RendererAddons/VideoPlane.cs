// Stand-in for the video player component (VideoPlane): shows no video, holds whether it is playing.
using UnityEngine;

public class VideoPlane : MonoBehaviour
{
    public bool IsPlaying { get; private set; }

    public void Play()
    {
        IsPlaying = true;
    }

    public void Stop()
    {
        IsPlaying = false;
    }
}
