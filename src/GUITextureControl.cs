/*
 * Marked Serializable with an empty body, so it serializes no values.
 */
using System;

[Serializable]
public class GUITextureControl
{
}
