/*
 * Builds a small ODB job tree in a temporary folder and checks how the ECAD helpers classify and
 * read it in three forms: the matrix file, a .tgz archive written by ChilkatUtils.WriteTarGz, and
 * that archive's raw bytes. Other tests give IPC-2581 XML and CPF files to the matching helpers,
 * each next to a near miss that must be refused. The FileParsingHelper text routines are driven
 * with small inputs whose results can be traced by hand. xUnit creates a fresh instance for each
 * test, so the constructor rebuilds the job every time and Dispose releases the TempDirectory
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zaldazo.Utilities;
using Zaldazo.Utilities.ECAD;

namespace CalroTixxTend.Tests
{
    /// <summary>
    /// xUnit does not run tests that share this collection name in parallel with one another.
    /// </summary>
    [Collection("ChilkatUtils")]
    public class EcadTests : IDisposable
    {
        /// <summary>
        /// Job matrix with three steps (pcb, pcb_bak, panel) and two layers, with STEP blocks both
        /// before and after the LAYER blocks. The steps are expected back upper-cased and in file
        /// order.
        /// </summary>
        private const string Matrix =
            "STEP {\n    COL=1\n    NAME=pcb\n}\n\nSTEP {\n    COL=2\n    NAME=pcb_bak\n}\n\n" +
            "LAYER {\n    ROW=1\n    CONTEXT=BOARD\n    TYPE=COMPONENT\n    NAME=comp_+_top\n    POLARITY=POSITIVE\n}\n\n" +
            "LAYER {\n    ROW=2\n    CONTEXT=BOARD\n    TYPE=SIGNAL\n    NAME=top\n    POLARITY=POSITIVE\n}\n\n" +
            "STEP {\n    COL=3\n    NAME=panel\n}\n";

        /// <summary>
        /// Temporary root that holds the job folder, with the archive and the other test files
        /// written beside it.
        /// </summary>
        private readonly TempDirectory work = new TempDirectory();
        private readonly string job;

        public EcadTests()
        {
            job = Path.Combine(work.BaseDir, "board");
            // The layer name contains a '+', and only the pcb step gets a layers folder, so both
            // component files belong to this one layer.
            string layer = Path.Combine(job, "steps", "pcb", "layers", "comp_+_top");
            Directory.CreateDirectory(layer);
            Directory.CreateDirectory(Path.Combine(job, "matrix"));
            File.WriteAllText(Path.Combine(job, "matrix", "matrix"), Matrix);
            // The helpers are expected to report version 8.1, the value on this file's VERSION
            // line.
            File.WriteAllText(Path.Combine(job, "matrix", ".matrix.sum"), "VERSION=8.1\nDATE=20260101\n");
            // The U MM line matches the Metric units the tests expect. This file on its own is not
            // accepted as an ODB file.
            File.WriteAllText(Path.Combine(job, "steps", "pcb", "profile"), "U MM\n#\nS P 0\nSE\n");
            // Two component files are written. They are expected back as COMPONENTS2 then
            // COMPONENTS, upper-cased and without the .Z suffix.
            File.WriteAllText(Path.Combine(layer, "components.Z"), "CMP 0 1 2 0 N R1 10K");
            File.WriteAllText(Path.Combine(layer, "components2.Z"), "CMP 0 1 2 0 N R2 1K");
        }

        public void Dispose()
        {
            work.Dispose();
        }

        /// <summary>
        /// Shared check for every input form: ODB type, version 8.1, Metric units, all three steps
        /// in matrix order, and the component names in the listed order.
        /// </summary>
        private static void AssertJob(ECADFileType type, string version, UnitSystem units, IList<string> steps, IList<string> components)
        {
            Assert.Equal(ECADFileType.ODB, type);
            Assert.Equal("8.1", version);
            Assert.Equal(UnitSystem.Metric, units);
            Assert.Equal(new[] { "PCB", "PCB_BAK", "PANEL" }, steps);
            Assert.Equal(new[] { "COMPONENTS2", "COMPONENTS" }, components);
        }

        [Fact]
        public void OdbJobIsIdentifiedAsFolderTgzAndBytes()
        {
            ECADFileType type;
            string version;
            UnitSystem units;
            IList<string> steps, components;
            string matrix = Path.Combine(job, "matrix", "matrix");
            // The path names only the matrix file, yet components come back too, so the helper
            // reads the job folders around it.
            ODBHelper.GetFileInfo(matrix, out type, out version, out units, out steps, out components);
            AssertJob(type, version, units, steps, components);

            string tgz = Path.Combine(work.BaseDir, "board.tgz");
            // Packs the job folder into a gzip tar, so the archive path and its bytes can be
            // checked against the same expectations.
            Assert.True(ChilkatUtils.WriteTarGz(tgz, job));
            ODBHelper.GetFileInfo(tgz, out type, out version, out units, out steps, out components);
            AssertJob(type, version, units, steps, components);
            ODBHelper.GetFileInfo(File.ReadAllBytes(tgz), out type, out version, out units, out steps, out components);
            AssertJob(type, version, units, steps, components);

            Assert.True(ODBHelper.IsODBFile(tgz));
            Assert.True(ODBHelper.IsODBFile(matrix));
            // The matrix check also works on bytes alone, with no path.
            Assert.True(ODBHelper.IsODBMatrixFile(Encoding.ASCII.GetBytes(Matrix)));
            // The profile belongs to the job but is not its matrix, so it is rejected.
            Assert.False(ODBHelper.IsODBFile(Path.Combine(job, "steps", "pcb", "profile")));
        }

        [Fact]
        public void OdbImportOptionsOfferTheStepsAndComponentFiles()
        {
            string tgz = Path.Combine(work.BaseDir, "board.tgz");
            Assert.True(ChilkatUtils.WriteTarGz(tgz, job));
            // The same option list is expected whether the archive comes as a path or as bytes.
            foreach (List<ECADImportOption> options in new[] { ODBHelper.GetECADOptions(tgz), ODBHelper.GetECADOptions(File.ReadAllBytes(tgz)) })
            {
                Assert.Equal(new[] { ImportHelper.ODB_CADVANCECONSOL, ImportHelper.ODB_SELECTEDSTEP, ImportHelper.ODB_SELECTCOMPONENTFILE, ImportHelper.GENERAL_IMPORTBOM }, options.Select(o => o.ID));
                // The step choice offers PCB and PANEL but not PCB_BAK, even though GetFileInfo
                // reports all three steps. The first entry is the default.
                Assert.Equal(new[] { "PCB", "PANEL" }, options[1].SelectionListItems.Select(i => i.Key));
                Assert.Equal("PCB", options[1].Value);
                // Component choices are compared by Value, while steps were compared by Key. The
                // default is the first file in the list.
                Assert.Equal(new[] { "COMPONENTS2", "COMPONENTS" }, options[2].SelectionListItems.Select(i => i.Value));
                Assert.Equal("COMPONENTS2", options[2].Value);
            }
        }

        [Fact]
        public void NotAnOdbJobIsUnknown()
        {
            string text = Path.Combine(work.BaseDir, "notes.txt");
            // The file starts with the STEP keyword but is not a matrix, so a leading keyword
            // alone does not make a file ODB.
            File.WriteAllText(text, "STEP ahead\n");
            // A null file name gives UNKNOWN and an empty, non-null step list instead of an
            // exception.
            foreach (string fileName in new[] { text, null })
            {
                ODBHelper.GetFileInfo(fileName, out ECADFileType type, out string version, out UnitSystem units, out IList<string> steps, out IList<string> components);
                Assert.Equal(ECADFileType.UNKNOWN, type);
                Assert.Empty(steps);
            }
            ODBHelper.GetFileInfo(File.ReadAllBytes(text), out ECADFileType byteType, out _, out _, out _, out _);
            Assert.Equal(ECADFileType.UNKNOWN, byteType);
            Assert.False(ODBHelper.IsODBFile(text));
        }

        [Fact]
        public void IpcAndCpfFilesAreIdentified()
        {
            string ipc = Path.Combine(work.BaseDir, "board.xml");
            // Minimal IPC-2581 document whose CadHeader units of MILLIMETER map to Metric.
            File.WriteAllText(ipc, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<IPC-2581 revision=\"B\" xmlns=\"http://webstds.ipc.org/2581\">\n" +
                "<Content roleRef=\"Owner\"/>\n<Ecad name=\"board\"><CadHeader units=\"MILLIMETER\"/></Ecad>\n</IPC-2581>\n");
            IPC2581Helper.GetFileInfo(ipc, out ECADFileType type, out _, out UnitSystem units);
            Assert.Equal(ECADFileType.IPC2581, type);
            Assert.Equal(UnitSystem.Metric, units);
            // The same declaration and units under a different root element are not recognised.
            File.WriteAllText(ipc, "<?xml version=\"1.0\"?>\n<Board units=\"MILLIMETER\"/>\n");
            IPC2581Helper.GetFileInfo(ipc, out type, out _, out units);
            Assert.Equal(ECADFileType.UNKNOWN, type);

            // 32 bytes holding the text Standard Jet DB from offset 4, with the rest left zero.
            byte[] jet = new byte[32];
            Encoding.ASCII.GetBytes("Standard Jet DB").CopyTo(jet, 4);
            string cpf = Path.Combine(work.BaseDir, "board.cpf");
            File.WriteAllBytes(cpf, jet);
            // The identical bytes under a .txt name are refused below, so the file name is part of
            // the check.
            File.WriteAllBytes(cpf + ".txt", jet);
            CPFHelper.GetFileInfo(cpf, out type, out _, out _);
            Assert.Equal(ECADFileType.CPF, type);
            // Detection still succeeds while another read handle with read sharing holds the file
            // open.
            using (File.Open(cpf, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Assert.True(CPFHelper.IsCPFFile(cpf));
            }
            Assert.False(CPFHelper.IsCPFFile(cpf + ".txt"));
            // Zeroing the header makes the .cpf file fail the check.
            File.WriteAllBytes(cpf, new byte[32]);
            Assert.False(CPFHelper.IsCPFFile(cpf));
        }

        [Fact]
        public void CadTextBlocksAndLinesAreParsed()
        {
            // Traced positions: the match (RULES (A (B)) ) runs from index 8 to 23, so start
            // becomes 24 afterwards. The bare RULES at index 0 has no opening bracket before it
            // and is passed over.
            string text = "RULES x (RULES (A (B)) ) (RULES C)";
            int start = 0;
            Assert.True(FileParsingHelper.GetBlock(text, ref start, out string block, "RULES", "(", ")", '"', false, true));
            Assert.Equal("(A (B))", block);
            Assert.Equal(24, start);
            Assert.True(FileParsingHelper.GetBlock(text, ref start, out block, "RULES", "(", ")", '"', false, true));
            Assert.Equal("C", block);
            Assert.False(FileParsingHelper.GetBlock(text, ref start, out block, "RULES", "(", ")", '"', false, true));
            start = 0;
            // The } inside quotes does not close the block. With an empty keyword the first braces
            // are taken, and the quotes stay in the result.
            Assert.True(FileParsingHelper.GetBlock("x { name \"}\" }", ref start, out block, "", true, false, "\"", "{", "}"));
            Assert.Equal("name \"}\"", block);
            start = 0;
            // Whitespace may separate the opening bracket from the keyword.
            Assert.True(FileParsingHelper.GetBlock("X ( RULES ( A ) )", ref start, out block, "RULES", "(", ")", '"', false, true));
            Assert.Equal("( A )", block);
            start = 0;
            // A keyword with no opening bracket before it never starts a block, even at the start
            // of the text.
            Assert.False(FileParsingHelper.GetBlock("  RULES (A)", ref start, out block, "RULES", "(", ")", '"', false, true));

            var lines = new List<string>();
            // Both passes add to the same list, so the expected result is the blank-keeping pass
            // (A, empty, B) followed by the pass that drops blank lines (A, B).
            foreach (bool allowBlankLine in new[] { true, false })
            {
                int position = 0;
                string line;
                while (FileParsingHelper.GetNextLine(ref position, "A\r\n\r\nB\r\n", out line, true, true, allowBlankLine))
                {
                    lines.Add(line);
                }
            }
            Assert.Equal(new[] { "A", "", "B", "A", "B" }, lines);

            // Fields count from zero, so index 2 is the quoted text. The quotes are removed, and
            // both keyword and value come back upper-cased.
            Assert.Equal("LAYER", FileParsingHelper.DecodeParamLine("layer 3 \"top side\"", 2, out string value, false, "", "\"", " "));
            Assert.Equal("TOP SIDE", value);
            // Index 1 gives MM here, so the double space does not produce an empty field.
            FileParsingHelper.DecodeParamLine("U  MM", 1, out value, false, "", "", " ");
            Assert.Equal("MM", value);
        }

        [Fact]
        public void TrimHelpersStripTheGivenCharacters()
        {
            var builder = new StringBuilder("((a))");
            // With these flags only one bracket is stripped from each end: ((a)) becomes (a).
            FileParsingHelper.TrimLeadingAndTrailing(builder, new[] { '(' }, new[] { ')' }, false, false);
            Assert.Equal("(a)", builder.ToString());
            builder = new StringBuilder("AaB b");
            // For AaB b, the leading pass removes both A and a, ignoring case. The trailing pass
            // then removes the lowercase b, leaving B and a space.
            FileParsingHelper.TrimLeading(builder, new[] { 'a' }, true, true);
            FileParsingHelper.TrimTrailing(builder, new[] { 'B' }, true, false);
            Assert.Equal("B ", builder.ToString());
            FileParsingHelper.Trim(builder);
            Assert.Equal("B", builder.ToString());
            // The trailing dash is removed as well as the leading ones.
            Assert.Equal("ab", FileParsingHelper.RemoveLeadChars("--ab-", "-"));
            Assert.Equal("ab", FileParsingHelper.RemoveChars("a,,b", ","));
            Assert.Equal("ab", FileParsingHelper.RemoveControlChars("a\r\nb\t"));
            // Scanning back from index 4 over the three trailing spaces stops at b, index 1.
            Assert.Equal(1, FileParsingHelper.ReverseFindNonWhite(4, "ab   "));
        }
    }
}
