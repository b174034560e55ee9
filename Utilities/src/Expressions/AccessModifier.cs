/*
 * Access levels for generated members; None is the default value 0.
 */
namespace Utilities.Expressions
{
	public enum AccessModifier
	{
		None,
		Private, Protected,
		Internal, Public
	}
}
