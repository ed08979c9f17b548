using System.IO;

namespace Agilent.B1500.Library {
	/// <summary>
	/// mod.tbl: ModuleID, ClassID, ModuleProperties, ModuleType, CategoryType, FilePath a record.
	/// </summary>
	internal class ModuleTable : PageOperator {
		public ModuleTable(string path, Mode mode, Access access, Share share) : base(path, mode, access, share) {
		}
		
		public void Dump(TextWriter output) {
			while (HasRecord) {
				output.WriteLine("{0}:{1}:{2}:{3}:{4}:{5}", ReadId(), ReadId(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadString());
			}
		}
	}
}
