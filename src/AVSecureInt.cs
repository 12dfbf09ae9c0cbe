/*
 * Keeps an int in one randomly chosen slot of a five-element array and moves it to a new random
 * slot on each write.
 */
using UnityEngine;
using System;

public class AVSecureInt
{
    private const int SECURITY_LEVEL = 5;

    private int[] m_IntList;
    private int m_CurrentIndex;

	#region Initialization
	public AVSecureInt()
    {
        Init(0);
    }

    public AVSecureInt(int value)
    {
        Init(value);
    }

    public void Init(int value)
    {
        m_IntList = new int[SECURITY_LEVEL];
        m_IntList[m_CurrentIndex] = value;
    }

    public int Value
    {
        get
        {
            return m_IntList[m_CurrentIndex];
        }
        set
        {
            // Earlier slots keep their old values; only m_CurrentIndex marks the live one.
            m_CurrentIndex = UnityEngine.Random.Range(0, SECURITY_LEVEL);
            m_IntList[m_CurrentIndex] = value;
        }
    }
	#endregion
}
