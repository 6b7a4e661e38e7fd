/*
 * Keeps one AudioSource per AudioType, created on first use on this object. Menu_BG is treated as
 * music and gated by GlobalInf.ismusic; every other type is a sound effect gated by issfx.
 * pauseSounds records which sources were playing, so resumeSounds restarts only those.
 */
using UnityEngine;
using System.Collections.Generic;

//声音管理：每种AudioType一个AudioSource，Menu_BG为音乐，其余为音效
public class AudioController : MonoInstance<AudioController> {

	Dictionary<AudioType, AudioSource> sources = new Dictionary<AudioType, AudioSource>();
	List<AudioSource> paused = new List<AudioSource>();
	//引擎音调
	public float pitch = 1f;

	AudioSource getsource(AudioType type){
		AudioSource s;
		if(!sources.TryGetValue(type, out s)){
			s = gameObject.AddComponent<AudioSource>();
			// Each new source gets a fresh AudioClip named after its type.
			s.clip = new AudioClip();
			s.clip.name = type.ToString();
			s.loop = type == AudioType.Menu_BG || type == AudioType.warning;
			sources[type] = s;
		}
		return s;
	}

	//distance 与玩家的距离，越远越轻；界面音效为0
	public void play(AudioType type, float distance = 0){
		if(type == AudioType.Menu_BG ? !GlobalInf.ismusic : !GlobalInf.issfx)
			return;
		AudioSource s = getsource(type);
		// Volume falls linearly with distance, e.g. 1 at 0, 0.5 at 2500, 0 from 5000 on.
		s.volume = Mathf.Clamp01(1f - distance / 5000f);
		// A looping source that is already playing is left alone; other sources restart from the
		// beginning.
		if(!s.loop || !s.isPlaying)
			s.Play();
	}

	public void stop(AudioType type){
		getsource(type).Stop();
	}

	public void stopAll(){
		foreach(AudioSource s in sources.Values)
			s.Stop();
		// Clearing the list means a resumeSounds after stopAll plays nothing.
		paused.Clear();
	}

	public void stopgamemusic(){
		stop(AudioType.Menu_BG);
	}

	public void turnOffMusic(){
		stop(AudioType.Menu_BG);
	}

	public void turnOnMusic(){
		play(AudioType.Menu_BG);
	}

	public void pauseSounds(){
		foreach(AudioSource s in sources.Values){
			if(s.isPlaying){
				s.Pause();
				paused.Add(s);
			}
		}
	}

	public void resumeSounds(){
		foreach(AudioSource s in paused)
			s.Play();
		paused.Clear();
	}

	public void setpitch_acc(){
		// Each call raises the engine pitch by one frame's deltaTime, up to 1.5; setpitch_dec
		// lowers it back to 1.
		pitch = Mathf.Min(pitch + Time.deltaTime, 1.5f);
	}

	public void setpitch_dec(){
		pitch = Mathf.Max(pitch - Time.deltaTime, 1f);
	}
}
