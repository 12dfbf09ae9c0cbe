/*
 * An empty class marked Serializable, so its instances carry no data.
 */
using System;

[Serializable]
public class GUIButtonControl
{
}
