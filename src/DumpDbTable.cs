/*
 * Validates command-line arguments and dumps one of two table files from a profile directory to
 * standard output. Main handles help, checks the argument count and directory, then dispatches to
 * the module or dependency dump helper. Each helper combines the directory with a fixed file name,
 * opens the table for reading with read sharing, and calls its Dump on the writer. Every path
 * returns 0 on success and 1 on bad arguments, a missing file or a thrown error, with diagnostics
 * written to standard error.
 */
using System;
using System.IO;

namespace Agilent.B1500.Library.DumpDbTable {
	internal class DumpDbTable {
		// file names
		private const string modtbl = "mod.tbl";
		private const string deptbl = "dep.tbl";
		
		private const string help = @"

DumpDbTable:
        
This tool displays information from mod.tbl or dep.tbl in a profile directory 
of EasyEXPERT database. The version of EasyEXPERT database is expected 
to be between A.2.00 and A.03.10.

USAGE:
   DumpDbTable.exe OPTION PROFILE_PATH

   OPTION:
      --mod      : Display information from mod.tbl
      --dep      : Disipay information from dep.tbl
      -h, --help : Display this
      
   PROFILE_PATH is the name of an profile directory in EasyEXPERT database.
   
DUMP FORMAT:
Each entry is displayed as colon(:)-separated values.

mod.tbl:
----------------------------------------------------------------------
ModuleID:ClassID:ModuleProperties:ModuleType:CategoryType:FilePath

   TYPE:
      ModuleID:          Hex string of GUID
      ClassID:           Hex string of GUID
      ModuleProperties:  INT32
      ModuleType:        INT32
      CategoryType:      INT32
      FilePath:          String
   
dep.tbl:
----------------------------------------------------------------------
NODE:LEAF
         
   TYPE:
      NODE:              Hex string of GUID
      LEAF:              Hex string of GUID
               
(c) Copyright 2008 Agilent Technologies ";
		
		private static void PrintHelp(TextWriter writer) {
			// The help text is written as is, and WriteLine adds the final newline.
			writer.Write(help);
			writer.WriteLine();
		}
		
		/// <summary>
		/// A missing file returns 1 before anything is opened. Any exception from opening, dumping
		/// or disposing the table is printed in full and also yields 1.
		/// </summary>
		private static int DumpModuleTable(string basePath, TextWriter output) {
			string path;
			
			path = Path.Combine(basePath, modtbl);
			
			if (!File.Exists(path)) {
				Console.Error.WriteLine("mod.tbl does not exist in the directory {0}. Exit.", basePath);
				return 1;
			}
			
			try {				
				using (ModuleTable tbl = new ModuleTable(path, PageOperator.Mode.Read, PageOperator.Access.Read, PageOperator.Share.Read)) {
					tbl.Dump(output);
				}
				return 0;
			}
			catch (Exception e) {
				Console.Error.WriteLine(e.ToString());
			}
			
			return 1;
		}
		
		/// <summary>
		/// Same steps as DumpModuleTable, but reads dep.tbl through IdTable.
		/// </summary>
		private static int DumpDependencyTable(string basePath, TextWriter output) {
			string path;
			
			path = Path.Combine(basePath, deptbl);
			
			if (!File.Exists(path)) {
				Console.Error.WriteLine("dep.tbl does not exist in the directory {0}. Exit.", basePath);
				return 1;
			}
			
			try {
				using (IdTable tbl = new IdTable(path, PageOperator.Mode.Read, PageOperator.Access.Read, PageOperator.Share.Read)) {
					tbl.Dump(output);
				}
				return 0;
			}
			catch (Exception e) {
				Console.Error.WriteLine(e.ToString());
			}
			
			return 1;
		}
		
		[STAThread]
		static int Main(string[] args) {			
			// Zero arguments, or three or more, print help to standard error and exit with 1.
			if (args.Length < 1 || 2 < args.Length) {
				PrintHelp(Console.Error);
				return 1;
			}
			
			string option = args[0];
			
			// Help is checked before the count rule, so "--help" alone succeeds, and a second
			// argument after it is ignored.
			if (option == "-h" || option == "--help") {
				PrintHelp(Console.Out);
				return 0;
			}
			
			if (args.Length != 2) {
				Console.Error.WriteLine("PROFILE_PATH must be specified.");
				PrintHelp(Console.Error);
				return 1;
			}
			
			string profile = args[1];
			
			// The directory is checked before the option, so "--foo missingdir" reports the
			// missing directory, not the unknown option.
			if (!Directory.Exists(profile)) {
				Console.Error.WriteLine("Directory {0} does not exist. Exit.", profile);
				return 1;
			}
						
			if (option == "--mod") {
				return DumpModuleTable(profile, Console.Out);
			}
			else if (option == "--dep") {
				return DumpDependencyTable(profile, Console.Out);
			}
			else {
				Console.Error.WriteLine("Unknown option: {0}", option);
				PrintHelp(Console.Error);
				return 1;
			}
		}
	}
}
