/*
 * Comparison operators numbered 0-5; IS implicitly takes the value 6.
 */
namespace Utilities.Expressions
{
	public enum LogicalBinaryOperator
	{
		LESS_THEN=0,
		GREATER_THEN=1,
		EQUAL=2,
		NOT_GREATER_THEN=3,
		NOT_LESS_THEN=4,
		NOT_EQUAL=5,
		IS,
	}
}
