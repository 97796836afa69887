/*
 * Stand-in for NiceLabel 6's COM automation object (NiceLabel6WR.NiceApp), with only the members
 * Zaldazo.Utilities.LabelingUtilities calls. A label is a plain text file of this stand-in's own, whose
 * "FIELD <name>[=<value>]" lines name its variables (other lines, such as "PAGE <width> <height>", are layout).
 * The application is there when the environment variable NICELABEL_PRINT_FOLDER names a folder; printing
 * writes the job (label, printer, quantity, variable values) to a new .job file in that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NiceLabel6WR
{
    public class NiceApp
    {
        private class Label
        {
            public string FileName;
            public string Printer = "";
            public List<KeyValuePair<string, string>> Vars;
        }

        private readonly Dictionary<int, Label> labels = new Dictionary<int, Label>();
        private int lastHandle;

        public string ErrorMessage { get; private set; } = "";

        public string DetailedMessage { get; private set; } = "";

        private static string PrintFolder => Environment.GetEnvironmentVariable("NICELABEL_PRINT_FOLDER");

        public bool TestConnection() => !string.IsNullOrEmpty(PrintFolder) && Directory.Exists(PrintFolder);

        public int LabelOpen(string fileName)
        {
            try
            {
                var vars = File.ReadAllLines(fileName).Select(l => l.Trim()).Where(l => l.StartsWith("FIELD "))
                    .Select(l => l.Substring(6).Split(new[] { '=' }, 2))
                    .Select(f => new KeyValuePair<string, string>(f[0].Trim(), f.Length > 1 ? f[1] : "")).ToList();
                labels[++lastHandle] = new Label { FileName = fileName, Vars = vars };
                return lastHandle;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Label could not be opened.";
                DetailedMessage = ex.Message;
                return -1;
            }
        }

        public int LabelGetVarCount(int labelHandle) => labels.TryGetValue(labelHandle, out var label) ? label.Vars.Count : -1;

        /// <summary>Name of the variable at a 1-based index.</summary>
        public string LabelGetVarName(int labelHandle, int index) => labels[labelHandle].Vars[index - 1].Key;

        public bool LabelSetPrinter(int labelHandle, string printerName)
        {
            if (!labels.TryGetValue(labelHandle, out var label))
            {
                return false;
            }
            label.Printer = printerName;
            return true;
        }

        public bool LabelSetVar(int labelHandle, string name, string value, int step, int count)
        {
            var index = labels.TryGetValue(labelHandle, out var label) ? label.Vars.FindIndex(v => v.Key == name) : -1;
            if (index < 0)
            {
                return false;
            }
            label.Vars[index] = new KeyValuePair<string, string>(name, value);
            return true;
        }

        public bool LabelPrint(int labelHandle, string quantity)
        {
            if (!labels.TryGetValue(labelHandle, out var label) || !TestConnection())
            {
                return false;
            }
            if (!int.TryParse(quantity, out var copies) || copies < 1)
            {
                ErrorMessage = $"Invalid quantity '{quantity}'.";
                return false;
            }
            var job = new List<string> { "Label: " + label.FileName, "Printer: " + label.Printer, "Quantity: " + copies };
            job.AddRange(label.Vars.Select(v => v.Key + "=" + v.Value));
            File.WriteAllLines(Path.Combine(PrintFolder, Guid.NewGuid() + ".job"), job);
            return true;
        }

        public bool LabelClose(int labelHandle) => labels.Remove(labelHandle);

        public void Free() => labels.Clear();
    }
}
