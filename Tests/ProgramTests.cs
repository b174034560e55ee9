/*
 * Runs the program's entry point and one of its private code generators. It then checks that the
 * Java and C# text they write contains the expected declarations and statements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Utilities;
using UtilitiesProgrammersGUI;
using Xunit;

namespace Tests
{
	public class ProgramTests
	{
		[Fact]
		public void MainWritesJavaAndCSharpSourceToItsTwoFiles()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			string previous = Directory.GetCurrentDirectory();
			try
			{
				// The working directory is process-wide, so it points at a fresh temporary folder
				// only for the Main call and is restored in finally.
				Directory.SetCurrentDirectory(folder);
				// Main is static, so the target is null, and its single string[] argument must be
				// wrapped in an object array.
				typeof(MyObject).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
			}
			finally
			{
				Directory.SetCurrentDirectory(previous);
			}

			// Path.Combine returns a rooted second path unchanged, so on Windows this reads
			// c:\java.txt; elsewhere that name is not rooted and resolves inside folder.
			string java = File.ReadAllText(Path.Combine(folder, @"c:\java.txt"));
			Assert.Contains("public enum MyEnum {", java);
			Assert.Contains("public class MyChildObject {", java);
			Assert.Contains("public class MyObject {", java);
			Assert.Contains("public boolean equals(Object obj) {", java);
			Assert.Contains("public int hashCode() {", java);
			Assert.Contains("return getMyChildField().hashCode();", java);
			Assert.Contains("writer.writeInt(obj.getMyListField().size());", java);
			Assert.Contains("writer.writeLong(listObj);", java);
			Assert.Contains("public void deserialize(MyObject obj, DataInputStream reader) {", java);
			Assert.Contains("reader.readFully(bytes, 0, lengthOfMyChildField);", java);

			string csharp = File.ReadAllText(Path.Combine(folder, @"c:\csharp.txt"));
			Assert.Contains("public override bool Equals(Object obj)", csharp);
			Assert.Contains("public override int GetHashCode()", csharp);
			Assert.Contains("public void Serialize(MyChildObject obj, BinaryWriter writer)", csharp);
			Assert.Contains("writer.Write(obj.MyListField.Count);", csharp);
			Assert.Contains("obj.MyDateTimeField = new DateTime(reader.ReadInt64());", csharp);
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Gives the generator two string properties and a string list, so the generated locals can
		/// be checked for each property.
		/// </summary>
		class Names
		{
			public string First { get; set; }
			public string Last { get; set; }
			public List<string> Others { get; set; }
		}

		[Fact]
		public void JavaDeserializeGivesEachStringItsOwnLocals()
		{
			var stream = new MemoryStream();
			var writer = new JavaCodeWriter(stream, new Dictionary<Type, string>(), null);
			// WriteDeserialization is private and static, so it is found by reflection and invoked
			// with the writer and the type to read.
			typeof(MyObject).Assembly.GetType("UtilitiesProgrammersGUI.Program")
				.GetMethod("WriteDeserialization", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { writer, typeof(Names) });
			writer.Close();

			string java = Encoding.UTF8.GetString(stream.ToArray());
			// Local names include the property name, so First and Last each declare separate
			// locals.
			Assert.Contains("String resultOfFirst = \"\";", java);
			Assert.Contains("String resultOfLast = \"\";", java);
			Assert.Contains("int countOfOthers = reader.readInt();", java);
			Assert.Contains("int lengthOfOthers = reader.readInt();", java);
		}
	}
}
