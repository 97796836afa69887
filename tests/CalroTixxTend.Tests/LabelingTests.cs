/*
 * Tests LabelingUtilities against the registry and temporary folders. Install makes software count
 * as installed by writing a DisplayName under the machine's Uninstall key, and Label is a small
 * text label file. In that file a PAGE line gives the page size and each FIELD line gives a field
 * name, with an optional default value after '='. The print tests point an environment variable at
 * a fresh folder and inspect the job file written there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using Zaldazo.Utilities;
using Zaldazo.Utilities.Properties;
using Xunit;

namespace CalroTixxTend.Tests
{
    public class LabelingTests
    {
        private const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// PAGE 4 6 is the size expected from the byte-array page-size call, and ABC is the default
        /// for Part that printing falls back on.
        /// </summary>
        private static readonly byte[] Label = Encoding.UTF8.GetBytes("PAGE 4 6\nFIELD Serial\nFIELD Part=ABC\n");

        public LabelingTests()
        {
            // The code writes its temporary label files into the local application data folder.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
        }

        private static void Install(string displayName)
        {
            // CreateSubKey opens the key when it already exists, so calling Install twice with the
            // same name does not fail.
            using (var key = Registry.LocalMachine.CreateSubKey(Uninstall + "\\" + displayName))
            {
                key.SetValue("DisplayName", displayName);
            }
        }

        private static string NewFolder()
        {
            // A GUID name gives each test its own empty folder, so Directory.GetFiles sees only
            // that test's output.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void InstalledCheckReadsTheUninstallKeys()
        {
            // Removing the whole Uninstall tree (false: a missing tree is not an error) means
            // nothing counts as installed at first.
            Registry.LocalMachine.DeleteSubKeyTree(Uninstall, false);
            var result = LabelingUtilities.GetBarcodeSoftwareInstalled(BarcodeSoftwareType.NiceLabel);
            Assert.Equal((BarcodeResult.Error, Resources.LabelingUtilities_NiceLabelNotInstalled), (result.ResultType, result.Message));

            // A display name with extra words after the product name still counts as installed.
            Install("NiceLabel 6 Suite");
            Assert.Equal(BarcodeResult.Success, LabelingUtilities.GetBarcodeSoftwareInstalled(BarcodeSoftwareType.NiceLabel).ResultType);
            result = LabelingUtilities.GetBarcodeSoftwareInstalled(BarcodeSoftwareType.Bartender);
            Assert.Equal((BarcodeResult.Error, Resources.LabelingUtilities_BartenderNotInstalled), (result.ResultType, result.Message));
            // Casting 7 to BarcodeSoftwareType gives a value reported as not supported.
            result = LabelingUtilities.GetBarcodeSoftwareInstalled((BarcodeSoftwareType)7);
            Assert.Equal((BarcodeResult.Error, Resources.LabelingUtilities_NotSupported), (result.ResultType, result.Message));
        }

        [Fact]
        public void LabelFilesGiveTheirFieldNamesAndPageSize()
        {
            Install("NiceLabel 6");
            Install("BarTender 2019");
            var folder = NewFolder();
            // Either extension, in either letter case, gives the field names in file order,
            // without their default values.
            foreach (var extension in new[] { ".lbl", ".BTW" })
            {
                File.WriteAllBytes(Path.Combine(folder, "label" + extension), Label);
                Assert.True(LabelingUtilities.ParseLabelFile(Path.Combine(folder, "label" + extension), out var fields));
                Assert.Equal(new[] { "Serial", "Part" }, fields);
            }
            // The software type is picked from the extension, regardless of letter case.
            Assert.Equal(BarcodeSoftwareType.NiceLabel, LabelingUtilities.GetBarcodeSofwareType("a.LBL"));
            Assert.Equal(BarcodeSoftwareType.Bartender, LabelingUtilities.GetBarcodeSofwareType("a.btw"));
            Assert.Equal(new System.Windows.Size(4, 6), LabelingUtilities.GetPageSizeOfDocumentFromByteArray(Label, BarcodeSoftwareType.Bartender));

            // A file that is missing or of an unsupported type is not parsed.
            File.WriteAllBytes(Path.Combine(folder, "label.txt"), Label);
            // A file with an unsupported extension returns false with an empty list rather than
            // null; a missing file also returns false.
            Assert.False(LabelingUtilities.ParseLabelFile(Path.Combine(folder, "label.txt"), out var none));
            Assert.Empty(none);
            Assert.False(LabelingUtilities.ParseLabelFile(Path.Combine(folder, "missing.lbl"), out none));
        }

        [Fact]
        public void NiceLabelPrintWritesTheJobWithFieldValuesAndCopies()
        {
            Install("NiceLabel 6");
            var folder = NewFolder();
            Environment.SetEnvironmentVariable("NICELABEL_PRINT_FOLDER", folder);
            var fields = new Dictionary<string, string> { { "Serial", "SN-42" }, { "Part", " " } };
            var result = LabelingUtilities.PrintLabelFile(Label, BarcodeSoftwareType.NiceLabel, fields, "Zebra", 3);

            Assert.Equal(BarcodeResult.Success, result.ResultType);
            var job = File.ReadAllLines(Directory.GetFiles(folder).Single());
            // The job's first line is skipped; the lines after it must name the printer, the
            // copies, and each field, with Part's blank value replaced by the label's default ABC.
            Assert.Equal(new[] { "Printer: Zebra", "Quantity: 3", "Serial=SN-42", "Part=ABC" }, job.Skip(1));

            // Null label bytes give the FileNotFound error.
            result = LabelingUtilities.PrintLabelFile(null, BarcodeSoftwareType.NiceLabel, fields);
            Assert.Equal((BarcodeResult.Error, Resources.LabelingUtilities_FileNotFound), (result.ResultType, result.Message));
        }

        [Fact]
        public void BarTenderPrintIsRefusedByTheLicenceCheck()
        {
            Install("BarTender 2019");
            var folder = NewFolder();
            Environment.SetEnvironmentVariable("BARTENDER_PRINT_FOLDER", folder);
            var result = LabelingUtilities.PrintLabelFile(Label, BarcodeSoftwareType.Bartender, new Dictionary<string, string> { { "Serial", "SN-42" } }, "Zebra", 2);

            // The licence check fails before anything is written, so the print folder stays empty.
            Assert.Equal((BarcodeResult.Error, Resources.LabelingUtilities_BartenderLicenseServerError), (result.ResultType, result.Message));
            Assert.Empty(Directory.GetFiles(folder));
        }
    }
}
