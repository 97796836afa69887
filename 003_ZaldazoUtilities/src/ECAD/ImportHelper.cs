namespace Zaldazo.Utilities.ECAD
{
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Text;

  /// <summary>
  /// Helpers shared by the ECAD file readers: file text and the import option IDs.
  /// </summary>
  public static class ImportHelper
  {
    /// <summary>
    /// ODB++: consolidate CADVance shape names.
    /// </summary>
    public const string ODB_CADVANCECONSOL = "ODB_CADVANCECONSOL";

    /// <summary>
    /// ODB++: the step to import.
    /// </summary>
    public const string ODB_SELECTEDSTEP = "ODB_SELECTEDSTEP";

    /// <summary>
    /// ODB++: the component file to import.
    /// </summary>
    public const string ODB_SELECTCOMPONENTFILE = "ODB_SELECTCOMPONENTFILE";

    /// <summary>
    /// Any ECAD type: import the BOM data too.
    /// </summary>
    public const string GENERAL_IMPORTBOM = "GENERAL_IMPORTBOM";

    /// <summary>
    /// Gets the whole text of a file.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <returns>The text of the file.</returns>
    public static string GetFileContent(string fileName)
    {
      return File.ReadAllText(fileName);
    }

    /// <summary>
    /// Gets the text of file bytes.
    /// </summary>
    /// <param name="fileBytes">The file bytes.</param>
    /// <param name="encoding">Encoding of the bytes.</param>
    /// <returns>The text of the bytes.</returns>
    public static string GetFileContent(byte[] fileBytes, Encoding encoding)
    {
      return encoding.GetString(fileBytes);
    }

    /// <summary>
    /// Gets the start of the text of a file.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <param name="encoding">Encoding of the file.</param>
    /// <param name="maxLength">Most characters to read.</param>
    /// <returns>Up to maxLength characters from the start of the file.</returns>
    public static string GetFileContent(string fileName, Encoding encoding, int maxLength)
    {
      using (var reader = new StreamReader(fileName, encoding))
      {
        char[] buffer = new char[maxLength];
        return new string(buffer, 0, reader.ReadBlock(buffer, 0, maxLength));
      }
    }

    /// <summary>
    /// Adds the options every ECAD type offers that the type's own list does not hold yet.
    /// </summary>
    /// <param name="fileType">Type of the ECAD file.</param>
    /// <param name="options">The type's own options; the global ones are added to it.</param>
    public static void AddGlobalECADOptions(ECADFileType fileType, List<ECADImportOption> options)
    {
      if (!options.Any(o => o.ID == GENERAL_IMPORTBOM))
      {
        options.Add(new ECADImportOption()
        {
          ID = GENERAL_IMPORTBOM,
          Name = "Import BOM Data",
          Value = false,
          EditType = ECADImportOptionEditType.Boolean
        });
      }
    }
  }
}
