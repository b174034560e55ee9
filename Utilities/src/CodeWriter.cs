/*
 * Turns builder calls and Expression trees into indented source text written to a stream, leaving
 * language-specific details to subclasses: the foreach keyword and separator, brace placement,
 * property syntax and size expressions. Each statement method starts with WriteNewLine, which
 * flushes the buffered line to the StreamWriter and re-emits the indentation prefix. All text then
 * passes through Write, which buffers it in LineWriter, tracks the display column and re-wraps the
 * line at its last space once it would pass 150 columns. StartBlock adds a tab to the shared
 * prefix and EndBlock removes one, so each Start or WriteIfStart call needs exactly one matching
 * EndBlock. Close must come last, to flush the final line. WriteSpecificExpression dispatches each
 * expression node to its own renderer, recursing into operands.
 */
namespace Utilities {
	using System;
	using System.Text;
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using Utilities.Expressions;

	public abstract class CodeWriter {
		/// <summary>
		/// One tab per open block; WriteNewLine writes it at the start of every new line.
		/// </summary>
		private string PrefixWhitespace { get; set; }

		/// <summary>
		/// Receives only finished lines; the current line stays in LineWriter so Write can still
		/// split it.
		/// </summary>
		private StreamWriter Writer { get; set; }
		private StringBuilder LineWriter { get; set; }
		/// <summary>
		/// Display column of the buffered line, counting each tab as TAB_SIZE columns rather than
		/// one character.
		/// </summary>
		private int LineColumn { get; set; }

		private readonly int MAX_LINE_COLUMNS = 150; // 1 tab = 4 columns
		private readonly int TAB_SIZE = 4; // in columns

		/* Utilities Start */

		protected abstract string ForEachSeparator { get; }

		/// <summary>
		/// When true, StartBlock puts "{" on its own line; otherwise it appends " {" to the current
		/// line.
		/// </summary>
		protected abstract bool StartBlockBracketsInNewLine { get; }

		/// <summary>
		/// Written before "(" in StartForEachLoop; ForEachSeparator goes between the item
		/// declaration and the enumerable.
		/// </summary>
		public abstract string ForEachName { get; }

		/// <summary>
		/// Nothing reaches the stream until the first WriteNewLine or Close.
		/// </summary>
		public CodeWriter(Stream stream) {
			Writer = new StreamWriter(stream);
			LineWriter = new StringBuilder();
			LineColumn = 0;
			PrefixWhitespace = "";
		}

		/// <summary>
		/// Flushes the pending line without a trailing line break; StreamWriter.Close also closes
		/// the underlying stream, so no writes may follow.
		/// </summary>
		public void Close() {
			Writer.Write(LineWriter.ToString());
			Writer.Close();
		}

		/// <summary>
		/// The tab is removed before the line break so the "}" lines up with the statement that
		/// opened the block. With an empty prefix, Substring(1) throws.
		/// </summary>
		public void EndBlock() {
			PrefixWhitespace = PrefixWhitespace.Substring(1);
			WriteNewLine();
			Write("}");
		}

		/// <summary>
		/// Writes a plain enum with no access modifier.
		/// </summary>
		public void WriteEnum(string name, params string[] values) {
			WriteEnum(AccessModifier.None, name, values);
		}

		/// <summary>
		/// Values go on one line inside the braces, e.g. "A", "B" gives "A, B". A long list wraps
		/// through Write instead of putting one value per line.
		/// </summary>
		public void WriteEnum(AccessModifier accessModifier, string name, params string[] values) {
			WriteNewLine();
			WriteAccessModifier(accessModifier);
			Write("enum ");
			Write(name);
			StartBlock();
			WriteNewLine();
			foreach (IndexedEntry<string> item in values.IndexedEnumerable()) {
				Write(item.Value);
				// IsLast suppresses the separator after the final value.
				if (!item.IsLast) {
					Write(", ");
				}
			}
			EndBlock();
		}

		public void StartClass(string name) {
			StartClass(AccessModifier.None, name);
		}

		/// <summary>
		/// Leaves the class block open; the caller closes it with EndBlock.
		/// </summary>
		public void StartClass(AccessModifier accessModifier, string name) {
			WriteNewLine();
			WriteAccessModifier(accessModifier);
			Write("class ");
			Write(name);
			StartBlock();
		}

