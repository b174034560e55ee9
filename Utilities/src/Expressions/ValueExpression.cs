/*
 * Declares an empty interface extending Expression, serving only as a type category.
 */
namespace Utilities.Expressions
{
	public interface ValueExpression : Expression
	{
	}
}
