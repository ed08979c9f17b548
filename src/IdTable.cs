/*
 * Prints each two-ID record of the table as one line, both IDs in hex joined by a colon.
 */
using System.IO;

namespace Agilent.B1500.Library {
	/// <summary>
	/// dep.tbl: NODE, LEAF a record.
	/// </summary>
	internal class IdTable : PageOperator {
		public IdTable(string path, Mode mode, Access access, Share share) : base(path, mode, access, share) {
		}
		
		public void Dump(TextWriter output) {
			while (HasRecord) {
				// C# evaluates arguments left to right, so the first ID read prints first.
				output.WriteLine("{0}:{1}", ReadId(), ReadId());
			}
		}
	}
}
