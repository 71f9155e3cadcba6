/*
 * Holds one atlas source's settings. It is serializable, so it can sit in an atlas's Sources list,
 * and starts dirty, flagged just created.
 */
using UnityEngine;

[System.Serializable]
public class SpSource
{
	public string    Identifier;
	public bool      Dirty = true;
	public bool      Trim;
	public int       PadSize;
	public SpPadStyle PadStyle;
	public SpFlag    Flag = SpFlag.JustCreated;
	public bool      UseCustomPivot;
	public bool      UseCustomBorder;
	public Vector2   CustomPivot = new Vector2(0.5f, 0.5f);
	public Vector4   CustomBorder;
}
