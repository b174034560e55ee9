/*
 * Plugs C# syntax into the shared CodeWriter: foreach uses "in", opening braces go on a new line,
 * array and list sizes become Length and Count property reads, and "is" is the type-test operator.
 * Properties are written as get/set blocks around a backing field, and property reads and writes
 * are emitted as plain member syntax rather than method calls.
 */
using System;
using System.IO;
using Utilities.Expressions;

namespace Utilities
{
	public class CSharpCodeWriter : CodeWriter
	{
		protected override string ForEachSeparator{get{return "in";}}
		protected override bool StartBlockBracketsInNewLine {get{return true;}}
		public override string ForEachName{get{return "foreach";}}

		public CSharpCodeWriter(Stream stream)
			: base(stream)
		{
		}

		public override ValueExpression CreateArraySize(ValueExpression array)
		{
			return new GetPropertyExpression(array,new StringExpression("Length"));
		}
		public override ValueExpression CreateListSize(ValueExpression list)
		{
			return new GetPropertyExpression(list,new StringExpression("Count"));
		}

		public override void WriteProperty(AccessModifier accessModifier, Type type, StringExpression name, StringExpression field)
		{
			WriteNewLine();
			WriteAccessModifier(accessModifier);
			WriteInnerVariableDeclaration(type, name);
			// The outer block holds both accessors, and each StartBlock is paired with an EndBlock
			// so the nesting closes in the right order.
			StartBlock();

				WriteNewLine();
				Write("get");
				StartBlock();
					WriteReturn(field);
				EndBlock();

				WriteNewLine();
				Write("set");
				StartBlock();
					WriteAssignment(field,StringExpression.VALUE);
				EndBlock();

			EndBlock();
		}

		protected override string GetOperatorString(LogicalBinaryOperator lbo)
		{
			if(lbo == LogicalBinaryOperator.IS)
			{
				return "is";
			}
			return base.GetOperatorString(lbo);
		}

		protected override void WriteGetProperty(StringExpression name)
		{WriteSpecificExpression(name);}
		protected override void WriteSetProperty(StringExpression name, ValueExpression value)
		{
			WriteSpecificExpression(name);
			Write(" = ");
			WriteSpecificExpression(value);
		}
	}
}
