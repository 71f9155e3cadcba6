/*
 * Stores an atlas as an editor asset. It holds the packing settings, the list of source entries,
 * and the result: the sprites, the texture and its width and height. It starts flagged dirty, with
 * trimming on and a one-pixel pad.
 */
using UnityEditor;
using System.Collections.Generic;
using UnityEngine;

public class SpAtlas : ScriptableObject
{
	public bool                  Dirty = true;
	public bool                  AutoUpdate;
	public bool                  ForceSquare;
	public bool                  DefaultTrim = true;
	public int                   DefaultPadSize = 1;
	public SpPadStyle            DefaultPadStyle;
	public string                Identifier;
	public List<SpSource>        Sources = new List<SpSource>();
	public List<Sprite>          Sprites = new List<Sprite>();
	public Texture2D             Texture;
	public int                   Width;
	public int                   Height;
}
