/*
 * Checks that CSharpCodeWriter and JavaCodeWriter turn the same CodeWriter calls and expression
 * trees into the expected source text. Each test hands a callback to CSharp or Java. Those build a
 * writer over a fresh MemoryStream and pass it to Render, which runs the callback, closes the
 * writer and returns the bytes as text. Expected strings are compared whole, so any change in
 * spacing, brace placement or indentation fails a test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Utilities;
using Utilities.Expressions;
using Xunit;

namespace Tests
{
	public class CodeWriterTests
	{
		static string Render(CodeWriter writer, MemoryStream stream, Action<CodeWriter> write)
		{
			write(writer);
			// The text is read only after Close, and MemoryStream.ToArray still returns its bytes
			// once a stream is closed.
			writer.Close();
			// Normalizes line endings to "\n" so the result does not depend on Environment.NewLine
			// when compared with the verbatim expectations.
			return Encoding.UTF8.GetString(stream.ToArray()).Replace(Environment.NewLine, "\n");
		}

		static string CSharp(Action<CodeWriter> write)
		{
			var stream = new MemoryStream();
			return Render(new CSharpCodeWriter(stream), stream, write);
		}

		static string Java(Action<CodeWriter> write)
		{
			var stream = new MemoryStream();
			// These maps make the Java writer print Uri as URI and calls to Describe as toString,
			// as the Java expectation for WriteSample shows.
			var types = new Dictionary<Type, string> { { typeof(Uri), "URI" } };
			var methods = new Dictionary<string, string> { { "Describe", "toString" } };
			return Render(new JavaCodeWriter(stream, types, methods), stream, write);
		}

		/// <summary>
		/// Issues one call of many different kinds, so both language tests render the same
		/// structure. Each Start call and WriteIfStart is paired with exactly one EndBlock, while
		/// WriteIfElseIf and WriteIfElse continue the open if chain.
		/// </summary>
		static void WriteSample(CodeWriter w)
		{
			var count = new StringExpression("m_count");
			var items = new StringExpression("m_items");
			var start = new StringExpression("start");
			var item = new StringExpression("item");
			var total = new StringExpression("total");
			var i = new StringExpression("i");
			var obj = new StringExpression("obj");
			var args = new StringExpression("args");

			w.WriteEnum(AccessModifier.Public, "Color", "Red", "Green");
			w.StartClass(AccessModifier.Public, "Counter");
			w.WriteField(AccessModifier.Private, typeof(int), count);
			w.WriteField(AccessModifier.Private, typeof(List<int>), items, new ConstructorExpression(typeof(List<int>)));
			w.WriteProperty(AccessModifier.Public, typeof(bool), new StringExpression("Done"), new StringExpression("m_done"));
			// Parameters come as a map from name expression to type; here it renders as "int
			// start".
			w.StartConstructor(AccessModifier.Public, "Counter", new Dictionary<StringExpression, Type> { { start, typeof(int) } });
			w.WriteAssignment(count, start);
			w.EndBlock();
			w.StartMethod(AccessModifier.Public, MethodModifier.Override, typeof(int), "Sum",
				new Dictionary<StringExpression, Type> { { obj, typeof(Uri) }, { args, typeof(string[]) } });
			w.WriteVariableDeclaration(typeof(int), total, new StringExpression("0"));
			w.StartForEachLoop(typeof(int), item, items);
			w.WriteIfStart(new LogicalBinaryExpression(obj, LogicalBinaryOperator.IS, new StringExpression("Counter")));
			w.WriteReturn(total);
			// CreateArraySize gives the language's array length: args.Length in C# and args.length
			// in Java.
			w.WriteIfElseIf(new LogicalBinaryExpression(item, LogicalBinaryOperator.EQUAL, w.CreateArraySize(args)));
			w.WriteExpression(new CallMethodExpression(obj, "GetType"));
			w.WriteIfElse();
			w.WriteAssignment(total, AssignmentOperator.ADD, item);
			// This EndBlock closes the whole if / else if / else chain, and the next one closes
			// the foreach.
			w.EndBlock();
			w.EndBlock();
			// CreateListSize renders as m_items.Count in C# and m_items.size() in Java.
			w.StartForLoop(typeof(int), i, new StringExpression("0"),
				new LogicalBinaryExpression(i, LogicalBinaryOperator.LESS_THEN, w.CreateListSize(items)),
				new ValueUnaryExpression(ValueUnaryOperator.INC_POS, i));
			w.WriteVariableDeclaration(typeof(DateTime), new StringExpression("when"));
			// A SetPropertyExpression without a target prints a plain assignment in C# but a
			// setDone(...) call with this.getDone() in Java.
			w.WriteExpression(new SetPropertyExpression(new StringExpression("Done"), new GetPropertyExpression(StringExpression.THIS, new StringExpression("Done"))));
			w.EndBlock();
			// A call without a target keeps the bare name, which the Java method map turns into
			// toString.
			w.WriteReturn(new CallMethodExpression("Describe"));
			w.EndBlock();
			w.StartMethod(AccessModifier.Protected, "Reset");
			// With no value the writer prints "return ;", space included.
			w.WriteReturn();
			w.EndBlock();
			w.EndBlock();
		}

		[Fact]
		public void CSharpCodeWriterWritesEachKindOfStatement()
		{
			// Property Done expands into get and set blocks, with the setter assigning value; each
			// line is tab-indented by its nesting depth.
			Assert.Equal(@"
public enum Color
{
	Red, Green
}
public class Counter
{
	private int m_count;
	private List<int> m_items = new List<int>();
	public bool Done
	{
		get
		{
			return m_done;
		}
		set
		{
			m_done = value;
		}
	}
	public Counter(int start)
	{
		m_count = start;
	}
	public override int Sum(Uri obj, String[] args)
	{
		int total = 0;
		foreach(int item in m_items)
		{
			if(obj is Counter)
			{
				return total;
			}else if(item == args.Length)
			{
				obj.GetType();
			}else
			{
				total += item;
			}
		}
		for(int i = 0; i < m_items.Count; i++)
		{
			DateTime when;
			Done = this.Done;
		}
		return Describe();
	}
	protected void Reset()
	{
		return ;
	}
}", CSharp(WriteSample));
		}

		[Fact]
		public void JavaCodeWriterWritesEachKindOfStatementInJava()
		{
			// Java output keeps opening braces on the same line, drops override, lowercases method
			// names and splits Done into getDone and setDone.
			Assert.Equal(@"
public enum Color {
	Red, Green
}
public class Counter {
	private int m_count;
	private ArrayList<int> m_items = new ArrayList<int>();
	public boolean getDone() {
		return m_done;
	}
	public void setDone(boolean value) {
		m_done = value;
	}
	public Counter(int start) {
		m_count = start;
	}
	public int sum(URI obj, String[] args) {
		int total = 0;
		for(int item : m_items) {
			if(obj instanceof Counter) {
				return total;
			}else if(item == args.length) {
				obj.getClass();
			}else {
				total += item;
			}
		}
		for(int i = 0; i < m_items.size(); i++) {
			Date when;
			setDone(this.getDone());
		}
		return toString();
	}
	protected void reset() {
		return ;
	}
}", Java(WriteSample));
		}

		[Fact]
		public void ExpressionsAreRenderedAsSource()
		{
			var a = new StringExpression("a");
			var b = new StringExpression("b");
			// Each Add appends an operand followed by its operator, and the final Add without an
			// operator ends the chain, giving a + b * c.
			var sum = new ValueNnaryExpression();
			sum.Add(a, ValueNnaryOperator.ADD);
			sum.Add(b, ValueNnaryOperator.MUL);
			sum.Add(new StringExpression("c"));
			// The true argument wraps the output in parentheses, as in ~(a - b) and (a || b); sum
			// is built without it and gets none.
			var difference = new ValueNnaryExpression(true);
			difference.Add(a, ValueNnaryOperator.SUB);
			difference.Add(b);
			var either = new LogicalNnaryExpression(true);
			either.Add(a, LogicalNnaryOperator.OR);
			either.Add(b);
			var both = new LogicalNnaryExpression();
			both.Add(either, LogicalNnaryOperator.AND);
			// NotExpression with false prints !a bare, while the default form below prints
			// !(a.Run(b, null)).
			both.Add(new NotExpression(a, false));
			// With one argument ArrayInitializationExpression prints a sized array, new int[a];
			// with a null size followed by elements it prints an initializer list.
			var expressions = new Expression[]
			{
				new CastExpression(typeof(long), sum),
				new ValueUnaryExpression(ValueUnaryOperator.COMPLEMENT, difference),
				new ValueUnaryExpression(ValueUnaryOperator.DEC_PRE, a),
				new ValueUnaryExpression(ValueUnaryOperator.DEC_POS, a),
				both,
				new NotExpression(new CallMethodExpression(a, "Run", b, StringExpression.NULL)),
				new CallMethodExpression("Run"),
				new ConstructorExpression(typeof(Dictionary<int, string>), a),
				new ArrayInitializationExpression(typeof(int[]), a),
				new ArrayInitializationExpression(typeof(int[]), null, a, b),
				new ArrayAccessExpression(a, b),
				new FieldAccessExpression(a, b),
				new FieldAccessExpression(b),
				new SetPropertyExpression(a, new StringExpression("Name"), new GetPropertyExpression(b, new StringExpression("Name"))),
			};
			// Each expression becomes its own statement ending in a semicolon, and string as a
			// generic argument prints as String.
			Assert.Equal(@"
(long)a + b * c;
~(a - b);
--a;
a--;
(a || b) && !a;
!(a.Run(b, null));
Run();
new Dictionary<int, String>(a);
new int[a];
new int[]{a, b};
a[b];
a.b;
b;
a.Name = b.Name;", CSharp(w => Array.ForEach(expressions, w.WriteExpression)));
		}

		[Fact]
		public void ComparisonsAndCompoundAssignmentsUseTheirOperators()
		{
			var a = new StringExpression("a");
			var b = new StringExpression("b");
			string code = CSharp(w =>
			{
				// Enum.GetValues returns members in order of their underlying values, so the
				// expected text fixes both the order and the full member set of each enum.
				foreach (LogicalBinaryOperator comparison in Enum.GetValues(typeof(LogicalBinaryOperator)))
				{
					w.WriteExpression(new LogicalBinaryExpression(a, comparison, b));
				}
				foreach (AssignmentOperator assignment in Enum.GetValues(typeof(AssignmentOperator)))
				{
					w.WriteAssignment(a, assignment, b);
				}
			});
			Assert.Equal(@"
a < b;
a > b;
a == b;
a <= b;
a >= b;
a != b;
a is b;
a += b;
a -= b;
a *= b;
a /= b;
a %= b;
a ^= b;
a &= b;
a |= b;
a <<= b;
a >>= b;
a = b;", code);
		}

		[Fact]
		public void GenericAndArrayTypesAreNamedAsInEachLanguage()
		{
			Action<CodeWriter> declare = w =>
			{
				// string prints as String in both languages; Java also maps List to ArrayList,
				// IList to List and bool to boolean, while int[] stays as it is.
				w.WriteVariableDeclaration(typeof(Dictionary<string, List<int[]>>), new StringExpression("map"));
				w.WriteVariableDeclaration(typeof(IList<bool>), new StringExpression("flags"));
			};
			Assert.Equal(@"
Dictionary<String, List<int[]>> map;
IList<bool> flags;", CSharp(declare));
			Assert.Equal(@"
Dictionary<String, ArrayList<int[]>> map;
List<boolean> flags;", Java(declare));
		}

		/// <summary>
		/// Implements ValueExpression but is a type the writer has no rendering for, used to reach
		/// its error path.
		/// </summary>
		class UnknownExpression : ValueExpression
		{
		}

		[Fact]
		public void MisuseThrows()
		{
			var writer = new CSharpCodeWriter(new MemoryStream());
			Assert.Throws<ArgumentOutOfRangeException>(() => writer.EndBlock());
			// Assert.Throws<Exception> passes only for exactly Exception, not for a subclass of
			// it.
			Assert.Throws<Exception>(() => writer.WriteExpression(new UnknownExpression()));
		}

		[Fact]
		public void LongLinesWrapWithinTheColumnLimit()
		{
			// 61 names of 21 or 22 characters joined by " + " make 1512 characters on one line,
			// far past the 150-column limit, so the writer must wrap.
			var operands = Enumerable.Range(0, 61).Select(i => "someLongVariableName" + i).ToList();
			var sum = new ValueNnaryExpression();
			foreach (string operand in operands.Take(60))
			{
				sum.Add(new StringExpression(operand), ValueNnaryOperator.ADD);
			}
			sum.Add(new StringExpression(operands[60]));

			string code = CSharp(w =>
			{
				w.StartMethod(typeof(int), "Sum");
				w.WriteReturn(sum);
				w.EndBlock();
			});

			string[] lines = code.Split('\n');
			Assert.All(lines, line => Assert.True(line.Replace("\t", "    ").Length <= 150, line));
			// Removing all whitespace confirms that wrapping lost, added and reordered nothing.
			string joined = string.Concat(code.Where(c => !char.IsWhiteSpace(c)));
			Assert.Contains("return" + string.Join("+", operands) + ";", joined);
		}
	}
}
