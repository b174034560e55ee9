/*
 * Compound assignments reuse NnaryOperator's numbers (100-109, taken from ValueNnaryOperator), so
 * a cast maps between these enums. Plain ASSIGN sits apart at 300.
 */
namespace Utilities.Expressions
{
	public enum AssignmentOperator
	{
		ADD = (int)NnaryOperator.ADD,
		SUB = (int)NnaryOperator.SUB,
		MUL = (int)NnaryOperator.MUL,
		DIV = (int)NnaryOperator.DIV,
		MOD = (int)NnaryOperator.MOD,
		BIT_XOR = (int)NnaryOperator.BIT_XOR,
		BIT_AND = (int)NnaryOperator.BIT_AND,
		BIT_OR = (int)NnaryOperator.BIT_OR,
		SHIFT_LEFT = (int)NnaryOperator.SHIFT_LEFT,
		SHIFT_RIGHT = (int)NnaryOperator.SHIFT_RIGHT,
		ASSIGN = 300,
	}
}
