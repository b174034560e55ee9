using System;
using System.IO;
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
				Directory.SetCurrentDirectory(folder);
				typeof(MyObject).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
			}
			finally
			{
				Directory.SetCurrentDirectory(previous);
			}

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

			string csharp = File.ReadAllText(Path.Combine(folder, @"c:\csharp.txt"));
			Assert.Contains("public override bool Equals(Object obj)", csharp);
			Assert.Contains("public override int GetHashCode()", csharp);
			Assert.Contains("public void Serialize(MyChildObject obj, BinaryWriter writer)", csharp);
			Assert.Contains("writer.Write(obj.MyListField.Count);", csharp);
			Assert.Contains("obj.MyDateTimeField = new DateTime(reader.ReadInt64());", csharp);
			Directory.Delete(folder, true);
		}
	}
}
