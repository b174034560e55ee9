/*
 * Generates Java and C# source text by reflecting over the sample types MyEnum, MyChildObject and
 * MyObject. Main feeds each type to helper methods, and each helper emits one construct through a
 * CodeWriter. Only the Java output gets the enum and class declarations, while both outputs get
 * Equals, GetHashCode, Serialize and Deserialize. Serialize and Deserialize walk GetProperties in
 * the same order, so a field's read position matches its write position. Lists are prefixed with
 * an int count, and Java strings with an int length. Small helpers pick reader and writer method
 * names for each target language.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Utilities;
using Utilities.Expressions;

namespace UtilitiesProgrammersGUI
{
    class Program
    {
        /// <summary>
        /// Each writer is handed the helpers in a fixed sequence: enum, then classes, then Equals,
        /// GetHashCode, Serialize and Deserialize. Within each kind, MyChildObject comes before
        /// MyObject.
        /// </summary>
        static void Main(string[] args)
        {
            Stream javaStream, csharpStream;
            CodeWriter javaCodeWriter, csharpCodeWriter;
            IDictionary<Type, string> simpleSerializationMap;

            // FileMode.Create makes each file new or overwrites an existing one on every run.
            javaStream = new FileStream(@"c:\java.txt", FileMode.Create);
            csharpStream = new FileStream(@"c:\csharp.txt", FileMode.Create);

            // Pairs the BinaryWriter and BinaryReader types, which Serialize and Deserialize use
            // as parameter types, with the Java stream class names DataOutputStream and
            // DataInputStream. The map goes only to the Java writer.
            simpleSerializationMap = new Dictionary<Type, string>();
            simpleSerializationMap.Add(typeof(BinaryWriter), "DataOutputStream");
            simpleSerializationMap.Add(typeof(BinaryReader), "DataInputStream");

            javaCodeWriter = new JavaCodeWriter(javaStream, simpleSerializationMap, null);
            csharpCodeWriter = new CSharpCodeWriter(csharpStream);

            // Only the Java writer gets enum and class declarations; the C# output below receives
            // only methods.
            WriteEnum(javaCodeWriter, typeof(MyEnum));

            WriteClass(javaCodeWriter, typeof(MyChildObject));
            WriteClass(javaCodeWriter, typeof(MyObject));

            WriteEquals(javaCodeWriter, typeof(MyChildObject));
            WriteEquals(javaCodeWriter, typeof(MyObject));

            WriteEquals(csharpCodeWriter, typeof(MyChildObject));
            WriteEquals(csharpCodeWriter, typeof(MyObject));

            WriteGetHashCode(javaCodeWriter, typeof(MyChildObject));
            WriteGetHashCode(javaCodeWriter, typeof(MyObject));

            WriteGetHashCode(csharpCodeWriter, typeof(MyChildObject));
            WriteGetHashCode(csharpCodeWriter, typeof(MyObject));

            WriteSerialization(javaCodeWriter, typeof(MyChildObject));
            WriteSerialization(javaCodeWriter, typeof(MyObject));

            WriteSerialization(csharpCodeWriter, typeof(MyChildObject));
            WriteSerialization(csharpCodeWriter, typeof(MyObject));

            WriteDeserialization(javaCodeWriter, typeof(MyChildObject));
            WriteDeserialization(javaCodeWriter, typeof(MyObject));
            
            WriteDeserialization(csharpCodeWriter, typeof(MyChildObject));
            WriteDeserialization(csharpCodeWriter, typeof(MyObject));

            // Both writers are closed only after every helper has run.
            javaCodeWriter.Close();
            csharpCodeWriter.Close();
        }

        /// <summary>
        /// Passes only the enum's member names from GetEnumNames, so MyEnum gives A and B and no
        /// numeric values.
        /// </summary>
        static void WriteEnum(CodeWriter codeWriter, Type type)
        {
            codeWriter.WriteEnum(AccessModifier.Public, type.Name, type.GetEnumNames());
        }

        /// <summary>
        /// Emits a public class with one private m_ field per property, then a blank line, then one
        /// public property wrapping each field.
        /// </summary>
        static void WriteClass(CodeWriter codeWriter, Type type)
        {
            PropertyInfo[] props;
            PropertyInfo prop;
            Type propertyType;
            StringExpression fieldName;

            // Opens the class block that EndBlock closes at the end of this method.
            codeWriter.StartClass(AccessModifier.Public, type.Name);

            props = type.GetProperties();
            for (int i = 0; i < props.Length; i++)
            {
                prop = props[i];
                propertyType = prop.PropertyType;
                fieldName = GetFieldName(prop);
                // Primitives and enums get no initializer. Every other type, including string,
                // DateTime, List<long> and MyChildObject, gets a ConstructorExpression of its own
                // type as initializer.
                if (!(propertyType.IsPrimitive || propertyType.IsEnum))
                {
                    codeWriter.WriteField(AccessModifier.Private, propertyType, fieldName, new ConstructorExpression(propertyType));
                }
                else
                {
                    codeWriter.WriteField(AccessModifier.Private, propertyType, fieldName);
                }
            }

            codeWriter.WriteNewLine();

            // The second pass recomputes the field name with GetFieldName, so each property wraps
            // the field declared above. For example, MyField wraps m_MyField.
            props = type.GetProperties();
            for (int i = 0; i < props.Length; i++)
            {
                prop = props[i];
                propertyType = prop.PropertyType;
                fieldName = GetFieldName(prop);
                codeWriter.WriteProperty(AccessModifier.Public, propertyType, new StringExpression(prop.Name), fieldName);
            }

            codeWriter.EndBlock();
            codeWriter.WriteNewLine();
        }

        /// <summary>
        /// Emits Serialize(obj, writer), which writes each property of type through the writer in
        /// GetProperties order, and WriteDeserialization reads them back in that same order.
        /// </summary>
        static void WriteSerialization(CodeWriter codeWriter, Type type)
        {
            StringExpression objArgument = new StringExpression("obj");
            StringExpression writerArgument = new StringExpression("writer");
            // Parameter names become dictionary keys, so the two names obj and writer must differ.
            IDictionary<StringExpression, Type> parameters = new Dictionary<StringExpression, Type>();
            parameters.Add(objArgument, type);
            parameters.Add(writerArgument, typeof(BinaryWriter));
            codeWriter.StartMethod(AccessModifier.Public, "Serialize", parameters);
            PropertyInfo[] props;
            PropertyInfo prop;
            Type propertyType;
            string propertyName;
            GetPropertyExpression objProperty;
            ValueExpression size;
            Type enumerableItemType;

            props = type.GetProperties();
            for (int i = 0; i < props.Length; i++)
            {
                prop = props[i];
                propertyType = prop.PropertyType;
                propertyName = prop.Name;
                objProperty = new GetPropertyExpression(objArgument, new StringExpression(propertyName));
                // Collections are written as a count followed by each element, so the reader knows
                // how many items to read.
                if (IsGenericList(propertyType))
                {
                    size = codeWriter.CreateListSize(objProperty);
                    // The element type is the first generic argument, for example long for
                    // List<long>.
                    enumerableItemType = propertyType.GetGenericArguments()[0];
                    WriteEnumerableSerialization(codeWriter, writerArgument, size, enumerableItemType, objProperty);
                }
                else
                {
                    WritePropertySerialization(objProperty, propertyType, writerArgument, codeWriter);
                }
            }

            codeWriter.EndBlock();
        }

        /// <summary>
        /// Writes the element count with the write method for int, as the countOf&lt;Name&gt; read
        /// in deserialization expects, and then each element inside a foreach loop.
        /// </summary>
        static void WriteEnumerableSerialization(CodeWriter codeWriter, StringExpression writer, ValueExpression size, Type enumerableType, ValueExpression property)
        {
            StringExpression listObj;
            // For C# this is Write; for Java, GetJavaIOMethodSuffix maps int to Int, giving
            // WriteInt.
            string ioMethodName = GetWriteMethodName(codeWriter, typeof(int));

            codeWriter.WriteExpression(new CallMethodExpression(writer, ioMethodName, size));
            listObj = new StringExpression("listObj");
            // The loop variable is named listObj, and each element is serialized through it using
            // its element type.
            codeWriter.StartForEachLoop(enumerableType, listObj, property);
            WritePropertySerialization(listObj, enumerableType, writer, codeWriter);
            codeWriter.EndBlock();
        }

        /// <summary>
        /// Emits the statements that write one value. It calls itself for the Java string length,
        /// and for nested objects it calls a generated Serialize.
        /// </summary>
        static void WritePropertySerialization(ValueExpression property, Type type, StringExpression writer, CodeWriter codeWriter)
        {
            ValueExpression propertyLength;

            // Java strings are length-prefixed. For example, "abc" gives a write of 3 as an int,
            // then a writeBytes of the string.
            if (type == typeof(string) && codeWriter is JavaCodeWriter)
            {

                propertyLength = new CallMethodExpression(property, "length");
                WritePropertySerialization(propertyLength, typeof(int), writer, codeWriter);

                // A zero-length string writes only its length. This matches the lengthOf check on
                // the read side, which then skips reading bytes.
                codeWriter.WriteIfStart(new LogicalBinaryExpression(propertyLength, LogicalBinaryOperator.NOT_EQUAL, new StringExpression("0")));
                codeWriter.WriteExpression(new CallMethodExpression(writer, "writeBytes", property));
                codeWriter.EndBlock();
            }
            else
            {
                // Types in IsSimpleSerialization go out with one writer call. Any other type is
                // handed to a generated Serialize method for that type.
                if (IsSimpleSerialization(type))
                {
                    if (type.IsEnum)
                    {
                        // Enums are cast to int so they go out through the int write method; the
                        // read side reads an int and casts back.
                        property = new CastExpression(typeof(int), property);
                    }
                    else
                    {
                        if (type == typeof(DateTime))
                        {
                            // A DateTime is written as its Ticks property in C# and its Time
                            // property in Java. GetJavaIOMethodSuffix maps DateTime to Long, so
                            // Java uses WriteLong.
                            property = new GetPropertyExpression(property,
                                new StringExpression(codeWriter is CSharpCodeWriter ? "Ticks" : "Time"));
                        }
                    }
                    codeWriter.WriteExpression(new CallMethodExpression(writer, GetWriteMethodName(codeWriter, type), property));
                }
                else
                {
                    // Nested objects call Serialize(property, writer), which matches the Serialize
                    // method Main also generates for MyChildObject.
                    codeWriter.WriteExpression(new CallMethodExpression("Serialize", property, writer));
                }
            }


        }

        /// <summary>
        /// Emits Deserialize(obj, reader), which fills the existing obj property by property, in
        /// the same order Serialize wrote them.
        /// </summary>
        static void WriteDeserialization(CodeWriter codeWriter, Type type)
        {
            StringExpression objArgument = new StringExpression("obj");
            StringExpression readerArgument = new StringExpression("reader");
            IDictionary<StringExpression, Type> parameters = new Dictionary<StringExpression, Type>();
            parameters.Add(objArgument, type);
            parameters.Add(readerArgument, typeof(BinaryReader));
            codeWriter.StartMethod(AccessModifier.Public, "Deserialize", parameters);
            PropertyInfo[] props;
            PropertyInfo prop;
            Type propertyType;
            StringExpression propertyName;
            GetPropertyExpression objProperty;
            Type enumerableItemType;
            StringExpression readResult;
            ValueExpression propertyValue;

            props = type.GetProperties();
            for (int i = 0; i < props.Length; i++)
            {
                prop = props[i];
                propertyType = prop.PropertyType;
                propertyName = new StringExpression(prop.Name);
                objProperty = new GetPropertyExpression(objArgument, propertyName);

                // WriteEnumerableDeserialization leaves its for loop open. So the Add call must
                // come before this EndBlock, which closes that loop; Add lands inside the loop,
                // once per element.
                if (IsGenericList(propertyType))
                {
                    enumerableItemType = propertyType.GetGenericArguments()[0];
                    readResult = WriteEnumerableDeserialization(codeWriter, readerArgument, prop, propertyName, enumerableItemType);
                    codeWriter.WriteExpression(new CallMethodExpression(objProperty, "Add", readResult));
                    codeWriter.EndBlock();
                }
                else
                {
                    propertyValue = WriteFieldDeserialization(codeWriter, objProperty, readerArgument, propertyType, propertyName);

                    // A null result means the value was already read in place by a nested
                    // Deserialize call, so no setter is emitted.
                    if (propertyValue != null)
                    {
                        codeWriter.WriteExpression(new SetPropertyExpression(objArgument, propertyName,
                            propertyValue));
                    }
                }
            }

            codeWriter.EndBlock();
        }

        /// <summary>
        /// Emits the countOf&lt;Name&gt; read, then opens a for loop from 0 to that count and
        /// declares listObj inside it, then reads one element into it. The loop is left open and
        /// listObj is returned for the caller to add.
        /// </summary>
        static StringExpression WriteEnumerableDeserialization(CodeWriter codeWriter, StringExpression reader, PropertyInfo property,
            StringExpression propertyName, Type enumerableType)
        {
            StringExpression countVariable, iIndex, listObj;
            ValueExpression readResult;

            // For MyListField the count variable is countOfMyListField, read with ReadInt32 in C#
            // or ReadInt in Java.
            countVariable = new StringExpression(string.Format("countOf{0}", property.Name));
            codeWriter.WriteVariableDeclaration(typeof(int), countVariable,
                new CallMethodExpression(reader, GetReadMethodName(codeWriter, typeof(int))));

            iIndex = new StringExpression("i");
            codeWriter.StartForLoop(typeof(int), iIndex, new StringExpression("0"),
                new LogicalBinaryExpression(iIndex, LogicalBinaryOperator.LESS_THEN, countVariable),
                new ValueUnaryExpression(ValueUnaryOperator.INC_POS, iIndex));
            listObj = new StringExpression("listObj");
            // Value types and string get a bare declaration because the read result is assigned at
            // the next step. Other types get a new instance so a nested Deserialize can fill it.
            if (enumerableType.IsValueType || enumerableType == typeof(string))
            {
                codeWriter.WriteVariableDeclaration(enumerableType, listObj);
            }
            else
            {
                codeWriter.WriteVariableDeclaration(enumerableType, listObj, new ConstructorExpression(enumerableType));
            }

            // listObj is passed as the target object, so a nested element type is deserialized
            // into the instance just declared.
            readResult = WriteFieldDeserialization(codeWriter, listObj, reader, enumerableType, propertyName);
            if (readResult != null)
            {
                codeWriter.WriteAssignment(listObj, readResult);
            }
            return listObj;
        }

        /// <summary>
        /// Returns an expression that yields the read value, or null when the value was read by an
        /// emitted Deserialize statement. For Java strings it first emits several statements and
        /// then returns the name of the variable holding the result.
        /// </summary>
        static ValueExpression WriteFieldDeserialization(CodeWriter codeWriter, ValueExpression obj, StringExpression reader,
            Type type, StringExpression propertyName)
        {
            ValueExpression readResult = null;
            StringExpression sizeVariable;
            StringExpression stringVariable;
            StringExpression byteBuf;

            if (type == typeof(string) && codeWriter is JavaCodeWriter)
            {
                // The variable names include the property name, for example lengthOfMyChildField
                // and resultOfMyChildField, so each string property gets its own variables.
                sizeVariable = new StringExpression(string.Format("lengthOf{0}", propertyName.TheStringExpression));
                // The recursive call with type int returns the int read call, which serves as the
                // initializer for the length variable.
                codeWriter.WriteVariableDeclaration(typeof(int), sizeVariable, WriteFieldDeserialization(codeWriter, sizeVariable,
                    reader, typeof(int), propertyName));//Read the length of the string
                stringVariable = new StringExpression(string.Format("resultOf{0}", propertyName.TheStringExpression));
                // The result starts as an empty string literal, so a length of zero yields an
                // empty string without reading any bytes.
                codeWriter.WriteVariableDeclaration(typeof(string), stringVariable, new StringExpression("\"\"")); ;
                codeWriter.WriteIfStart(new LogicalBinaryExpression(sizeVariable, LogicalBinaryOperator.NOT_EQUAL, new StringExpression("0")));
                byteBuf = new StringExpression("bytes");
                // A byte array of the read length is filled by readFully from offset 0, and the
                // string is then constructed from those bytes.
                codeWriter.WriteVariableDeclaration(typeof(byte[]), byteBuf, new ArrayInitializationExpression(typeof(byte[]), sizeVariable));
                codeWriter.WriteExpression(new CallMethodExpression(reader, "readFully", byteBuf, new StringExpression("0"), sizeVariable));
                codeWriter.WriteAssignment(stringVariable, new ConstructorExpression(typeof(string), byteBuf));
                codeWriter.EndBlock();

                return stringVariable;
            }
            else
            {
                if (IsSimpleSerialization(type))
                {
                    if (type.IsEnum)
                    {
                        // Enums come back as an int read cast to the enum type: ReadInt32 in C#,
                        // ReadInt in Java.
                        readResult = new CastExpression(type, 
                            new CallMethodExpression(reader, GetReadMethodName(codeWriter, typeof(int))));
                    }
                    else
                    {
                        if (type == typeof(DateTime))
                        {
                            // DateTime is rebuilt by constructing it from a long read, which is
                            // ReadInt64 in C# and ReadLong in Java, mirroring the Ticks or Time
                            // value written.
                            readResult = new ConstructorExpression(typeof(DateTime), new CallMethodExpression(
                                reader, GetReadMethodName(codeWriter, typeof(long))));
                        }
                        else
                        {
                            // In C# the name is Read plus the .NET type name, for example
                            // ReadInt32 for int, ReadBoolean for bool and ReadString for string.
                            readResult = new CallMethodExpression(reader, GetReadMethodName(codeWriter, type));
                        }
                    }
                }
                else
                {
                    // Nested objects are read in place by calling Deserialize(obj, reader);
                    // readResult stays null, so the callers emit no assignment.
                    codeWriter.WriteExpression(new CallMethodExpression("Deserialize", obj, reader));
                }

                return readResult;
            }
        }

        /// <summary>
        /// Emits an Equals(object) override. It returns true for the same reference, false for null
        /// or a different type, and otherwise compares every property.
        /// </summary>
        static void WriteEquals(CodeWriter codeWriter, Type type)
        {
            StringExpression objArgument = new StringExpression("obj");
            IDictionary<StringExpression, Type> parameters = new Dictionary<StringExpression, Type>();
            parameters.Add(objArgument, typeof(object));
            codeWriter.StartMethod(AccessModifier.Public, MethodModifier.Override, typeof(bool), "Equals", parameters);
            // This reference check runs first, so comparing an object with itself returns true
            // without touching any property.
            LogicalBinaryExpression sameObjectExpression = new LogicalBinaryExpression(objArgument, LogicalBinaryOperator.EQUAL, StringExpression.THIS);
            codeWriter.WriteIfStart(sameObjectExpression);
            codeWriter.WriteReturn(StringExpression.TRUE);
            codeWriter.EndBlock();
            codeWriter.WriteNewLine();
            // The first term carries the OR operator and the last carries none, giving obj == null
            // OR NOT (obj is TypeName).
            LogicalNnaryExpression logicalExpression = new LogicalNnaryExpression();
            logicalExpression.Add(new LogicalBinaryExpression(objArgument, LogicalBinaryOperator.EQUAL, StringExpression.NULL), LogicalNnaryOperator.OR);
            logicalExpression.Add(new NotExpression(new LogicalBinaryExpression(objArgument, LogicalBinaryOperator.IS, new StringExpression(type.Name))));
            codeWriter.WriteIfStart(logicalExpression);
            codeWriter.WriteReturn(StringExpression.FALSE);
            codeWriter.EndBlock();
            codeWriter.WriteNewLine();
            StringExpression realObjArgument = new StringExpression("realObj");
            // The argument is cast once into realObj, and every property comparison below reads
            // from it.
            codeWriter.WriteVariableDeclaration(type, realObjArgument, new CastExpression(type, objArgument));
            PropertyInfo[] props;
            PropertyInfo prop;
            Type propertyType;
            StringExpression propertyName;
            string equalsMethod;
            NotExpression propertyDiffersExpression;
            
            props = type.GetProperties();
            for (int i = 0; i < props.Length; i++)
            {
                prop = props[i];
                propertyType = prop.PropertyType;
                propertyName = new StringExpression(prop.Name);
                equalsMethod = "Equals";
                // In C#, lists are compared with SequenceEqual, element by element, because
                // List<T> does not override Equals and its Equals compares references.
                if (IsGenericList(propertyType) && codeWriter is CSharpCodeWriter)
                {
                    equalsMethod = "SequenceEqual";
                }
                // A GetPropertyExpression with only a name refers to the current instance's
                // property, which is compared with the same property on realObj.
                propertyDiffersExpression = new NotExpression(new CallMethodExpression(new GetPropertyExpression(propertyName), equalsMethod, new GetPropertyExpression(realObjArgument, propertyName)));
                codeWriter.WriteIfStart(propertyDiffersExpression);
                codeWriter.WriteReturn(StringExpression.FALSE);
                codeWriter.EndBlock();
            }

            // This point is reached only when no property comparison returned false.
            codeWriter.WriteReturn(StringExpression.TRUE);
            codeWriter.EndBlock();
        }

        /// <summary>
        /// The hash is the sum of the property hash codes. Only the last term is added without the
        /// ADD operator, so no operator trails it.
        /// </summary>
        static void WriteGetHashCode(CodeWriter codeWriter, Type type)
        {
            codeWriter.StartMethod(AccessModifier.Public, MethodModifier.Override, typeof(int), "GetHashCode");
            PropertyInfo[] props = type.GetProperties();
            ValueNnaryExpression expression = new ValueNnaryExpression();
            // IndexedEnumerable marks the last property. MyObject's five properties give four ADD
            // operators between five GetHashCode calls, and MyChildObject gives a single call.
            foreach (var property in props.IndexedEnumerable())
            {
                ValueExpression valueExpression = new CallMethodExpression(
                    new GetPropertyExpression(new StringExpression(property.Value.Name)), "GetHashCode");
                if (property.IsLast)
                {
                    expression.Add(valueExpression);
                }
                else
                {
                    expression.Add(valueExpression, ValueNnaryOperator.ADD);
                }
            }
            codeWriter.WriteReturn(expression);
            codeWriter.EndBlock();
        }

        /// <summary>
        /// Adds the m_ prefix, for example MyChildField becomes m_MyChildField. WriteClass uses it
        /// for both the field and the property's backing name.
        /// </summary>
        static StringExpression GetFieldName(PropertyInfo propertyInfo)
        {
            return new StringExpression(string.Format("m_{0}", propertyInfo.Name));
        }

        /// <summary>
        /// Maps a type to the suffix of the Java read and write method names. Enums share Int, and
        /// DateTime reuses Long.
        /// </summary>
        static string GetJavaIOMethodSuffix(Type type)
        {
            if (type == typeof(short))
            {
                return "Short";
            }
            else if (type == typeof(int) || type.IsEnum)
            {
                return "Int";
            }
            else if (type == typeof(long))
            {
                return "Long";
            }
            else if (type == typeof(float))
            {
                return "Float";
            }
            else if (type == typeof(double))
            {
                return "Double";
            }
            else if (type == typeof(bool))
            {
                return "Boolean";
            }
            else if (type == typeof(char))
            {
                return "Char";
            }
            else if (type == typeof(byte))
            {
                return "Byte";
            }
            else if (type == typeof(DateTime))
            {
                //Serialize as a long, then convert to a DateTime for object's field
                return GetJavaIOMethodSuffix(typeof(long));
            }

            // Any type not listed throws, including primitives such as uint, ulong, sbyte and
            // decimal, so these cannot be generated for Java.
            throw new Exception();
        }

        /// <summary>
        /// C# uses the .NET type name, for example ReadInt64 for long. Java uses the suffix table,
        /// for example ReadLong.
        /// </summary>
        static string GetReadMethodName(CodeWriter codeWriter, Type type)
        {
            if (codeWriter is CSharpCodeWriter)
            {
                return string.Format("Read{0}", type.Name);
            }
            else
            {
                return "Read" + GetJavaIOMethodSuffix(type);
            }
        }

        static string GetWriteMethodName(CodeWriter codeWriter, Type type)
        {
            if (codeWriter is CSharpCodeWriter)
            {
                // Always "Write": overload resolution on BinaryWriter picks the right method.
                return "Write";
            }
            else
            {
                return "Write" + GetJavaIOMethodSuffix(type);
            }
        }

        /// <summary>
        /// Looks up the generic ICollection interface by its name, ICollection`1. List&lt;long&gt;
        /// matches, so MyListField takes the count-and-loop path.
        /// </summary>
        static bool IsGenericList(Type propertyType)
        {
            return propertyType.GetInterface(typeof(System.Collections.Generic.ICollection<>).Name) != null;
        }

        /// <summary>
        /// Types here are written and read with a single reader or writer call. String is included,
        /// but for Java it is intercepted by the length-prefixed branch first.
        /// </summary>
        static bool IsSimpleSerialization(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(DateTime) || type == typeof(string);
        }
    }
}
