/*
 * An empty Serializable class; an instance holds no fields or behaviour.
 */
using System;

[Serializable]
public class GUIScrollViewControl
{
}
