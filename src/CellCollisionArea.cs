/*
 * Serialized inspector data for one box-shaped collision zone in a cell, with jump and duck flags.
 */
using UnityEngine;

[System.Serializable()]
public class CellCollisionArea
{
	public float LengthStart;
	public float LengthEnd;
	public float LeanStart;
	public float LeanEnd;
	public Color color;
	public bool Jumpable;
	public bool Duckable;
}