		public void StartConstructor(string name) {
			StartConstructor(AccessModifier.None, name, null);
		}

		public void StartConstructor(AccessModifier accessModifier, string name) {
			StartConstructor(accessModifier, name, null);
		}

		public void StartConstructor(string name, IDictionary<StringExpression, Type> parameters) {
			StartConstructor(AccessModifier.None, name, parameters);
		}

		/// <summary>
		/// No return type is written, and the name skips GetMethodName. Null parameters yield "()".
		/// </summary>
		public void StartConstructor(AccessModifier accessModifier, string name, IDictionary<StringExpression, Type> parameters) {
			WriteNewLine();
			WriteAccessModifier(accessModifier);
			Write(name);
			Write("(");
			WriteParametersDeclaration(parameters);
			Write(")");
			StartBlock();
		}

		/// <summary>
		/// With ForEachName "foreach" and separator "in", this emits "foreach(int item in list)"
		/// followed by the block opener.
		/// </summary>
		public void StartForEachLoop(Type type, StringExpression item, ValueExpression enumerable) {
			WriteNewLine();
			Write(ForEachName);
			Write("(");
			WriteInnerVariableDeclaration(type, item);
			Write(" ");
			Write(ForEachSeparator);
			Write(" ");
			WriteSpecificExpression(enumerable);
			Write(")");
			StartBlock();
		}

		/// <summary>
		/// Renders e.g. "for(int i = 0; i &lt; n; i++)". The counter may be any Expression, such as
		/// a unary or an assignment-like one.
		/// </summary>
		public void StartForLoop(Type type, StringExpression index, ValueExpression initializer, LogicalExpression condition, Expression counter) {
			WriteNewLine();
			Write("for(");
			Write(GetTypeString(type));
			Write(" ");
			WriteSpecificExpression(index);
			Write(" = ");
			WriteSpecificExpression(initializer);
			Write("; ");
			WriteSpecificExpression(condition);
			Write("; ");
			WriteSpecificExpression(counter);
			Write(")");
			StartBlock();
		}

		/// <summary>
		/// All StartMethod overloads forward to the five-argument form: a null return type becomes
		/// "void" and null parameters an empty list.
		/// </summary>
		public void StartMethod(string name) {
			StartMethod(AccessModifier.None, MethodModifier.None, null, name, null);
		}

		public void StartMethod(AccessModifier accessModifier, string name) {
			StartMethod(accessModifier, MethodModifier.None, null, name, null);
		}

		public void StartMethod(Type returnType, string name) {
			StartMethod(AccessModifier.None, MethodModifier.None, returnType, name, null);
		}

		public void StartMethod(MethodModifier methodModifer, string name) {
			StartMethod(AccessModifier.None, methodModifer, null, name, null);
		}

		public void StartMethod(AccessModifier accessModifier, Type returnType, string name) {
			StartMethod(accessModifier, MethodModifier.None, returnType, name, null);
		}

		public void StartMethod(AccessModifier accessModifier, MethodModifier methodModifer, string name) {
			StartMethod(accessModifier, methodModifer, null, name, null);
		}

		public void StartMethod(string name, IDictionary<StringExpression, Type> parameters) {
			StartMethod(AccessModifier.None, MethodModifier.None, null, name, parameters);
		}

		public void StartMethod(MethodModifier methodModifer, Type returnType, string name) {
			StartMethod(AccessModifier.None, methodModifer, returnType, name, null);
		}

		public void StartMethod(AccessModifier accessModifier, string name, IDictionary<StringExpression, Type> parameters) {
			StartMethod(accessModifier, MethodModifier.None, null, name, parameters);
		}

		public void StartMethod(AccessModifier accessModifier, MethodModifier methodModifer, Type returnType, string name) {
			StartMethod(accessModifier, methodModifer, returnType, name, null);
		}

		public void StartMethod(Type returnType, string name, IDictionary<StringExpression, Type> parameters) {
			StartMethod(AccessModifier.None, MethodModifier.None, returnType, name, parameters);
		}

		public void StartMethod(MethodModifier methodModifer, string name, IDictionary<StringExpression, Type> parameters) {
			StartMethod(AccessModifier.None, methodModifer, null, name, parameters);
		}

