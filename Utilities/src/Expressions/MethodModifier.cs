/*
 * Modifiers a generated method can carry; None is the default value 0.
 */
namespace Utilities.Expressions
{
	public enum MethodModifier
	{
		None,
		Static, Abstract,Virtual,Override
	}
}
