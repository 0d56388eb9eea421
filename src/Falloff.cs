/// The falloff curves of MathHelper.DoFalloff.

public enum Falloff {
	Logarithmic,
	Constant,
	Linear,
	Quadratic,
	Cubic,
	Hectic,
	Sinusoidal,
	Cosinusoidal
}
