// Stand-in for the Unity engine: AudioSource and AudioClip; nothing is heard, but a playing sound lasts its clip's length.
using System;

namespace UnityEngine
{
	/// <summary>A sound; a stand-in clip lasts one second.</summary>
	public class AudioClip : Object
	{
		internal float m_Length = 1f;

		public float length
		{
			get { return m_Length; }
		}
	}

	/// <summary>
	/// Plays a clip against its own clock (real time, not scaled): isPlaying turns false after the
	/// clip's length unless it loops.
	/// </summary>
	public class AudioSource : Behaviour
	{
		private AudioClip m_Clip;
		private bool m_Playing;
		private bool m_Paused;
		private float m_Time;

		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool isPlaying
		{
			get { return m_Playing && !m_Paused; }
		}

		public float time
		{
			get { return m_Time; }
			set { m_Time = Math.Max(0f, value); }
		}

		public void Play()
		{
			if ((object)m_Clip == null)
				return;
			if (!m_Paused)
				m_Time = 0f;
			m_Paused = false;
			m_Playing = true;
		}

		public void Pause()
		{
			if (m_Playing)
				m_Paused = true;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_Time = 0f;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		internal void Tick(float deltaTime)
		{
			if (!m_Playing || m_Paused || (object)m_Clip == null)
				return;
			m_Time += deltaTime * Math.Abs(pitch);
			float length = m_Clip.length;
			if (m_Time >= length - 1e-4f)
			{
				if (loop && length > 0f)
					m_Time %= length;
				else
				{
					m_Playing = false;
					m_Time = 0f;
				}
			}
		}
	}
}
