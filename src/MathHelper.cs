using UnityEngine;

using System.Collections.Generic;

///<summary> Static utility class for bodyless commonly-implemented static functions. </summary>
public static class MathHelper {
	/// <summary>
	/// Takes the distance first and the range second, so every falloff below reads x as distance
	/// and y as range.
	/// </summary>
	private delegate float FalloffFunction(float Falloff_Distance, float Falloff_Range);
	
	private static Dictionary<Falloff, FalloffFunction> FalloffFunctions = new Dictionary<Falloff, FalloffFunction>() {
		{ Falloff.Logarithmic, Logarithmic },
		{ Falloff.Constant, Constant },
		{ Falloff.Linear, Linear },
		{ Falloff.Quadratic, Quadratic },
		{ Falloff.Cubic, Cubic },
		{ Falloff.Hectic, Hectic },
		{ Falloff.Sinusoidal, Sinusoidal },
		{ Falloff.Cosinusoidal, Cosinusoidal }
	};

	// Called from outside
	public static float DoFalloff(Falloff functionType, float Falloff_Distance, float Falloff_Range) {
		// Throws KeyNotFoundException for any Falloff value that has no entry in the table.
		return FalloffFunctions[functionType](Falloff_Distance, Falloff_Range);
	}

	/// Our own implementations
	private static float Logarithmic(float x, float y) {
		// Returns log of the range in base distance, so it is not clamped to zero past the range.
		return Mathf.Log(y, x);
	}

	private static float Constant(float x, float y) {
		return (x < y) ? 1 : 0;
	}

	private static float Linear(float x, float y) {
		// Example: distance 250 with range 1000 gives 1 - 0.25 = 0.75.
		return (x < y) ? 1 - (x / y) : 0;
	}

	private static float Quadratic(float x, float y) {
		// Example: distance 500 with range 1000 gives 0.5 squared, which is 0.25.
		return (x < y) ? Mathf.Pow(1 - (x / y), 2f) : 0;
	}

	private static float Cubic(float x, float y) {
		return (x < y) ? Mathf.Pow(1 - (x / y), 3f) : 0;
	}

	private static float Hectic(float x, float y) {
		// The exponent of 100 drops the value close to zero soon after the distance leaves zero.
		return (x < y) ? Mathf.Pow(1 - (x / y), 100f) : 0;
	}

	private static float Sinusoidal(float x, float y) {
		// Distance is used here in radians and the range only acts as a cutoff, so the value
		// repeats inside the range and is clamped at zero.
		return Mathf.Max((x < y) ? Mathf.Sin(x) : 0, 0);
	}

	private static float Cosinusoidal(float x, float y) {
		return Mathf.Max((x < y) ? Mathf.Cos(x) : 0, 0);
	}

	/// Mathematical function taking in three parameters: two floating point values and an enumerated value
	/// describing the modification function. One is defined as the value to modify. The other is defined
	/// as the value to modify with.

	public static float Modifier ( ModifierType m, float BaseValue, float ModifierValue ) {
		switch ( m ) {

			case ModifierType.Additive:   {
				return BaseValue + ModifierValue;
			}

			case ModifierType.Divider:    {
				// A ModifierValue of zero gives infinity or NaN, not an exception.
				return BaseValue / ModifierValue;
			}

			case ModifierType.Multiplier: {
				return BaseValue * ModifierValue;
			}

			case ModifierType.Power:      {
				return Mathf.Pow(BaseValue, ModifierValue);
			}

			case ModifierType.Subtractive:{
				return BaseValue - ModifierValue;
			}

			default:
				return BaseValue;
		}
		
	}

	/// Recursive exponent solver, Simple. Takes a base value (pi as 3.14159265, for example), and
	/// a multiplier (3 as the Multiplier). Count represents the number of recursions needed to get the final result.

	public static float PowR ( float baseValue, float multiplier, int count ) {
		// Sums baseValue * multiplier^k for k from count down to 0. Example: base 1, multiplier 2,
		// count 2 gives 4 + 2 + 1 = 7.
		return PowR(0, baseValue, multiplier, count);
	}
	
	public static float PowR (float previousValue, float baseValue, float multiplier, int count) {
		previousValue += baseValue * Mathf.Pow(multiplier, count);
		
		// A negative count still adds one term and then stops.
		if (count > 0)
			return PowR(previousValue, baseValue, multiplier, count - 1);
		
		return previousValue;
	}
}
