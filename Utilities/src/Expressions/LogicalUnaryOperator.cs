/*
 * Logical negation at 200, apart from the value unary operators at 100-104.
 */
namespace Utilities.Expressions
{
	public enum LogicalUnaryOperator
	{
		NOT = 200,
	}
}
