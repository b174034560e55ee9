/*
 * Plugs Java syntax into the shared CodeWriter: foreach becomes "for" with a colon, braces stay on
 * the same line, array size reads the length field and list size calls size(). Type and method
 * names pass through lookup tables with a few defaults. Other method names get a lower-case first
 * letter. Properties become getX/setX method pairs, and property reads and writes become calls to
 * them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Utilities.Expressions;
using Utilities;

namespace Utilities
{
	public class JavaCodeWriter : CodeWriter
	{
		private IDictionary<Type, string> TypeConverter { get; set; }
		private IDictionary<string, string> MethodConverter { get; set; }

		protected override string ForEachSeparator{get{return ":";}}
		protected override bool StartBlockBracketsInNewLine {get{return false;}}
		public override string ForEachName{get{return "for";}}

		public JavaCodeWriter(Stream stream, IDictionary<Type, string> typeConverter, IDictionary<string, string> methodConverter)
			: base(stream)
		{
			TypeConverter = typeConverter;
			MethodConverter = methodConverter;

			// Caller-supplied tables are used as given and are only topped up with the defaults
			// they lack, so a caller's own mapping for bool wins over "boolean". A null table is
			// replaced by a new one. The defaults are added into the caller's dictionary object
			// itself.
			if(TypeConverter == null)
			{
				TypeConverter = new Dictionary<Type, string>();
			}
			if(!TypeConverter.ContainsKey(typeof(bool)))
			{
				TypeConverter.Add(typeof(bool),"boolean");
			}
			if(!TypeConverter.ContainsKey(typeof(DateTime)))
			{
				TypeConverter.Add(typeof(DateTime),"Date");
			}
			if(!TypeConverter.ContainsKey(typeof(Type)))
			{
				TypeConverter.Add(typeof(Type),"Class");
			}
			if(MethodConverter == null)
			{
				MethodConverter = new Dictionary<string, string>();
			}
			if(!MethodConverter.ContainsKey("GetHashCode"))
			{
				MethodConverter.Add("GetHashCode","hashCode");
			}
			if(!MethodConverter.ContainsKey("GetType"))
			{
				MethodConverter.Add("GetType","getClass");
			}
		}

		public override ValueExpression CreateArraySize(ValueExpression array)
		{
			return new FieldAccessExpression(array,new StringExpression("length"));
		}
		public override ValueExpression CreateListSize(ValueExpression list)
		{
			return new CallMethodExpression(list,"size");
		}

		public override void WriteProperty(AccessModifier modifier, Type type, StringExpression name, StringExpression field)
		{
			// The getter is a method named get plus the property name that returns the field;
			// property Size gives getSize.
			StartMethod(modifier, type, string.Format("get{0}", name.TheStringExpression));
			WriteReturn(field);
			EndBlock();

			// The setter takes one parameter named value of the property's type and assigns it to
			// the field.
			var parameters = new Dictionary<StringExpression, Type>();
			var value = new StringExpression("value");
			parameters.Add(value,type);

			StartMethod(modifier,string.Format("set{0}", name.TheStringExpression), parameters);
			WriteAssignment(field,value);
			EndBlock();
		}

		protected override string GetGenericTypeString(Type type)
		{
			var result = base.GetGenericTypeString(type);
			// Collection names are mapped to Java's: concrete List becomes ArrayList and the IList
			// interface becomes List.
			if(result == "List")
			{
				return "ArrayList";
			}
			else if(result == "IList")
			{
				return "List";
			}
			return result;
		}
		protected override string GetMethodModifierString(MethodModifier methodModifier)
		{
			// Java has no override keyword, so Override writes nothing.
			if(methodModifier == MethodModifier.Override)
			{
				return "";
			}
			return base.GetMethodModifierString(methodModifier);
		}

		protected override string GetMethodName(string name)
		{
			if(MethodConverter != null && MethodConverter.ContainsKey(name))
			{
				return MethodConverter[name];
			}
			// ToString becomes toString; the name must be non-empty, since Substring(0,1) throws
			// on an empty string.
			return name.Substring(0,1).ToLower() + name.Substring(1);
		}
		protected override string GetOperatorString(LogicalBinaryOperator lbo)
		{
			if(lbo == LogicalBinaryOperator.IS)
			{
				return "instanceof";
			}
			return base.GetOperatorString(lbo);
		}

		protected override string GetTypeString(Type type)
		{
			if(TypeConverter != null && TypeConverter.ContainsKey(type))
			{
				return TypeConverter[type];
			}
			return base.GetTypeString(type);
		}

		protected override void WriteGetProperty(StringExpression name)
		{WriteSpecificExpression(new CallMethodExpression(string.Format("get{0}", name.TheStringExpression)));}
		protected override void WriteSetProperty(StringExpression name, ValueExpression value)
		{
			WriteSpecificExpression(new CallMethodExpression(string.Format("set{0}", name.TheStringExpression),value));
		}
	}
}
