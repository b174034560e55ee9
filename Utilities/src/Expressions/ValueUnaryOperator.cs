/*
 * Increment, decrement and complement numbered 100-104, which UnaryOperator reuses.
 */
namespace Utilities.Expressions
{
	public enum ValueUnaryOperator
	{
		INC_PRE = 100,
		INC_POS = 101,
		DEC_PRE = 102,
		DEC_POS = 103,
		COMPLEMENT = 104,
	}
}
