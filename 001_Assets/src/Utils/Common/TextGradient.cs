// Index of a gradient in the texture gradients of the text font (tk2dTextMesh.textureGradient and the
// inline "^N" codes of tk2dTextMeshExpands), one digit: 0 the plain text, 1 green, 3 yellow, 7 red.
// The names from the several screens that share one gradient stand for the same index.
public enum TextGradient : byte
{
	NONE = 0,
	WHITE = 0,
	SKILL_POINTS_COUNTER = 0,

	GREEN = 1,
	LIME = 2,

	YELLOW = 3,
	GRADIENT_TYPE_YELLOW = 3,
	TEXT_GRADIENT_YELLOW__BLACK = 3,
	SKILL_POINTS_COUNTER_GOLD = 3,

	BLUE = 4,
	TEXT_GRADIENT_BLUE = 4,

	WAX = 5,
	GRADIENT_TYPE_ORANGE = 5,

	GRAY = 6,

	RED = 7,
	GRADIENT_TYPE_RED = 7,

	GREEN_LIGHT = 8,
	RED_LIGHT = 9,
}
