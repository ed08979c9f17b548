using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Agilent.B1500.Library.DumpDbTable {
	// All tests in one class: they redirect the process's console in turn.
	public class DumpDbTableTests : IDisposable {
		private const string a = "0123456789abcdef0123456789abcdef", b = "fedcba9876543210fedcba9876543210";
		private const string c = "00000000000000000000000000000001", d = "ffffffffffffffffffffffffffffff00";
		private static readonly string nl = Environment.NewLine;
		// Each test's own folder, with nothing in it but the folders that Folder makes.
		private readonly string root = Directory.CreateTempSubdirectory().FullName;
		
		public void Dispose() {
			Directory.Delete(root, true);
		}
		
		// Runs the program's Main as a user would, with its exit code, stdout and stderr.
		private static (int, string, string) Run(params string[] args) {
			StringWriter output = new StringWriter(), error = new StringWriter();
			Console.SetOut(output);
			Console.SetError(error);
			int code = (int)Assembly.Load("DumpDbTable").EntryPoint.Invoke(null, new object[] { args });
			return (code, output.ToString(), error.ToString());
		}
		
		// A new folder holding one table file written by write.
		private string Folder(string name, Action<BinaryWriter> write) {
			string dir = Directory.CreateDirectory(Path.Combine(root, name)).FullName;
			using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(dir, name)))) {
				write(w);
			}
			return dir;
		}
		
		private static void Id(BinaryWriter w, string hex) {
			w.Write(Guid.Parse(hex).ToByteArray());
		}
		
		// Asserts that args exit 1 with nothing on stdout and expected on stderr.
		private static void Fails(string expected, params string[] args) {
			var (code, output, error) = Run(args);
			Assert.Equal((1, ""), (code, output));
			Assert.Contains(expected, error);
		}
		
		[Fact]
		public void HelpGoesToStdout() {
			var (code, output, error) = Run("-h");
			Assert.Equal((0, ""), (code, error));
			Assert.Contains("USAGE:", output);
		}
		
		[Fact]
		public void MistakesExitOneWithMessageOnStderr() {
			string missing = Path.Combine(root, "missing");
			Fails("USAGE:");
			Fails("PROFILE_PATH must be specified.", "--mod");
			Fails("Directory " + missing + " does not exist. Exit.", "--mod", missing);
			Fails("Unknown option: --x", "--x", root);
			Fails("mod.tbl does not exist in the directory " + root + ". Exit.", "--mod", root);
			Fails("dep.tbl does not exist in the directory " + root + ". Exit.", "--dep", root);
			// Cut inside the first record: mod.tbl in ModuleProperties, dep.tbl in LEAF.
			Fails("Exception", "--mod", Folder("mod.tbl", w => w.Write(new byte[34])));
			Fails("Exception", "--dep", Folder("dep.tbl", w => w.Write(new byte[20])));
		}
		
		[Fact]
		public void ModPrintsOneLineAnEntry() {
			string dir = Folder("mod.tbl", w => {
				Id(w, a); Id(w, b); w.Write(1); w.Write(-2); w.Write(3); w.Write(@"C:\mods\one.dll");
				Id(w, c); Id(w, d); w.Write(40); w.Write(50); w.Write(60); w.Write("two");
			});
			Assert.Equal((0, a + ":" + b + @":1:-2:3:C:\mods\one.dll" + nl + c + ":" + d + ":40:50:60:two" + nl, ""), Run("--mod", dir));
		}
		
		[Fact]
		public void DepPrintsOneLineAPair() {
			string dir = Folder("dep.tbl", w => {
				Id(w, a); Id(w, b);
				Id(w, c); Id(w, d);
			});
			Assert.Equal((0, a + ":" + b + nl + c + ":" + d + nl, ""), Run("--dep", dir));
		}
	}
}
