// Stand-in for the UniversalMediaPlayer video asset: holds the path and plays nothing.
using System;
using UnityEngine;

public class UniversalMediaPlayer : MonoBehaviour
{
    public string Path;

    // Nothing is decoded, so it never starts playing.
    public bool IsPlaying
    {
        get { return false; }
    }

    public void Play()
    {
    }

    // Kept for the caller; never raised, as nothing plays.
    public void AddPlayingEvent(Action action)
    {
    }
}
