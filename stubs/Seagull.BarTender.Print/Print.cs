/*
 * Stand-in for Seagull BarTender's .NET print SDK (namespace Seagull.BarTender.Print), with only the members
 * Zaldazo.Utilities.LabelingUtilities calls. A label format is a plain text file of this stand-in's own:
 *   PAGE <width> <height>      the paper size
 *   FIELD <name>[=<value>]     a named substring and its starting value
 * Printing writes the job (name, printer, copies, field values) to a new .job file in the folder named by the
 * environment variable BARTENDER_PRINT_FOLDER. There is no licence server: LicenseServer.IsConnected is always false.
 * A document that is closed, by itself or by stopping its engine, no longer gives its page setup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Seagull.BarTender.Print
{
    /// <summary>
    /// This stub has only DoNotSaveChanges, and Close and Stop ignore the value anyway; BarTender's
    /// SaveOptions also offers saving the changes or prompting for it.
    /// </summary>
    public enum SaveOptions { DoNotSaveChanges }

    public enum Result { Success, Failure }

    public enum MessageSeverity { Information, Error }

    public class Engine : IDisposable
    {
        /// <summary>
        /// BarTender's Engine can be started later with Start, but this stub has no Start, so an
        /// engine made here with false can never open a document: every Open on it throws.
        /// </summary>
        public Engine(bool startEngine)
        {
            Documents = new Documents(startEngine);
        }

        public Documents Documents { get; }

        public LicenseServer LicenseServer { get; } = new LicenseServer();

        public void Stop(SaveOptions saveOptions = SaveOptions.DoNotSaveChanges)
        {
            Documents.CloseAll();
        }

        public void Dispose() => Stop();
    }

    public class LicenseServer
    {
        /// <summary>No licence server is reachable from this stand-in.</summary>
        public bool IsConnected => false;
    }

    public class Documents
    {
        private readonly List<LabelFormatDocument> open = new List<LabelFormatDocument>();
        private bool running;

        internal Documents(bool running) { this.running = running; }

        public LabelFormatDocument Open(string fileName)
        {
            if (!running)
            {
                throw new InvalidOperationException("The BarTender engine is not running.");
            }
            var document = new LabelFormatDocument(this, fileName);
            open.Add(document);
            return document;
        }

        internal void Remove(LabelFormatDocument document) => open.Remove(document);

        internal void CloseAll()
        {
            open.ForEach(document => document.IsClosed = true);
            open.Clear();
            running = false;
        }
    }

    public class LabelFormatDocument
    {
        private readonly Documents owner;

        internal LabelFormatDocument(Documents owner, string fileName)
        {
            this.owner = owner;
            foreach (var line in File.ReadAllLines(fileName).Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                var parts = line.Split(new[] { ' ' }, 2);
                if (parts[0] == "PAGE" && parts.Length == 2)
                {
                    var size = parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    PageSetup.PaperWidth = double.Parse(size[0], CultureInfo.InvariantCulture);
                    PageSetup.PaperHeight = double.Parse(size[1], CultureInfo.InvariantCulture);
                }
                else if (parts[0] == "FIELD" && parts.Length == 2)
                {
                    var field = parts[1].Split(new[] { '=' }, 2);
                    SubStrings.Add(new SubString { Name = field[0].Trim(), Value = field.Length > 1 ? field[1] : "" });
                }
                else
                {
                    throw new InvalidDataException($"'{fileName}' is not a label format: {line}");
                }
            }
        }

        public SubStrings SubStrings { get; } = new SubStrings();

        public PrintSetup PrintSetup { get; } = new PrintSetup();

        private readonly PageSetup pageSetup = new PageSetup();

        internal bool IsClosed { get; set; }

        public PageSetup PageSetup => IsClosed ? throw new InvalidOperationException("The label format is closed.") : pageSetup;

        public void Close(SaveOptions saveOptions)
        {
            IsClosed = true;
            owner.Remove(this);
        }

        public Result Print(string printJobName, out Messages messages)
        {
            messages = new Messages();
            var folder = Environment.GetEnvironmentVariable("BARTENDER_PRINT_FOLDER");
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                messages.Add(new Message(MessageSeverity.Error, "Printer", 1, $"Printer '{PrintSetup.PrinterName}' cannot be reached."));
                return Result.Failure;
            }
            var job = new List<string> { "Job: " + printJobName, "Printer: " + PrintSetup.PrinterName, "Copies: " + PrintSetup.IdenticalCopiesOfLabel };
            job.AddRange(SubStrings.Select(s => s.Name + "=" + s.Value));
            File.WriteAllLines(Path.Combine(folder, Guid.NewGuid() + ".job"), job);
            messages.Add(new Message(MessageSeverity.Information, "Print", 0, $"{PrintSetup.IdenticalCopiesOfLabel} label(s) sent."));
            return Result.Success;
        }
    }

    public class SubString
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class SubStrings : List<SubString>
    {
    }

    public class PrintSetup
    {
        public string PrinterName { get; set; } = "";

        public int IdenticalCopiesOfLabel { get; set; } = 1;
    }

    public class PageSetup
    {
        public double PaperWidth { get; set; }

        public double PaperHeight { get; set; }
    }

    public class Message
    {
        internal Message(MessageSeverity severity, string category, int id, string text)
        {
            Severity = severity;
            Category = category;
            ID = id;
            Text = text;
        }

        public MessageSeverity Severity { get; }

        public string Category { get; }

        public int ID { get; }

        public string Text { get; }
    }

    public class Messages : List<Message>
    {
    }
}
