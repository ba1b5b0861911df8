// Stand-in for the Unity engine (not Unity itself): Animation, AnimationState, AnimationClip, WrapMode; clips are timed, nothing moves.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8
	}

	/// A named length of animation. The host gives clips their length (the engine would read it
	/// from the asset).
	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;

		public AnimationClip()
		{
		}

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// The play state of one clip on one Animation. Time runs from Play at speed; a state that
	/// neither loops nor clamps forever stops once it has run its length.
	public class AnimationState
	{
		internal Animation m_owner;
		internal AnimationClip m_clip;
		internal string m_name;
		internal bool m_enabled;
		internal float m_time;
		internal double m_timeAt;
		internal float m_speed = 1f;
		internal WrapMode m_wrapMode;

		public float weight;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			m_owner = owner;
			m_clip = clip;
			m_name = name;
		}

		internal AnimationState CopyFor(Animation owner)
		{
			AnimationState s = (AnimationState)MemberwiseClone();
			s.m_owner = owner;
			return s;
		}

		static double Now
		{
			get { return Time.time; }
		}

		public float length
		{
			get { return m_clip == null ? 0f : m_clip.length; }
		}

		/// The wrap mode in force: its own, else the clip's.
		internal WrapMode Effective
		{
			get
			{
				if (m_wrapMode != WrapMode.Default) return m_wrapMode;
				if (m_clip != null && m_clip.wrapMode != WrapMode.Default) return m_clip.wrapMode;
				return WrapMode.Once;
			}
		}

		public WrapMode wrapMode
		{
			get { return m_wrapMode; }
			set { m_wrapMode = value; }
		}

		public float speed
		{
			get { return m_speed; }
			set
			{
				Advance();
				m_speed = value;
			}
		}

		/// True while the state plays.
		public bool enabled
		{
			get
			{
				Advance();
				return m_enabled;
			}
			set
			{
				Advance();
				m_enabled = value;
				m_timeAt = Now;
			}
		}

		internal void Start()
		{
			m_enabled = true;
			m_time = m_speed < 0f ? length : 0f;
			m_timeAt = Now;
			weight = 1f;
		}

		internal void Halt()
		{
			Advance();
			m_enabled = false;
			m_time = 0f;
			weight = 0f;
		}

		/// Brings time up to now and ends a finished Once/Clamp state.
		internal void Advance()
		{
			double now = Now;
			if (m_enabled)
			{
				m_time += (float)((now - m_timeAt) * m_speed);
				WrapMode w = Effective;
				if (w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever)
				{
					if ((m_speed >= 0f && m_time >= length) || (m_speed < 0f && m_time <= 0f))
					{
						m_enabled = false;
						m_time = 0f;
						weight = 0f;
					}
				}
			}
			m_timeAt = now;
		}
	}

	/// Plays clips by name.
	public class Animation : Behaviour
	{
		internal AnimationClip m_clip;
		internal List<AnimationState> m_states = new List<AnimationState>();

		/// The default clip, played by Play().
		public AnimationClip clip
		{
			get { return m_clip; }
			set
			{
				m_clip = value;
				if (value != null && Find(value.name) == null)
					AddClip(value, value.name);
			}
		}

		/// The states; a copy made by Instantiate gets its own.
		List<AnimationState> States
		{
			get
			{
				for (int i = 0; i < m_states.Count; i++)
					if (!ReferenceEquals(m_states[i].m_owner, this))
						m_states[i] = m_states[i].CopyFor(this);
				return m_states;
			}
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState s in States)
				if (s.m_name == name)
					return s;
			return null;
		}

		public AnimationState this[string name]
		{
			get { return Find(name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null)
				return;
			List<AnimationState> states = States;
			for (int i = 0; i < states.Count; i++)
			{
				if (states[i].m_name == newName)
				{
					states[i] = new AnimationState(this, clip, newName);
					return;
				}
			}
			states.Add(new AnimationState(this, clip, newName));
			if (m_clip == null)
				m_clip = clip;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = Find(name);
			return s == null ? null : s.m_clip;
		}

		/// Plays the default clip; false when there is none.
		public bool Play()
		{
			return m_clip != null && Play(m_clip.name);
		}

		/// Plays the named clip from its start and stops the others; false when it is unknown.
		public bool Play(string animation)
		{
			if (!Alive(this) || !gameObject.activeInHierarchy)
				return false;
			AnimationState target = Find(animation);
			if (target == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			foreach (AnimationState s in States)
				if (!ReferenceEquals(s, target))
					s.Halt();
			target.Start();
			return true;
		}

		/// Fades are instant here: the named clip plays from its start (or goes on if it already plays).
		public void CrossFade(string animation)
		{
			AnimationState target = Find(animation);
			if (target != null && target.enabled)
			{
				foreach (AnimationState s in States)
					if (!ReferenceEquals(s, target))
						s.Halt();
				return;
			}
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in States)
				s.Halt();
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.enabled)
						return true;
				return false;
			}
		}
	}
}
