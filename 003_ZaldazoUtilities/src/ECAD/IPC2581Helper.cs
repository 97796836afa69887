namespace Zaldazo.Utilities.ECAD
{
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Xml;

  /// <summary>
  /// Helper methods for IPC2581 files.
  /// </summary>
  public static class IPC2581Helper
  {
    /// <summary>
    /// Gets IPC2581 file info.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <param name="fileType">returns type of file. This parameter is passed uninitialized.</param>
    /// <param name="fileVersion">Returns version of file in standard major.minor format. This parameter is passed uninitialized.</param>
    /// <param name="units">Returns units that file was created in. This parameter is passed uninitialized.</param>
    public static void GetFileInfo(string fileName, out ECADFileType fileType, out string fileVersion, out UnitSystem units)
    {
      fileType = ECADFileType.UNKNOWN;
      fileVersion = string.Empty;
      units = UnitSystem.English;

      if (IsIPC2581File(fileName))
      {
        fileType = ECADFileType.IPC2581;

        using (XmlReader reader = XmlReader.Create(fileName))
        {
          while (reader.Read())
          {
            if (reader.NodeType == XmlNodeType.Element)
            {
              if (reader.Name == "CadHeader")
              {
                string unitsString;
                if ((unitsString = reader.GetAttribute("units")) != null)
                {
                  if (unitsString.ToUpper() == "MILLIMETER")
                  {
                    units = UnitSystem.Metric;
                  }

                  break;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns true if specified file is an IPC2581 file.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <returns>True if specified file is an IPC2581 file.</returns>
    public static bool IsIPC2581File(string fileName)
    {
      return IsIPC2581(ImportHelper.GetFileContent(fileName, new ASCIIEncoding(), 2048));
    }

    /// <summary>
    /// Returns true if the specified string is an IPC2581 file.
    /// </summary>
    /// <param name="fileContent">The string to check.</param>
    /// <returns>True if the specified string is an IPC2581 file.</returns>
    public static bool IsIPC2581(string fileContent)
    {
      return Regex.IsMatch(fileContent, @"<\?xml.*\?>", RegexOptions.IgnoreCase | RegexOptions.Multiline) &&
          Regex.IsMatch(fileContent, @"<IPC-2581", RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }

    /// <summary>
    /// Gets the version of the specified IPC2581 file.
    /// </summary>
    /// <param name="fileContent">The content of the file.</param>
    /// <returns>Returns version of file in standard major.minor format.</returns>
    public static string GetFileVersion(string fileContent)
    {
      return string.Empty;
    }
  }
}