		public void StartMethod(AccessModifier accessModifier, Type returnType, string name, IDictionary<StringExpression, Type> parameters) {
			StartMethod(accessModifier, MethodModifier.None, returnType, name, parameters);
		}

		public void StartMethod(AccessModifier accessModifier, MethodModifier methodModifer, string name, IDictionary<StringExpression, Type> parameters) {
			StartMethod(accessModifier, methodModifer, null, name, parameters);
		}

		/// <summary>
		/// Fixed order: access modifier, method modifier, return type, name, parameters. The
		/// modifier and its space are skipped when the string is empty.
		/// </summary>
		public void StartMethod(AccessModifier accessModifier, MethodModifier methodModifier, Type returnType, string name, IDictionary<StringExpression, Type> parameters) {
			WriteNewLine();
			WriteAccessModifier(accessModifier);
			String methodModifierString = GetMethodModifierString(methodModifier);
			if (!String.IsNullOrEmpty(methodModifierString)) {
				Write(methodModifierString);
				Write(" ");
			}
			Write(GetReturnType(returnType));
			Write(" ");
			Write(GetMethodName(name));
			Write("(");
			WriteParametersDeclaration(parameters);
			Write(")");
			StartBlock();
		}

		public void WriteAssignment(AssignableExpression variable, ValueExpression value) {
			WriteAssignment(variable, AssignmentOperator.ASSIGN, value);
		}

		/// <summary>
		/// A compound operator is cast to NnaryOperator and its symbol put before "=", e.g. ADD
		/// gives "x += y". This needs each compound AssignmentOperator to share its numeric value
		/// with the matching NnaryOperator.
		/// </summary>
		public void WriteAssignment(AssignableExpression variable, AssignmentOperator oprtr, ValueExpression value) {
			WriteNewLine();
			WriteSpecificExpression(variable);
			Write(" ");
			if (oprtr != AssignmentOperator.ASSIGN) {
				Write(GetOperatorString((NnaryOperator) oprtr));
			}
			Write("=");
			Write(" ");
			WriteSpecificExpression(value);
			Write(";");
		}

		/// <summary>
		/// Wraps any expression as a statement on its own line.
		/// </summary>
		public void WriteExpression(Expression expression) {
			WriteNewLine();
			WriteSpecificExpression(expression);
			Write(";");
		}

		public void WriteField(Type type, StringExpression name) {
			WriteField(AccessModifier.None, type, name, null);
		}

		public void WriteField(AccessModifier modifier, Type type, StringExpression name) {
			WriteField(modifier, type, name, null);
		}

		/// <summary>
		/// A null initializer leaves only "type name;".
		/// </summary>
		public void WriteField(AccessModifier accessModifier, Type type, StringExpression name, ValueExpression initializer) {
			WriteNewLine();
			WriteAccessModifier(accessModifier);
			WriteInnerVariableDeclaration(type, name);
			WriteInitializer(initializer);
			Write(";");
		}

		/// <summary>
		/// Closes the open if block and opens an else block at the same indentation level.
		/// </summary>
		public void WriteIfElse() {
			EndBlock();
			Write("else");
			StartBlock();
		}

		/// <summary>
		/// Like WriteIfElse, but the new block is guarded by the given condition.
		/// </summary>
		public void WriteIfElseIf(LogicalExpression condition) {
			EndBlock();
			Write("else if(");
			WriteSpecificExpression(condition);
			Write(")");
			StartBlock();
		}

		public void WriteIfStart(LogicalExpression expression) {
			WriteNewLine();
			Write("if(");
			WriteSpecificExpression(expression);
			Write(")");
			StartBlock();
		}

		/// <summary>
		/// Resets the column, flushes the buffered line and writes the line break. The prefix then
		/// goes through Write so its tabs count four columns each. The very first call puts an
		/// empty line at the start of the output.
		/// </summary>
		public void WriteNewLine() {
			LineColumn = 0;
			Writer.Write(LineWriter.ToString());
			LineWriter.Clear();
			Writer.WriteLine();
			Write(PrefixWhitespace);
		}

		public void WriteReturn() {
			WriteReturn(null);
		}

