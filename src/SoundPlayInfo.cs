/*
 * Serializable sound playback settings: audio index, sound indices, loop flag and volume.
 */
using UnityEngine;

[System.Serializable]
public class SoundPlayInfo
{
    public int _AudioIndex = 0;
    public int[] _SoundIndex = null;
    public bool _Loop = false;
    public float _Volume = 1.0f;
}
