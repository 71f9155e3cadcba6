/*
 * Defines a source's lifecycle flags and the pad styles atlases use.
 */
using UnityEditor;
using UnityEngine;

public enum SpFlag
{
	None,
	JustCreated,
	MarkedForDestruction,
}

public enum SpPadStyle
{
	Transparent,
	Clamp,
	Repeat,
}
