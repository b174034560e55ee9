/*
 * Union of the arithmetic, bitwise and shift operators (100-109) with logical and/or (200-201),
 * keeping each source enum's numbers. This lets a value cast across, e.g. ValueNnaryOperator.MUL
 * (102) becomes NnaryOperator.MUL.
 */
namespace Utilities.Expressions
{
	public enum NnaryOperator
	{
		ADD = (int)ValueNnaryOperator.ADD,
		SUB = (int)ValueNnaryOperator.SUB,
		MUL = (int)ValueNnaryOperator.MUL,
		DIV = (int)ValueNnaryOperator.DIV,
		MOD = (int)ValueNnaryOperator.MOD,
		BIT_XOR = (int)ValueNnaryOperator.BIT_XOR,
		BIT_AND = (int)ValueNnaryOperator.BIT_AND,
		BIT_OR = (int)ValueNnaryOperator.BIT_OR,
		SHIFT_LEFT = (int)ValueNnaryOperator.SHIFT_LEFT,
		SHIFT_RIGHT = (int)ValueNnaryOperator.SHIFT_RIGHT,
		AND = (int)LogicalNnaryOperator.AND,
		OR = (int)LogicalNnaryOperator.OR,
	}
}