		/// <summary>
		/// With null, only the keyword and the semicolon are written.
		/// </summary>
		public void WriteReturn(ValueExpression returnValue) {
			WriteNewLine();
			Write("return ");
			if (returnValue != null) {
				WriteSpecificExpression(returnValue);
			}
			Write(";");
		}

		public void WriteVariableDeclaration(Type type, StringExpression name) {
			WriteVariableDeclaration(type, name, null);
		}

		/// <summary>
		/// Same as a field declaration but never takes an access modifier.
		/// </summary>
		public void WriteVariableDeclaration(Type type, StringExpression name, ValueExpression initializer) {
			WriteNewLine();
			WriteInnerVariableDeclaration(type, name);
			WriteInitializer(initializer);
			Write(";");
		}

		/* Abstract */

		public abstract ValueExpression CreateArraySize(ValueExpression array);

		/// <summary>
		/// Subclasses return an expression for the element count in their target language.
		/// </summary>
		public abstract ValueExpression CreateListSize(ValueExpression list);

		public abstract void WriteProperty(AccessModifier modifier, Type type, StringExpression name, StringExpression field);

		/// <summary>
		/// Called after any invoker and "." have been written for a GetPropertyExpression.
		/// </summary>
		protected abstract void WriteGetProperty(StringExpression name);

		/// <summary>
		/// Called after the invoker for a SetPropertyExpression; the subclass decides how the value
		/// is assigned.
		/// </summary>
		protected abstract void WriteSetProperty(StringExpression name, ValueExpression value);

		/* Protected */

		protected string GetAccessModifierString(AccessModifier accessModifier) {
			// Uses the enum member's name in lower case.
			return accessModifier.ToString().ToLower();
		}

		/// <summary>
		/// Reflection names generic types with a backtick and arity, e.g. "List`1"; everything from
		/// the backtick on is dropped, giving "List". A name without a backtick makes IndexOf
		/// return -1, and Remove then throws.
		/// </summary>
		protected virtual string GetGenericTypeString(Type type) {
			String genericTypeString = type.Name;
			int indexOf = genericTypeString.IndexOf("`");
			genericTypeString = genericTypeString.Remove(indexOf, genericTypeString.Length - indexOf);
			return genericTypeString;
		}

		/// <summary>
		/// None maps to an empty string so StartMethod can skip both the modifier and its trailing
		/// space.
		/// </summary>
		protected virtual string GetMethodModifierString(MethodModifier methodModifer) {
			if (methodModifer == MethodModifier.None) {
				return "";
			} else {
				return methodModifer.ToString().ToLower();
			}
		}

		/// <summary>
		/// Hook applied to declared and called method names, including the "new T" name built for
		/// constructors.
		/// </summary>
		protected virtual string GetMethodName(string name) {
			return name;
		}

		/// <summary>
		/// The NOT_ variants map to the opposite comparison, e.g. NOT_GREATER_THEN gives "&lt;=".
		/// Any other value throws.
		/// </summary>
		protected virtual string GetOperatorString(LogicalBinaryOperator logicalBinaryOperator) {
			switch (logicalBinaryOperator) {
				case LogicalBinaryOperator.EQUAL:
					return "==";
				case LogicalBinaryOperator.GREATER_THEN:
					return ">";
				case LogicalBinaryOperator.LESS_THEN:
					return "<";
				case LogicalBinaryOperator.NOT_EQUAL:
					return "!=";
				case LogicalBinaryOperator.NOT_GREATER_THEN:
					return "<=";
				case LogicalBinaryOperator.NOT_LESS_THEN:
					return ">=";
				default:
					throw new Exception();
			}
		}

