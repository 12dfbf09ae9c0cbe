// Stand-in for the Unity engine: legacy Animation with AnimationState clocks, Animator, AnimationClip and AnimationCurve.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	/// <summary>One clip of an Animation; its clock runs in game time while it plays.</summary>
	public class AnimationState
	{
		internal Animation m_Animation;
		internal bool m_Playing;
		private string m_Name;

		public AnimationState()
		{
		}

		internal AnimationState(Animation animation, string name, AnimationClip clip)
		{
			m_Animation = animation;
			m_Name = name;
			length = (object)clip != null && clip.length > 0f ? clip.length : 1f;
		}

		public string name { get { return m_Name; } set { m_Name = value; } }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get; internal set; } = 1f;
		public WrapMode wrapMode { get; set; } = WrapMode.Default;

		internal WrapMode EffectiveWrap
		{
			get
			{
				if (wrapMode != WrapMode.Default)
					return wrapMode;
				if ((object)m_Animation != null && m_Animation.wrapMode != WrapMode.Default)
					return m_Animation.wrapMode;
				return WrapMode.Once;
			}
		}

		internal AnimationState Copy(Animation owner)
		{
			AnimationState s = (AnimationState)MemberwiseClone();
			s.m_Animation = owner;
			return s;
		}
	}

	/// <summary>
	/// The legacy animation player. A clip plays for its length (1 s of game time for a stand-in
	/// clip) unless it loops. An Animation knows every clip name it is asked for (as the art would
	/// have held it).
	/// </summary>
	public class Animation : Behaviour, IEnumerable, ICloneHook
	{
		private List<AnimationState> m_States = new List<AnimationState>();
		private List<string> m_Queue = new List<string>();

		public WrapMode wrapMode = WrapMode.Default;

		/// <summary>
		/// Any name, even one that no clip has, gets a new state here, so this never gives null for
		/// a non-null name; Unity returns null for an unknown clip.
		/// </summary>
		public AnimationState this[string name]
		{
			get { return GetState(name, true); }
		}

		private AnimationState GetState(string name, bool create)
		{
			if (name == null)
				return null;
			foreach (AnimationState s in m_States)
			{
				if (s.name == name)
					return s;
			}
			if (!create)
				return null;
			AnimationState state = new AnimationState(this, name, null);
			m_States.Add(state);
			return state;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States)
				{
					if (s.m_Playing)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = GetState(name, false);
			return s != null && s.m_Playing;
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		/// <summary>
		/// mode is ignored and every other state stops, whatever its layer; Unity with
		/// StopSameLayer stops only the same layer, and returns false for an unknown clip, which
		/// this never does.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			foreach (AnimationState other in m_States)
			{
				if (other != s)
					other.m_Playing = false;
			}
			m_Queue.Clear();
			s.time = 0f;
			s.m_Playing = true;
			return true;
		}

		/// <summary>
		/// Starts the clip at once and ignores fadeLength, unlike Unity, which fades over that
		/// time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void Blend(string animation)
		{
			Blend(animation, 1f, 0.3f);
		}

		/// <summary>
		/// targetWeight and fadeLength are ignored: the clip only starts from 0 if it was not
		/// playing, unlike Unity, which blends weights.
		/// </summary>
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = this[animation];
			if (s == null)
				return;
			if (!s.m_Playing)
			{
				s.time = 0f;
				s.m_Playing = true;
			}
		}

		public AnimationState PlayQueued(string animation)
		{
			return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
		}

		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
				return null;
			if (queue == QueueMode.PlayNow || !isPlaying)
				Play(animation, mode);
			else
				m_Queue.Add(animation);
			return s;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States)
			{
				s.m_Playing = false;
				s.time = 0f;
			}
			m_Queue.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.ToArray().GetEnumerator();
		}

		/// <summary>Advances the playing clips by one frame; a clip that is not looping stops at its end.</summary>
		internal void Tick(float deltaTime)
		{
			bool ended = false;
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.m_Playing)
					continue;
				s.time += deltaTime * s.speed;
				WrapMode mode = s.EffectiveWrap;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
					continue;
				if ((s.speed >= 0f && s.time >= s.length - 1e-4f) || (s.speed < 0f && s.time <= 1e-4f))
				{
					s.m_Playing = false;
					s.time = 0f;
					ended = true;
				}
			}
			if (ended && !isPlaying && m_Queue.Count > 0)
			{
				string next = m_Queue[0];
				m_Queue.RemoveAt(0);
				List<string> rest = new List<string>(m_Queue);
				Play(next);
				m_Queue.AddRange(rest);
			}
		}

		void ICloneHook.AfterClone()
		{
			List<AnimationState> states = new List<AnimationState>();
			foreach (AnimationState s in m_States)
				states.Add(s.Copy(this));
			m_States = states;
			m_Queue = new List<string>(m_Queue);
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Empty body: nothing plays, unlike Unity's Animator.
		/// </summary>
		public void Play(string stateName)
		{
		}
	}

	[Serializable]
	public struct Keyframe
	{
		private float m_Time;
		private float m_Value;
		private float m_InTangent;
		private float m_OutTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = inTangent;
			m_OutTangent = outTangent;
		}

		public float time { get { return m_Time; } set { m_Time = value; } }
		public float value { get { return m_Value; } set { m_Value = value; } }
		public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
		public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
	}

	/// <summary>A curve through keys; evaluated with Hermite segments as Unity does.</summary>
	[Serializable]
	public class AnimationCurve
	{
		private List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = new List<Keyframe>(keys ?? new Keyframe[0]);
			m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
		}

		public float Evaluate(float time)
		{
			if (m_Keys.Count == 0)
				return 0f;
			if (time <= m_Keys[0].time)
				return m_Keys[0].value;
			Keyframe last = m_Keys[m_Keys.Count - 1];
			if (time >= last.time)
				return last.value;
			for (int i = 0; i < m_Keys.Count - 1; i++)
			{
				Keyframe a = m_Keys[i];
				Keyframe b = m_Keys[i + 1];
				if (time > b.time)
					continue;
				float dt = b.time - a.time;
				if (dt <= 0f)
					return b.value;
				float t = (time - a.time) / dt;
				float t2 = t * t, t3 = t2 * t;
				float h00 = 2f * t3 - 3f * t2 + 1f;
				float h10 = t3 - 2f * t2 + t;
				float h01 = -2f * t3 + 3f * t2;
				float h11 = t3 - t2;
				return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
			}
			return last.value;
		}
	}
}
