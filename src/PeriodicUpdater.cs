/*
 * Calls an action at a fixed interval, driven by an Update that the owner must call each frame.
 */
using System;
using UnityEngine;

public class PeriodicUpdater {

	public float TimeDelay = 0;

	private System.Action m_Action;
	private float m_CurrentTime;
	public PeriodicUpdater(System.Action a)
	{
		m_Action = a;
		m_CurrentTime = 0;
	}

	public PeriodicUpdater(System.Action a, float delay)
	{
		m_Action = a;
		m_CurrentTime = 0;
		TimeDelay = delay;
	}

	public void Update()
	{
		m_CurrentTime += Time.deltaTime;
		// A zero or negative delay fires once per Update and drops the accumulated time.
		if (TimeDelay <= 0) {
			m_CurrentTime = 0;
			m_Action();
			return;
		}
		// With delay 0.5 and 1.2 s accumulated, the action fires twice and 0.2 s is kept.
		while (m_CurrentTime >= TimeDelay) {
			m_CurrentTime -= TimeDelay;
			m_Action();
		}
	}

	public void ForceUpdate()
	{
		m_Action();
		m_CurrentTime = 0;
	}
}