		/// <summary>
		/// Recursive. For example, Dictionary&lt;string, int[]&gt; renders as
		/// "Dictionary&lt;String, int[]&gt;": the generic name is stripped, int[] goes through the
		/// array branch and Int32 becomes "int". String is not in the alias list, so it keeps its
		/// Type.Name. Other non-generic types also use Type.Name, without a namespace.
		/// </summary>
		protected virtual string GetTypeString(Type type) {
			if (type.IsGenericType) {
				StringBuilder stringBuilder = new StringBuilder();
				string genericTypeString = GetGenericTypeString(type);
				stringBuilder.Append(genericTypeString);
				stringBuilder.Append("<");
				foreach (var item in type.GetGenericArguments().IndexedEnumerable()) {
					stringBuilder.Append(GetTypeString(item.Value));
					if (!item.IsLast) {
						stringBuilder.Append(", ");
					}
				}
				stringBuilder.Append(">");
				return stringBuilder.ToString();
			} else if (type.IsArray) {
				return String.Format("{0}[]", GetTypeString(type.GetElementType()));
			} else {
				if (type == typeof(Int16)) {
					return "short";
				} else if (type == typeof(Int32)) {
					return "int";
				} else if (type == typeof(Int64)) {
					return "long";
				} else if (type == typeof(Single)) {
					return "float";
				} else if (type == typeof(Double)) {
					return "double";
				} else if (type == typeof(Char)) {
					return "char";
				} else if (type == typeof(Byte)) {
					return "byte";
				} else if (type == typeof(Boolean)) {
					return "bool";
				} else {
					return type.Name;
				}
			}
		}

		/// <summary>
		/// The tab is added after the brace, so the brace stays at the outer level and only the
		/// block's contents indent.
		/// </summary>
		protected void StartBlock() {
			if (!StartBlockBracketsInNewLine) {
				Write(" {");
			} else {
				WriteNewLine();
				Write("{");
			}
			PrefixWhitespace += "\t";
		}

		/// <summary>
		/// Example: at column 148 with "abc" to write, 148 + 3 &gt; 150, so the buffered line
		/// splits after its last space. The text through that space is flushed, a continuation line
		/// gets one extra tab, the tail moves there, and then "abc" is appended. If the line has no
		/// space past index 0, no wrap happens and the line grows past the limit. The check counts
		/// tabs in str as one column each.
		/// </summary>
		protected void Write(string str) {
			if (LineColumn + str.Length > MAX_LINE_COLUMNS) {
				string currentLine = LineWriter.ToString();
				int lastWhiteSpace = currentLine.LastIndexOf(" ");
				if (lastWhiteSpace > 0) {
					string firstPart = currentLine.Substring(0, lastWhiteSpace + 1);
					LineWriter.Clear();
					LineWriter.Append(firstPart);
					WriteNewLine();
					Write("\t"); // already counts as a newline.
					// A trailing space leaves no tail to move. Otherwise the tail goes through
					// Write, so LineColumn counts it on the continued line.
					if (lastWhiteSpace < currentLine.Length - 1) {
						string secondPart = currentLine.Substring(lastWhiteSpace + 1);
						Write(secondPart);
					}
				}
			}
			// Update column counter
			int tabs = str.Count(X => X == '\t');
			// Tabs add TAB_SIZE columns each and other characters one, e.g. "\t\tx" adds 9.
			LineColumn += tabs * TAB_SIZE;
			LineColumn += str.Length - tabs;
			// Then write
			LineWriter.Append(str);
		}

		/// <summary>
		/// None writes nothing; any other value writes its lowered name and a space.
		/// </summary>
		protected void WriteAccessModifier(AccessModifier accessModifier) {
			if (accessModifier != AccessModifier.None) {
				Write(GetAccessModifierString(accessModifier));
				Write(" ");
			}
		}

		/// <summary>
		/// Writes only "Type name"; callers add the initializer, separator or semicolon.
		/// </summary>
		protected void WriteInnerVariableDeclaration(Type type, StringExpression name) { // Not to be used by expressions.
			Write(GetTypeString(type));
			Write(" ");
			WriteSpecificExpression(name);
		}

