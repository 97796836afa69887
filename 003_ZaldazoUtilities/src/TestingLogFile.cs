/*
 * Appends lines to an optional log file at the static LogFilePath. A blank path disables writing,
 * and each call opens the file, appends one line, and closes it.
 */
namespace Zaldazo.Utilities {
	using System;
	using System.IO;

	public class TestingLogFile {
		public static string LogFilePath = "";

		public static void WriteInfo(string info) {
			if(!String.IsNullOrWhiteSpace(LogFilePath)) {
				using(StreamWriter w = File.Exists(LogFilePath) ? File.AppendText(LogFilePath) : File.CreateText(LogFilePath)) {
					w.WriteLine(info);
				}
			}
		}
	}
}
