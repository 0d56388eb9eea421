/*
 * Checks MathHelper's falloff curves against a range of 1000, its modifiers on 6 and 3, and PowR
 * against fixed expected values.
 */
using Xunit;

public class MathHelperTests {
	[Theory]
	[InlineData(Falloff.Logarithmic, 10, 3)]
	[InlineData(Falloff.Logarithmic, 10000, 0.75f)]
	[InlineData(Falloff.Constant, 999, 1)]
	[InlineData(Falloff.Constant, 1000, 0)]
	[InlineData(Falloff.Linear, 250, 0.75f)]
	[InlineData(Falloff.Linear, 1500, 0)]
	[InlineData(Falloff.Quadratic, 500, 0.25f)]
	[InlineData(Falloff.Quadratic, 1000, 0)]
	[InlineData(Falloff.Cubic, 500, 0.125f)]
	[InlineData(Falloff.Cubic, 1000, 0)]
	[InlineData(Falloff.Hectic, 10, 0.366f)]
	[InlineData(Falloff.Hectic, 1000, 0)]
	[InlineData(Falloff.Sinusoidal, 1, 0.841f)]
	[InlineData(Falloff.Sinusoidal, 4, 0)]
	[InlineData(Falloff.Sinusoidal, 1000, 0)]
	[InlineData(Falloff.Cosinusoidal, 0, 1)]
	[InlineData(Falloff.Cosinusoidal, 1000, 0)]
	public void EachFalloffCurveInsideAndPastTheRange(Falloff curve, float distance, float expected) {
		// With the range 1000, Linear at 250 gives 1 - 0.25 = 0.75 and Quadratic at 500 gives 0.5
		// squared = 0.25, while Logarithmic at 10000 still gives 0.75.
		Assert.Equal(expected, MathHelper.DoFalloff(curve, distance, 1000), 3);
	}

	[Theory]
	[InlineData(ModifierType.Additive, 9)]
	[InlineData(ModifierType.Divider, 2)]
	[InlineData(ModifierType.Multiplier, 18)]
	[InlineData(ModifierType.Power, 216)]
	[InlineData(ModifierType.Subtractive, 3)]
	[InlineData((ModifierType)9, 6)]
	public void EachModifier(ModifierType modifier, float expected) {
		// An unknown modifier value, 9, returns the first operand 6 unchanged, and Power gives 6
		// cubed, 216.
		Assert.Equal(expected, MathHelper.Modifier(modifier, 6, 3));
	}

	[Fact]
	public void PowRSumsTheTermsDownToCountZero() {
		// Count 2 sums 1 + 2 + 4 = 7.
		Assert.Equal(7, MathHelper.PowR(1, 2, 2));
		Assert.Equal(0.5f, MathHelper.PowR(1, 2, -1));
	}
}
