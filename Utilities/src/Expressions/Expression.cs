/*
 * Declares the empty root interface Expression, which has no members.
 */
namespace Utilities.Expressions
{
	public interface Expression
	{
	}
}
