/// The modification functions of MathHelper.Modifier.

public enum ModifierType {
	Additive,
	Divider,
	Multiplier,
	Power,
	Subtractive
}
