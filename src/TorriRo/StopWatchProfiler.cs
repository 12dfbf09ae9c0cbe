/*
 * Times a span from construction to Stop and logs the span's name with the elapsed milliseconds.
 */
using UnityEngine;
using System.Diagnostics;

namespace TorriRo
{
	public class  StopWatchProfiler
	{
		private string m_Name;
		Stopwatch m_StopWatch = new Stopwatch();
		
		public StopWatchProfiler(string name)
		{
			m_Name = name;
			m_StopWatch.Start();
		}

		public void Stop()
		{
			m_StopWatch.Stop();
			Debug.Trace( "Profiler Stopping [" + m_Name + "]: " + m_StopWatch.Elapsed.TotalMilliseconds + " ms");
		}
	}
}
