/*
 * Serializable but without members, so it has no state to store.
 */
using System;

[Serializable]
public class GUILabelControl
{
}
