using System;
using System.IO;

namespace Agilent.B1500.Library {
	/// <summary>
	/// Opens a table file and reads its records field by field, as BinaryWriter wrote them.
	/// </summary>
	internal class PageOperator : IDisposable {
		public enum Mode { Read = (int)FileMode.Open }
		public enum Access { Read = (int)FileAccess.Read }
		public enum Share { Read = (int)FileShare.Read }
		
		protected readonly BinaryReader reader;
		
		public PageOperator(string path, Mode mode, Access access, Share share) {
			reader = new BinaryReader(new FileStream(path, (FileMode)mode, (FileAccess)access, (FileShare)share));
		}
		
		// Records follow one another up to the end of the file.
		protected bool HasRecord {
			get { return reader.BaseStream.Position < reader.BaseStream.Length; }
		}
		
		// A GUID field as the hex string of its 16 bytes; fewer bytes throw.
		protected string ReadId() {
			return new Guid(reader.ReadBytes(16)).ToString("N");
		}
		
		public void Dispose() {
			reader.Dispose();
		}
	}
}
