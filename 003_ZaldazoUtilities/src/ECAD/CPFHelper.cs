namespace Zaldazo.Utilities.ECAD
{

  /// <summary>
  /// Helper methods for CPF files.
  /// </summary>
  public static class CPFHelper
  {
    /// <summary>
    /// Returns true if specified file is a CPF file.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <returns>True if specified file is a CPF file.</returns>
    public static bool IsCPFFile(string fileName)
    {
      bool bRet = false;

      if (string.Compare(System.IO.Path.GetExtension(fileName), ".cpf", ignoreCase: true) == 0)
      {
        using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
        using (System.IO.BinaryReader br = new System.IO.BinaryReader(fs))
        {
          byte[] bytes = br.ReadBytes(32);
          br.Close();

          byte[] byteStr = new byte[15];

          System.Buffer.BlockCopy(bytes, 4, byteStr, 0, 15);
          string str = System.Text.Encoding.ASCII.GetString(byteStr);

          bRet = (string.Compare(str, "Standard Jet DB", ignoreCase: true) == 0) || (string.Compare(str, "Standard Ace DB", ignoreCase: true) == 0);
        }
      }

      return bRet;
    }

    /// <summary>
    /// Gets CPF file info.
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

      if (IsCPFFile(fileName))
      {
        fileType = ECADFileType.CPF;
      }
    }
  }
}
