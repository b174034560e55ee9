/*
 * Arithmetic, bitwise and shift operators numbered 100-109, the base values that other operator
 * enums copy.
 */
namespace Utilities.Expressions
{
	public enum ValueNnaryOperator
	{
		ADD = 100,
		SUB = 101,
		MUL = 102,
		DIV = 103,
		MOD = 104,
		BIT_XOR = 105,
		BIT_AND = 106,
		BIT_OR = 107,
		SHIFT_LEFT = 108,
		SHIFT_RIGHT = 109,
	}
}
