using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BGMとSEの再生。クリップはシーンで設定したリストから名前で探す
/// </summary>
public class SoundManager : MonoBehaviour {

	/// <summary>
	/// There is one looping BGM source per value here, so only one BGM channel exists.
	/// </summary>
	public enum SOUND_KIND {
		BGM_00,
	}

	public AudioClip[] Clips;
	public float DefaultVolume = 1f;

	private AudioSource[] m_Bgm;
	private List<AudioSource> m_Se = new List<AudioSource>();
	// フェード中の音量の変化量(毎秒)
	private Dictionary<AudioSource, float> m_Fade = new Dictionary<AudioSource, float>();

	void Awake() {
		App.Sound = this;
		m_Bgm = new AudioSource[System.Enum.GetValues( typeof(SOUND_KIND) ).Length];
		for( int i = 0; i < m_Bgm.Length; i++ ) {
			m_Bgm[i] = gameObject.AddComponent<AudioSource>();
			m_Bgm[i].loop = true;
		}
	}

	void Update() {
		// The keys are copied because finished fades are removed inside the loop.
		foreach( AudioSource src in new List<AudioSource>( m_Fade.Keys ) ) {
			float rate = m_Fade[src];
			src.volume += rate * Time.deltaTime;
			if( rate > 0 && src.volume >= DefaultVolume ) {
				src.volume = DefaultVolume;
				m_Fade.Remove( src );
			} else if( rate < 0 && src.volume <= 0 ) {
				src.Stop();
				m_Fade.Remove( src );
			}
		}
	}

	public void PlayBGM( string name, float fadeTime, SOUND_KIND kind ) {
		AudioSource src = m_Bgm[(int)kind];
		src.clip = FindClip( name );
		src.Play();
		// The track restarts at volume 0 and rises. With fadeTime 2 and DefaultVolume 1, the rate
		// is 0.5 a second.
		Fade( src, DefaultVolume, fadeTime );
	}

	// 名前が空か、そのチャンネルで鳴っている曲ならフェードアウトして止める
	public void StopBGM( string name, float fadeTime, SOUND_KIND kind ) {
		AudioSource src = m_Bgm[(int)kind];
		// An empty name fades out whatever the channel holds.
		if( name == "" || ( src.clip != null && src.clip.name == name ) ) {
			Fade( src, 0, fadeTime );
		}
	}

	// volumeが0未満ならデフォルトの音量
	public void PlaySE( string name, float volume, float delay, bool loop ) {
		StartCoroutine( PlaySEDelay( name, volume < 0 ? DefaultVolume : volume, delay, loop ) );
	}

	public void StopSE( string name, float fadeTime ) {
		foreach( AudioSource src in m_Se ) {
			if( src.isPlaying && src.clip.name == name ) {
				Fade( src, 0, fadeTime );
			}
		}
	}

	private IEnumerator PlaySEDelay( string name, float volume, float delay, bool loop ) {
		if( delay > 0 ) {
			yield return new WaitForSeconds( delay );
		}
		// An idle source is reused. A looping SE never becomes idle, so each one keeps its own
		// source.
		AudioSource src = m_Se.Find( s => !s.isPlaying );
		if( src == null ) {
			src = gameObject.AddComponent<AudioSource>();
			m_Se.Add( src );
		}
		src.clip = FindClip( name );
		src.volume = volume;
		src.loop = loop;
		src.Play();
	}

	// 目標の音量まで fadeTime 秒で変える。0 で止める
	private void Fade( AudioSource src, float to, float fadeTime ) {
		m_Fade.Remove( src );
		// A source already silent would get a rate of 0 and never leave m_Fade, so it is stopped
		// here.
		if( fadeTime <= 0 || ( to == 0 && src.volume <= 0 ) ) {
			src.volume = to;
			if( to == 0 ) {
				src.Stop();
			}
		} else {
			if( to > 0 ) {
				src.volume = 0;
			}
			// A fade-out starts from the current volume. 0.8 over 2 seconds gives -0.4 a second.
			m_Fade[src] = ( to > 0 ? to : -src.volume ) / fadeTime;
		}
	}

	private AudioClip FindClip( string name ) {
		// This gives null when no clip has that name.
		return System.Array.Find( Clips, c => c.name == name );
	}
}
