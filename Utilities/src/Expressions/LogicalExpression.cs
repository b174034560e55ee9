/*
 * Declares another memberless interface that extends ValueExpression.
 */
namespace Utilities.Expressions
{
	public interface LogicalExpression : ValueExpression
	{
	}
}
