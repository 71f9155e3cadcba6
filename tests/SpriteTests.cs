/*
 * Checks that SpriteSwitcher steps through its frames under simulated time and wraps around, and
 * the defaults of the sprite-packing types.
 */
using UnityEngine;
using Xunit;

public class SpriteTests
{
	[Fact]
	public void FramesStepEveryIntervalAndWrap()
	{
		World.Start();
		Sprite[] frames = { new Sprite { name = "a" }, new Sprite { name = "b" }, new Sprite { name = "c" } };
		var go = new GameObject("flag");
		SpriteSwitcher switcher = go.AddComponent<SpriteSwitcher>();
		switcher.SpriteFrames.AddRange(frames);
		switcher.Interval = 0.5f;
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		// The first frame already moves to index 1; each further 0.5 seconds moves one on, so c
		// wraps back to a.
		Host.Frame();
		Assert.Same(frames[1], renderer.sprite);
		Host.Run(0.5f);
		Assert.Same(frames[2], renderer.sprite);
		Host.Run(0.5f);
		Assert.Same(frames[0], renderer.sprite);

		// With no frames left, the renderer's sprite becomes null and the index returns to 0.
		switcher.SpriteFrames.Clear();
		Host.Run(0.5f);
		Assert.Null(renderer.sprite);
		Assert.Equal(0, switcher.Index);
	}

	[Fact]
	public void SpritePackingDataAndDivide()
	{
		// A zero divisor gives 0 rather than an exception.
		Assert.Equal(0f, SpHelper.Divide(5, 0));
		Assert.Equal(2.5f, SpHelper.Divide(5, 2));
		var source = new SpSource();
		Assert.Equal(SpFlag.JustCreated, source.Flag);
		Assert.Equal(SpPadStyle.Transparent, ScriptableObject.CreateInstance<SpAtlas>().DefaultPadStyle);
	}
}
