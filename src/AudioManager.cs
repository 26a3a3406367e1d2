/*
 * Creates one AudioControl host object per sound, keeps a single music track and a list of live
 * effects, and mutes or stops them on request. Sounds leave the list only through Terminate, which
 * AudioControl also calls itself when a one-shot clip ends.
 */
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.GameModules.GameSettingModule;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
	
	static string _effectPrefix = "Audio/Effect/";
	static string _musicPrefix = "Audio/Music/";
	
	public GameObject audioHostPrefab;
	
	AudioControl _music = null;
	List<AudioControl> _effectList = new List<AudioControl>();

	// Use this for initialization
	void Awake () {
        Instance = this;
	}
	
	/// <summary>
	/// The volume belongs to the listener, so it scales music and effects together.
	/// </summary>
	public float Volume { get { return AudioListener.volume; } set { AudioListener.volume = value; } }
	
	/// <summary>
	/// Mute changes reach only sounds already playing; new sounds take their mute from the settings
	/// module instead.
	/// </summary>
	public void MuteEffect(bool mute) {
		foreach(AudioControl sound in _effectList) {
			MuteSound(sound, mute);
		}
	}
	
	public void MuteMusic(bool mute) {
		MuteSound(_music, mute);
	}
	
	public void Vibrate() {
		Handheld.Vibrate();
	}
	
	public AudioControl PlayEffect(string effect, bool loop = false, float volume = 1f, float pitch = 1f) {
		AudioClip clip = ResourceMgr.Load (_effectPrefix + effect) as AudioClip;
		if(clip != null) {
			return PlayEffect (clip,0f, loop, volume, pitch);
		}
		return null;
	}
	
	public AudioControl PlayEffect(AudioClip effect, float delay = 0, bool loop = false, float volume = 1f, float pitch = 1f) {
		AudioControl ret = PlaySound(effect);
		if(ret != null) {
			_effectList.Add (ret);
			ret.repeatable = loop;
			ret.Source.volume = volume;
			ret.Source.pitch = pitch;
			// Unity treats 0 as the highest priority, so effects at 255 rank well below music at 0
			// when voices run short.
			ret.Source.priority = 255;
            if (Module<GameSettingModule>.Instance != null)
            {
                ret.Source.mute = !Module<GameSettingModule>.Instance.Effect;
            }
			ret.Play(delay);
		}
		return ret;
	}
	
	public void PlayMusic(string music, float delay = 0f, float volume = 1f, float pitch = 1f) {
		// Any current music is stopped first, so the single music field never leaves an older
		// track running.
		Terminate (_music);
		
		AudioClip clip = ResourceMgr.Load (_musicPrefix + music) as AudioClip;
		if(clip != null) {
			_music = PlaySound (clip);
			if(_music != null) {
				_music.repeatable = true;
				_music.fadeEffect = true;
				_music.Source.volume = volume;
				_music.Source.pitch = pitch;
				_music.Source.priority = 0;
                if (Module<GameSettingModule>.Instance != null)
                {
                    _music.Source.mute = !Module<GameSettingModule>.Instance.Music;
                }
				_music.Play (delay);
			}
		}
	}
	
	public void TerminateMusic() {
		Terminate (_music);
	}
	
	public void TerminateEffects() {
		// Each Terminate call removes the head of the list, so the loop empties it.
		while(_effectList.Count > 0) {
			Terminate (_effectList[0]);
		}
	}
	
	/// <summary>
	/// Sounds the manager does not hold are ignored, so calling this twice for one sound stops it
	/// once.
	/// </summary>
	public void Terminate(AudioControl sound) {
		if(sound != null) {
			if(_music == sound) {
				_music = null;
				sound.Stop();
			} else if(_effectList.Remove (sound)) {
				sound.Stop();
			}
		}
	}
	
	AudioControl PlaySound(AudioClip sound) {
		AudioControl ret = null;
		if(sound != null) {
			// The host prefab is loaded on first use if none was assigned in the inspector.
			if(!audioHostPrefab) {
				audioHostPrefab = ResourceMgr.Load ("Prefabs/AudioHost") as GameObject;
			}
			GameObject Temp = Instantiate (audioHostPrefab) as GameObject;
			if(Temp != null) {
                Temp.name = sound.name;
				Temp.transform.parent = transform;
				ret = Temp.GetComponent<AudioControl>();
				if(ret != null) {
					ret.Source.clip = sound;
				}
			}
		}
		return ret;
	}
	
	void MuteSound(AudioControl sound, bool mute) {
		if(sound != null) {
			sound.Source.mute = mute;
		}
	}
}
