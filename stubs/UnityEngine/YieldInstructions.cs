// Stand-in for the Unity engine: what a coroutine may yield (Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation).
namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum WaitKind
		{
			NextFrame,
			Seconds,
			EndOfFrame,
			Child,
			Async,
			Www
		}

		internal MonoBehaviour m_Owner;
		internal System.Collections.IEnumerator m_Routine;
		internal bool m_Done;
		internal object m_Wait;
		internal WaitKind m_Kind;
		internal double m_ResumeTime;
		internal int m_YieldFrame;
		internal Coroutine m_Child;
		internal bool m_ChildIsNested;

		internal Coroutine()
		{
		}
	}

	/// <summary>Waits the given seconds of scaled game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>A scene load under way; done when the scene has been built.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public float progress
		{
			get { return m_Progress; }
		}
	}
}
