/*
 * Holds a named, serialized sound event and carries it out through SoundManager.instance. Do
 * dispatches on _Type to Play, Random or Stop, and each of these walks every entry in _Sounds.
 * Play sets the channel volume and starts the first sound index. Random picks a sound from the
 * first two values. Stop halts each entry's audio channel. Each action returns without effect when
 * no SoundManager instance exists.
 */
using UnityEngine;

using System;

[Serializable]
public class EventSoundPlay
{
	public enum PlayStyle
	{
		PLAY,
		RANDOM,
		STOP
	};
	
    public string _name;
    public string _comment;

    public PlayStyle _Type;
    public SoundPlayInfo[] _Sounds;


    public string name
    {
        get{return _name;}
    }

    public string comment
    {
        get{return _comment;}
    }
	
	public void Do()
	{
		switch (_Type)
		{
			case PlayStyle.PLAY:
				Play();
				break;
				
			case PlayStyle.RANDOM:
				Random();
				break;
				
			case PlayStyle.STOP:
				Stop();
				break;
		}
	}

    public void Play()
    {
        SoundManager soundManager = SoundManager.instance;
        if (null == soundManager)
        {
            return;
        }
		
        foreach (SoundPlayInfo info in _Sounds)
        {
            // Entries with no sound index are skipped, and only index 0 is played; any further
            // indices are ignored here.
            if (info._SoundIndex.Length == 0)
            {
                continue;
            }

            int audioIndex = info._AudioIndex;
            soundManager.SetAudioVolume(audioIndex, info._Volume);
            soundManager.PlaySound(audioIndex,info._SoundIndex[0], info._Loop);
        }
    }

    public void Random()
    {
        SoundManager soundManager = SoundManager.instance;
        if (null == soundManager)
        {
            return;
        }

        foreach (SoundPlayInfo info in _Sounds) 
        {
            // The first two values are the bounds passed to RandomValue, so entries with fewer
            // than two are skipped; for example {3, 7} plays whatever index RandomValue returns
            // for 3 and 7.
            if ( 2 > info._SoundIndex.Length)
            {
                continue;
            }

            int audioIndex = info._AudioIndex;
            int randomIndex = CommonAction.RandomValue(info._SoundIndex[0], info._SoundIndex[1]);

            soundManager.SetAudioVolume(audioIndex, info._Volume);
            soundManager.PlaySound(audioIndex, randomIndex, info._Loop);
        }
    }

    public void Stop()
    {
        SoundManager soundManager = SoundManager.instance;
        if (null == soundManager)
        {
            return;
        }

        foreach (SoundPlayInfo info in _Sounds)
        {
            soundManager.StopSound(info._AudioIndex);
        }
    }
}