		/// <summary>
		/// The first matching type test wins, so a node matching several checks goes to the
		/// earliest branch. Any node type not listed throws.
		/// </summary>
		protected void WriteSpecificExpression(Expression e) {
			if (e is CastExpression) {
				WriteSpecificExpression((CastExpression) e);
			} else if (e is NnaryExpression) {
				WriteSpecificExpression((NnaryExpression) e);
			} else if (e is GetPropertyExpression) {
				WriteSpecificExpression((GetPropertyExpression) e);
			} else if (e is UnaryExpression) {
				WriteSpecificExpression((UnaryExpression) e);
			} else if (e is StringExpression) {
				WriteSpecificExpression((StringExpression) e);
			} else if (e is SetPropertyExpression) {
				WriteSpecificExpression((SetPropertyExpression) e);
			} else if (e is CallMethodExpression) {
				WriteSpecificExpression((CallMethodExpression) e);
			} else if (e is ConstructorExpression) {
				WriteSpecificExpression((ConstructorExpression) e);
			} else if (e is ArrayInitializationExpression) {
				WriteSpecificExpression((ArrayInitializationExpression) e);
			} else if (e is LogicalBinaryExpression) {
				WriteSpecificExpression((LogicalBinaryExpression) e);
			} else if(e is FieldAccessExpression) {
                WriteSpecificExpression((FieldAccessExpression) e);
            } else if(e is ArrayAccessExpression) {
                WriteSpecificExpression((ArrayAccessExpression) e);
            } else {
				throw new Exception();
			}
		}

		/* Private */

		private string GetOperatorString(NnaryOperator no) {
			// Also serves WriteAssignment for compound operators. An unmapped value throws.
			switch (no) {
				case NnaryOperator.ADD:
					return "+";
				case NnaryOperator.BIT_AND:
					return "&";
				case NnaryOperator.BIT_OR:
					return "|";
				case NnaryOperator.BIT_XOR:
					return "^";
				case NnaryOperator.DIV:
					return "/";
				case NnaryOperator.MOD:
					return "%";
				case NnaryOperator.MUL:
					return "*";
				case NnaryOperator.SHIFT_LEFT:
					return "<<";
				case NnaryOperator.SHIFT_RIGHT:
					return ">>";
				case NnaryOperator.SUB:
					return "-";
				case NnaryOperator.AND:
					return "&&";
				case NnaryOperator.OR:
					return "||";
				default:
					throw new Exception();
			}
		}

		private string GetOperatorString(UnaryOperator unaryOperator) {
			// Pre and post forms share one symbol; IsUnaryPostfixOperator decides which side of
			// the operand it goes on.
			switch (unaryOperator) {
				case UnaryOperator.COMPLEMENT:
					return "~";
				case UnaryOperator.DEC_PRE:
				case UnaryOperator.DEC_POS:
					return "--";
				case UnaryOperator.INC_PRE:
				case UnaryOperator.INC_POS:
					return "++";
				case UnaryOperator.NOT:
					return "!";
				default:
					throw new Exception();
			}
		}

		private string GetReturnType(Type returnType) {
			// A null return type is how callers request "void".
			if (returnType == null) {
				return "void";
			} else {
				return GetTypeString(returnType);
			}
		}

		private bool IsUnaryPostfixOperator(UnaryOperator unaryOperator) {
			// Only INC_POS and DEC_POS follow their operand; every other unary operator is written
			// before it.
			return unaryOperator == UnaryOperator.INC_POS || unaryOperator == UnaryOperator.DEC_POS;
		}

		private void WriteInitializer(ValueExpression initializer) {
			// Null means the declaration has no " = value" part.
			if (initializer != null) {
				Write(" = ");
				WriteSpecificExpression(initializer);
			}
		}

		private void WriteInvoker(ValueExpression invoker) {
			// A null invoker leaves the member unqualified; otherwise "invoker." comes first.
			if (invoker != null) {
				WriteSpecificExpression(invoker);
				Write(".");
			}
		}

		private void WriteParametersCall(ValueExpression[] parameters) {
			// Comma-separated argument list with no surrounding brackets; callers add "()" or
			// "{}".
			foreach (var item in parameters.IndexedEnumerable()) {
				WriteSpecificExpression(item.Value);
				if (!item.IsLast) {
					Write(", ");
				}
			}
		}

		private void WriteParametersDeclaration(IDictionary<StringExpression, Type> parameters) {
			// Each key is the parameter name and each value its type, written as "Type name" in
			// the dictionary's enumeration order.
			if (parameters != null) {
				foreach (var item in parameters.IndexedEnumerable()) {
					Write(GetTypeString(item.Value.Value));
					Write(" ");
					WriteSpecificExpression(item.Value.Key);
					if (!item.IsLast) {
						Write(", ");
					}
				}
			}
		}

