/*
 * Cycles a SpriteRenderer through a list of frames, moving to the next frame each time an
 * Interval-second countdown runs out.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteSwitcher : MonoBehaviour
{
	public List<Sprite> SpriteFrames = new List<Sprite>();
	public float Interval = 0.25f;
	public int Index;
	public float Timer;

	private SpriteRenderer spriteRenderer;

	protected virtual void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Timer starts at zero, so the first Update advances at once and shows frame 1 before frame 0.
	/// </summary>
	protected virtual void Update()
	{
		Timer -= Time.deltaTime;

		if (Timer <= 0.0f)
		{
			Timer = Interval;
			// Wraps after the last frame, e.g. with 3 frames Index goes 1, 2, 0. An empty list
			// keeps Index at 0.
			Index = SpriteFrames.Count > 0 ? (Index + 1) % SpriteFrames.Count : 0;

			if (SpriteFrames.Count > 0)
			{
				spriteRenderer.sprite = SpriteFrames[Index];
			}
			else
			{
				spriteRenderer.sprite = null;
			}
		}
	}
}
