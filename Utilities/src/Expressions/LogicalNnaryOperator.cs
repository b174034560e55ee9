/*
 * Logical and/or, numbered 200-201, apart from the value operators at 100-109.
 */
namespace Utilities.Expressions
{
	public enum LogicalNnaryOperator
	{
		AND = 200,
		OR = 201,
	}
}