		private void WriteSpecificExpression(LogicalBinaryExpression lbe) {
			// Never adds brackets; nested operands appear as their own renderers produce them.
			WriteSpecificExpression(lbe.Operand1);
			Write(" ");
			Write(GetOperatorString(lbe.Operator));
			Write(" ");
			WriteSpecificExpression(lbe.Operand2);
		}

		private void WriteSpecificExpression(CastExpression ce) {
			// Produces e.g. "(int)x"; the value gets brackets only if its own renderer adds them.
			Write("(");
			Write(GetTypeString(ce.Type));
			Write(")");
			WriteSpecificExpression(ce.Value);
		}

		// e0 + e1 - e2 * e3
		private void WriteSpecificExpression(NnaryExpression ne) {
			// Operands must hold one more entry than Operators. They are joined left to right with
			// no precedence handling, e.g. operands a, b, c with ADD, MUL give "a + b * c".
			// Brackets surround the whole chain only when AddBrackets is set.
			if (ne.AddBrackets) {
				Write("(");
			}
			for (int i = 0; i < ne.Operators.Count; i++) {
				WriteSpecificExpression(ne.Operands[i]);
				Write(" ");
				Write(GetOperatorString(ne.Operators[i]));
				Write(" ");
			}
			WriteSpecificExpression(ne.Operands[ne.Operands.Count - 1]);
			if (ne.AddBrackets) {
				Write(")");
			}
		}

		private void WriteSpecificExpression(UnaryExpression ue) {
			// Example: INC_POS on x with AddBrackets gives "(x)++"; COMPLEMENT without brackets
			// gives "~x".
			bool isPostFix = IsUnaryPostfixOperator(ue.Operator);
			string operatorString = GetOperatorString(ue.Operator);
			if (!isPostFix) {
				Write(operatorString);
			}
			if (ue.AddBrackets) {
				Write("(");
			}
			WriteSpecificExpression(ue.Operand);
			if (ue.AddBrackets) {
				Write(")");
			}
			if (isPostFix) {
				Write(operatorString);
			}
		}

		private void WriteSpecificExpression(ArrayAccessExpression aae) {
			// Renders "array[index]" with each part written by its own renderer.
			WriteSpecificExpression(aae.Array);
			Write("[");
			WriteSpecificExpression(aae.Index);
			Write("]");
		}

		private void WriteSpecificExpression(ArrayInitializationExpression aie) {
			// The element type comes from ArrayType, so int[] with size 3 gives "new int[3]". With
			// parameters and no size it gives "new int[]{1, 2}".
			Write("new ");
			Write(GetTypeString(aie.ArrayType.GetElementType()));
			Write("[");
			if (aie.Size != null) {
				WriteSpecificExpression(aie.Size);
			}
			Write("]");
			if (aie.Parameters != null) {
				Write("{");
				WriteParametersCall(aie.Parameters);
				Write("}");
			}
		}

		private void WriteSpecificExpression(ConstructorExpression ce) {
			// Reuses call rendering with the name "new T", so the constructor arguments are
			// written exactly like method arguments.
			WriteSpecificExpression(new CallMethodExpression(String.Format("new {0}", GetTypeString(ce.Type)), ce.Parameters));
		}

		private void WriteSpecificExpression(StringExpression se) {
			// Written verbatim, with no quoting or escaping.
			Write(se.TheStringExpression);
		}

        private void WriteSpecificExpression(FieldAccessExpression fe) {
            // Writes "invoker.field", or just the field when there is no invoker.
            WriteInvoker(fe.Invoker);
            WriteSpecificExpression(fe.Field);
        }

		private void WriteSpecificExpression(GetPropertyExpression pge) {
			WriteInvoker(pge.Invoker);
			WriteGetProperty(pge.Name);
		}

		private void WriteSpecificExpression(SetPropertyExpression pse) {
			WriteInvoker(pse.Invoker);
			WriteSetProperty(pse.Name, pse.Value);
		}

		private void WriteSpecificExpression(CallMethodExpression mce) {
			// Produces "invoker.Name(args)". A null Parameters array gives "()".
			WriteInvoker(mce.Invoker);
			Write(GetMethodName(mce.Name));
			Write("(");
			if (mce.Parameters != null) {
				WriteParametersCall(mce.Parameters);
			}
			Write(")");
		}
	}
}
