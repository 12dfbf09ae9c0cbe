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

	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode;
		public bool legacy = true;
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
			this.clip = clip;
			length = (object)clip != null && clip.length > 0f ? clip.length : 1f;
		}

		public string name { get { return m_Name; } set { m_Name = value; } }
		public AnimationClip clip { get; private set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float length { get; internal set; } = 1f;
		public WrapMode wrapMode { get; set; } = WrapMode.Default;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }

		public bool enabled
		{
			get { return m_Playing; }
			set { m_Playing = value; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		public float normalizedSpeed
		{
			get { return length > 0f ? speed / length : 0f; }
			set { speed = value * length; }
		}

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
	/// clip) unless it loops. An Animation to which no clip was ever added knows every clip name it
	/// is asked for (as the art would have held it); once AddClip was called it knows only the added
	/// clips and answers null for others.
	/// </summary>
	public class Animation : Behaviour, IEnumerable, ICloneHook
	{
		private List<AnimationState> m_States = new List<AnimationState>();
		private List<string> m_Queue = new List<string>();
		private bool m_Closed;

		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;
		public bool animatePhysics;
		public AnimationCullingType cullingType;

		public AnimationState this[string name]
		{
			get { return GetState(name, !m_Closed); }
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

		public int GetClipCount()
		{
			return m_States.Count;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_Closed = true;
			AnimationState old = GetState(newName, false);
			if (old != null)
				m_States.Remove(old);
			m_States.Add(new AnimationState(this, newName, clip));
		}

		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
		{
			AddClip(clip, newName);
		}

		public void RemoveClip(string clipName)
		{
			AnimationState old = GetState(clipName, false);
			if (old != null)
				m_States.Remove(old);
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s == null ? null : s.clip;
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

		public bool Play()
		{
			string name = (object)clip != null ? clip.name : (m_States.Count > 0 ? m_States[0].name : null);
			return name != null && Play(name);
		}

		public bool Play(PlayMode mode)
		{
			return Play();
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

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

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation, mode);
		}

		public void Blend(string animation)
		{
			Blend(animation, 1f, 0.3f);
		}

		public void Blend(string animation, float targetWeight)
		{
			Blend(animation, targetWeight, 0.3f);
		}

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = this[animation];
			if (s == null)
				return;
			s.weight = targetWeight;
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

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			return PlayQueued(animation, queue, PlayMode.StopSameLayer);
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

		public AnimationState CrossFadeQueued(string animation)
		{
			return PlayQueued(animation);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			return PlayQueued(animation);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			return PlayQueued(animation, queue);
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

		public void Stop(string name)
		{
			AnimationState s = GetState(name, false);
			if (s != null)
			{
				s.m_Playing = false;
				s.time = 0f;
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in m_States)
				s.time = 0f;
		}

		public void Rewind(string name)
		{
			AnimationState s = GetState(name, false);
			if (s != null)
				s.time = 0f;
		}

		public void Sample()
		{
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

	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		private string m_State = "";
		private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool applyRootMotion;

		/// <summary>The state last asked for by Play (stand-in addition, for tests).</summary>
		internal string CurrentState
		{
			get { return m_State; }
		}

		public void Play(string stateName)
		{
			m_State = stateName ?? "";
		}

		public void Play(string stateName, int layer)
		{
			Play(stateName);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			Play(stateName);
		}

		public void CrossFade(string stateName, float transitionDuration)
		{
			Play(stateName);
		}

		public void SetBool(string name, bool value) { m_Parameters[name] = value; }
		public void SetFloat(string name, float value) { m_Parameters[name] = value; }
		public void SetInteger(string name, int value) { m_Parameters[name] = value; }
		public void SetTrigger(string name) { m_Parameters[name] = true; }
		public void ResetTrigger(string name) { m_Parameters.Remove(name); }

		public bool GetBool(string name)
		{
			object v;
			return m_Parameters.TryGetValue(name, out v) && v is bool && (bool)v;
		}

		public float GetFloat(string name)
		{
			object v;
			return m_Parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}

		public int GetInteger(string name)
		{
			object v;
			return m_Parameters.TryGetValue(name, out v) && v is int ? (int)v : 0;
		}
	}

	[Serializable]
	public struct Keyframe
	{
		private float m_Time;
		private float m_Value;
		private float m_InTangent;
		private float m_OutTangent;

		public Keyframe(float time, float value)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = 0f;
			m_OutTangent = 0f;
		}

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

		public WrapMode preWrapMode;
		public WrapMode postWrapMode;

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set
			{
				m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
				m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length
		{
			get { return m_Keys.Count; }
		}

		public Keyframe this[int index]
		{
			get { return m_Keys[index]; }
		}

		public int AddKey(float time, float value)
		{
			return AddKey(new Keyframe(time, value));
		}

		public int AddKey(Keyframe key)
		{
			m_Keys.Add(key);
			m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
			return m_Keys.IndexOf(key);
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

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}
	}
}
