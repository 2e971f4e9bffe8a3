/*
 * Declares nine touch regions on a three-by-three grid, and a struct holding an index, distance
 * and name.
 */
using UnityEngine;
using GameAnalyticsSDK;


public enum TouchPosition
{
	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight,
}

struct casthit
{
	public int index;
	public float distance;
	public string name;
}
