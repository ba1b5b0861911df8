// Stand-in for the Unity engine (not Unity itself): AudioSource and AudioListener; nothing is heard, but a source plays for its clip's length.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Linear = 1,
		Custom = 2
	}

	public class AudioListener : Behaviour
	{
	}

	/// Playing lasts from Play() for the clip's length (in game time, divided by pitch) unless
	/// it loops; Pause keeps the place, Play after Pause goes on from it. It stops when its
	/// object is switched off or it is disabled.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

		internal bool m_playing;
		internal bool m_paused;
		internal double m_startedAt;
		internal float m_pausedAt;
		internal AudioClip m_playingClip;

		static double Now
		{
			get { return Time.time; }
		}

		float Rate
		{
			get { return Math.Abs(pitch) < 1e-6f ? 1e-6f : Math.Abs(pitch); }
		}

		bool Live
		{
			get { return Alive(this) && m_enabled && gameObject.activeInHierarchy; }
		}

		public void Play()
		{
			if (clip == null || !Live)
				return;
			if (m_paused && ReferenceEquals(m_playingClip, clip))
			{
				m_startedAt = Now - m_pausedAt / Rate;
			}
			else
			{
				m_startedAt = Now;
			}
			m_playingClip = clip;
			m_paused = false;
			m_playing = true;
		}

		public void Stop()
		{
			m_playing = false;
			m_paused = false;
		}

		public void Pause()
		{
			if (!isPlaying)
				return;
			m_pausedAt = time;
			m_paused = true;
			m_playing = false;
		}

		public bool isPlaying
		{
			get
			{
				if (!m_playing)
					return false;
				if (!Live || !ReferenceEquals(m_playingClip, clip))
				{
					m_playing = false;
					return false;
				}
				if (loop)
					return true;
				if ((Now - m_startedAt) * Rate >= clip.length)
				{
					m_playing = false;
					return false;
				}
				return true;
			}
		}

		/// Seconds into the clip.
		public float time
		{
			get
			{
				if (m_paused)
					return m_pausedAt;
				if (!m_playing || clip == null)
					return 0f;
				float t = (float)((Now - m_startedAt) * Rate);
				if (t < 0f)
					return 0f;
				if (loop && clip.length > 0f)
					return t % clip.length;
				return Math.Min(t, clip.length);
			}
			set
			{
				if (m_paused)
					m_pausedAt = value;
				else if (m_playing)
					m_startedAt = Now - value / Rate;
			}
		}
	}
}
