/*
 * Works out whether a path or a byte array holds an ODB++ job and reads its type, version, units,
 * step names and component file names. GetFileInfo finds the matrix, .matrix.sum and profile text
 * in one of three ways: from a tar held in memory, from a full extraction to disk when the
 * in-memory route fails, or, for paths only, from a bare matrix file. It then parses the matrix
 * for steps and the top component layer, looks for component files in the extracted folders or the
 * tar entries, and reads units from the profile. GetECADOptions turns the steps and component
 * names into import options. IsODBFile extracts only the matrix entry into a temporary directory
 * and runs the same text test as IsODBMatrix.
 */
namespace Zaldazo.Utilities.ECAD
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;
  using Zaldazo.Utilities.Logging;

  /// <summary>
  /// Helper methods for ODB++ files.
  /// </summary>
  public static class ODBHelper
  {
    /// <summary>
    /// Gets ODB file info.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <param name="fileType">returns type of file. This parameter is passed uninitialized.</param>
    /// <param name="fileVersion">Returns version of file in standard major.minor format. This parameter is passed uninitialized.</param>
    /// <param name="units">Returns units that file was created in. This parameter is passed uninitialized.</param>
    /// <param name="steps">Returns steps in file. This parameter is passed uninitialized.</param>
    /// <param name="componentFiles">Returns component files. This parameter is passed uninitialized</param>
    public static void GetFileInfo(string fileName, out ECADFileType fileType, out string fileVersion, out UnitSystem units, out IList<string> steps, out IList<string> componentFiles)
    {
      // Every out value gets its default first, so each early return still leaves UNKNOWN type, an
      // empty version, English units and empty lists.
      fileType = ECADFileType.UNKNOWN;
      fileVersion = string.Empty;
      units = UnitSystem.English;
      steps = new List<string>();
      componentFiles = new List<string>();

      if (fileName == null)
      {
        return;
      }

      string matrixFileContent = null;
      string profileFileContent = null;
      string matrixSumFileContent = null;
      // Stays null unless a job root directory on disk is known. Later, a null value sends the
      // component lookup to the tar entries instead of a directory scan.
      string destDir = null;
      // Kept after the matrix is read because the component lookup near the end probes the same
      // archive bytes again.
      byte[] tarBytes = null;
      // Set only when the archive was extracted to disk. It is disposed on both normal exits: when
      // no matrix is found, and before the profile is parsed.
      TempDirectory extracted = null;

      string compression;
      // A compression value of "NONE" means the tar is read as is. Any other value sends the file
      // through the gzip unzip first.
      if (ChilkatUtils.IsTar(fileName, out compression))
      {
        bool anErrorOccurred = false;
        try
        {
          if (compression == "NONE")
          {
            tarBytes = File.ReadAllBytes(fileName);
          }
          else
          {
            tarBytes = ChilkatUtils.UnzipGzToMemory(fileName);
            // A null result whose LastError contains that decode error text is the one unzip
            // failure that switches to disk extraction. Any other null result leaves tarBytes and
            // the matrix null, so the method returns the defaults.
            if (tarBytes == null && ChilkatUtils.LastError.Contains("decodeErrNum: 6"))
            {
              AppLog.Error(ChilkatUtils.LastError);
              anErrorOccurred = true;
            }
          }

          if (tarBytes != null)
          {
            // Each entry is looked up by name in the in-memory tar. The matrix result alone
            // decides whether the file counts as ODB++.
            matrixFileContent = ChilkatUtils.UntarFileToString(tarBytes, "matrix");
            profileFileContent = ChilkatUtils.UntarFileToString(tarBytes, "profile");
            matrixSumFileContent = ChilkatUtils.UntarFileToString(tarBytes, ".matrix.sum");
          }
        }
        catch (OutOfMemoryException ex)
        {
          // Only OutOfMemoryException is caught and sent to the disk fallback; any other exception
          // leaves the method.
          AppLog.Error(ex);
          anErrorOccurred = true;
        }

        // Fallback path: the whole archive is extracted to disk, using the same choice of tar or
        // tar.gz as above, and the files are searched for there.
        if (anErrorOccurred)
        {
          string destinationDirectory = string.Empty;

          bool succeeded = false;
          if (compression == "NONE")
          {
            succeeded = ChilkatUtils.Untar(fileName, ref destinationDirectory);
          }
          else
          {
            succeeded = ChilkatUtils.UntarGZ(fileName, ref destinationDirectory);
          }

          if (succeeded)
          {
            extracted = new TempDirectory(destinationDirectory, true);
            {
              var baseDir = new DirectoryInfo(destinationDirectory);

              var subDirs = baseDir.GetDirectories();
              // An archive with exactly one top folder has that folder used as the job root, and
              // destDir is set. With zero or several folders, destDir stays null, and the
              // component lookup falls to tarBytes, which may be null here.
              if (subDirs.Count() == 1)
              {
                baseDir = subDirs[0];
                destDir = baseDir.FullName;
              }

              // Searches recursively and takes the first hit. The profile is not read here; it
              // comes later from the step folder under destDir.
              var files = baseDir.EnumerateFiles("matrix", SearchOption.AllDirectories).ToList();
              if (files.Any())
              {
                matrixFileContent = File.ReadAllText(files[0].FullName);
              }

              files = baseDir.EnumerateFiles(".matrix.sum", SearchOption.AllDirectories).ToList();
              if (files.Any())
              {
                matrixSumFileContent = File.ReadAllText(files[0].FullName);
              }
            }
          }
        }
      }
      else if (ODBHelper.IsODBMatrixFile(fileName))
      {
        // Bare matrix file: the job root is two levels up, because the matrix sits in
        // <job>/matrix/matrix. For example, C:\jobs\b1\matrix\matrix gives destDir C:\jobs\b1, and
        // .matrix.sum is looked for beside the matrix.
        matrixFileContent = ImportHelper.GetFileContent(fileName);
        destDir = Path.GetDirectoryName(Path.GetDirectoryName(fileName));

        string sumFile = Path.Combine(Path.GetDirectoryName(fileName), ".matrix.sum");
        if (File.Exists(sumFile))
        {
          matrixSumFileContent = ImportHelper.GetFileContent(sumFile);
        }
      }

      // No matrix text from any route means the file is not ODB++, and the outputs keep their
      // defaults.
      if (matrixFileContent == null)
      {
        extracted?.Dispose();
        return;
      }

      fileType = ECADFileType.ODB;

      if (matrixSumFileContent != null)
      {
        fileVersion = ODBHelper.GetFileVersion(matrixSumFileContent);
      }

      int lineIndex = 0;
      string line;
      string nextValue;
      string topLayerName = null;
      // Walks the top-level lines of the matrix. The inner loops below move the shared lineIndex
      // forward, so lines used inside a block are not seen again here.
      while (FileParsingHelper.GetNextLine(ref lineIndex, matrixFileContent, out line, true, true, false))
      {
        string paramName;
        if (line.StartsWith("STEP"))
        {
          // Reads only as far as the first NAME line of a STEP block, and that match is
          // case-sensitive. The rest of the block falls back to the outer loop, which ignores
          // lines that begin with neither STEP nor LAYER.
          while (FileParsingHelper.GetNextLine(ref lineIndex, matrixFileContent, out line, false, true, false))
          {
            // The part before '=' is returned as the parameter name, and the part after it comes
            // back in nextValue.
            paramName = FileParsingHelper.DecodeParamLine(line, 1, out nextValue, false, "", "", "=");
            if (string.Compare(paramName, "NAME") == 0)
            {
              steps.Add(nextValue);
              break;
            }
          }
        }
        else if (line.StartsWith("LAYER"))
        {
          // Collects CONTEXT, TYPE and NAME for one LAYER block in order to find the top component
          // layer. Only the first match is kept, and later blocks are just read through to their
          // closing brace.
          string layerName = string.Empty;
          string context = string.Empty;
          string type = string.Empty;

          while (FileParsingHelper.GetNextLine(ref lineIndex, matrixFileContent, out line, false, true, false))
          {
            paramName = FileParsingHelper.DecodeParamLine(line, 1, out nextValue, false, "", "", "=");

            // Tested after decoding so that the closing brace ends this block and is used up. The
            // outer loop then starts at the next block.
            if (line == "}")
            {
              break;
            }

            if (topLayerName == null)
            {
              if (string.Compare(paramName, "CONTEXT", ignoreCase: true) == 0)
              {
                context = nextValue;
              }
              else if (string.Compare(paramName, "TYPE", ignoreCase: true) == 0)
              {
                type = nextValue;
              }
              else if (string.Compare(paramName, "NAME", ignoreCase: true) == 0)
              {
                layerName = nextValue;
              }

              // Tested after every parameter, so the order of the three keys does not matter. For
              // example, CONTEXT=BOARD, TYPE=COMPONENT and NAME=COMP_+_TOP give topLayerName
              // "COMP_+_TOP". The "TOP" check is case-sensitive.
              if (context.ToUpper() == "BOARD" && type.ToUpper() == "COMPONENT" && layerName.Contains("TOP"))
              {
                topLayerName = layerName.ToUpper();
              }

              // Once all three keys are seen without a match, they are cleared so any further
              // parameters in the block start fresh.
              if (layerName != string.Empty && context != string.Empty && type != string.Empty)
              {
                layerName = string.Empty;
                type = string.Empty;
                context = string.Empty;
              }
            }
          }
        }
      }

      if (destDir != null)
      {
        if (steps.Any())
        {
          // Builds <job>/steps/<first step>/layers/<top layer>, all in lower case, using
          // COMP_+_TOP when no top layer was found. For example, step PCB with no match gives
          // steps/pcb/layers/comp_+_top.
          var componentsDir = new DirectoryInfo(Path.Combine(destDir, "steps", steps[0].ToLower(), "layers", (topLayerName ?? "COMP_+_TOP").ToLower()));

          if (componentsDir.Exists)
          {
            // Replaces the list with every file whose name starts with "components". Each name has
            // its extension removed and is upper-cased, then sorted in descending order. For
            // example, components, components2.z and components3 give COMPONENTS3, COMPONENTS2,
            // COMPONENTS.
            componentFiles = componentsDir.EnumerateFiles("components*").Select(f => Path.GetFileNameWithoutExtension(f.Name).ToUpper()).Where(f => !string.IsNullOrEmpty(f)).OrderBy(f => f).Reverse().ToList();
          }

          string profilePath = Path.Combine(destDir, "steps", steps[0].ToLower(), "profile");
          if (File.Exists(profilePath))
          {
            // The profile of the first step replaces any profile text read from the tar root.
            profileFileContent = ImportHelper.GetFileContent(profilePath);
          }
        }
      }
      else
      {
        if (tarBytes != null)
        {
          // Without a directory, compressed component entries are probed by name in the same
          // descending order the directory scan would give.
          if (ChilkatUtils.UntarFileToMemory(tarBytes, "COMPONENTS3.Z") != null)
          {
            componentFiles.Add("COMPONENTS3");
          }

          if (ChilkatUtils.UntarFileToMemory(tarBytes, "COMPONENTS2.Z") != null)
          {
            componentFiles.Add("COMPONENTS2");
          }

          if (ChilkatUtils.UntarFileToMemory(tarBytes, "COMPONENTS.Z") != null)
          {
            componentFiles.Add("COMPONENTS");
          }
        }
      }

      // The list always has at least one entry, so the component option always has a default.
      if (!componentFiles.Any())
      {
        componentFiles.Add("COMPONENTS");
      }

      // The temporary extraction is released here because all text that is still needed is already
      // in memory.
      extracted?.Dispose();
      lineIndex = 0;

      if (profileFileContent != null)
      {
        // Finds the first line whose first space-separated token is U, and stops there. "U MM"
        // gives Metric; any other second token, such as "U INCH", leaves English.
        while (FileParsingHelper.GetNextLine(ref lineIndex, profileFileContent, out line, true, true, false))
        {
          FileParsingHelper.DecodeParamLine(line, 0, out nextValue, false, "", "", " ");
          if (nextValue.ToUpper() == "U")
          {
            FileParsingHelper.DecodeParamLine(line, 1, out nextValue, false, "", "", " ");
            if (nextValue.ToUpper() == "MM")
            {
              units = UnitSystem.Metric;
              return;
            }

            break;
          }
        }
      }

      return;
    }

    /// <summary>
    /// Gets ODB file info.
    /// </summary>
    /// <param name="fileBytes">The file bytes to check.</param>
    /// <param name="fileType">returns type of file. This parameter is passed uninitialized.</param>
    /// <param name="fileVersion">Returns version of file in standard major.minor format. This parameter is passed uninitialized.</param>
    /// <param name="units">Returns units that file was created in. This parameter is passed uninitialized.</param>
    /// <param name="steps">Returns steps in file. This parameter is passed uninitialized.</param>
    /// <param name="componentFiles">Returns component files. This parameter is passed uninitialized</param>
    public static void GetFileInfo(byte[] fileBytes, out ECADFileType fileType, out string fileVersion, out UnitSystem units, out IList<string> steps, out IList<string> componentFiles)
    {
      // Same steps as the path overload, but it has no bare-matrix route. The compression is also
      // not known in advance, so gzip is tried first.
      fileType = ECADFileType.UNKNOWN;
      fileVersion = string.Empty;
      units = UnitSystem.English;
      steps = new List<string>();
      componentFiles = new List<string>();

      // Null or empty input returns the defaults.
      if (fileBytes == null || !fileBytes.Any())
      {
        return;
      }

      string matrixFileContent = null;
      string profileFileContent = null;
      string matrixSumFileContent = null;
      string destDir = null;
      byte[] tarBytes = null;
      TempDirectory extracted = null;

      if (ChilkatUtils.IsTar(fileBytes))
      {
        bool anErrorOccurred = false;
        try
        {
          tarBytes = ChilkatUtils.UnzipGzToMemory(fileBytes);
          if (tarBytes == null && ChilkatUtils.LastError.Contains("decodeErrNum: 6"))
          {
            AppLog.Error(ChilkatUtils.LastError);
            anErrorOccurred = true;
          }

          // A null unzip result without the decode error is taken to mean the bytes were not
          // gzipped, so they are used directly as a plain tar.
          if (tarBytes == null && !anErrorOccurred)
          {
            tarBytes = fileBytes;
          }

          if (tarBytes != null)
          {
            matrixFileContent = ChilkatUtils.UntarFileToString(tarBytes, "matrix");
            profileFileContent = ChilkatUtils.UntarFileToString(tarBytes, "profile");
            matrixSumFileContent = ChilkatUtils.UntarFileToString(tarBytes, ".matrix.sum");
          }
        }
        catch (OutOfMemoryException ex)
        {
          AppLog.Error(ex);
          anErrorOccurred = true;
        }

        if (anErrorOccurred)
        {
          string destinationDirectory = string.Empty;

          // The compression is unknown, so a plain untar is tried first, and gzip only if that
          // fails.
          bool succeeded = ChilkatUtils.Untar(fileBytes, ref destinationDirectory);
          if (!succeeded)
          {
            succeeded = ChilkatUtils.UntarGZ(fileBytes, ref destinationDirectory);
          }

          if (succeeded)
          {
            extracted = new TempDirectory(destinationDirectory, true);
            {
              var baseDir = new DirectoryInfo(destinationDirectory);

              var subDirs = baseDir.GetDirectories();
              if (subDirs.Count() == 1)
              {
                baseDir = subDirs[0];
                destDir = baseDir.FullName;
              }

              var files = baseDir.EnumerateFiles("matrix", SearchOption.AllDirectories).ToList();
              if (files.Any())
              {
                matrixFileContent = File.ReadAllText(files[0].FullName);
              }

              files = baseDir.EnumerateFiles(".matrix.sum", SearchOption.AllDirectories).ToList();
              if (files.Any())
              {
                matrixSumFileContent = File.ReadAllText(files[0].FullName);
              }
            }
          }
        }
      }

      // As in the path overload, a missing matrix means the input is not ODB++.
      if (matrixFileContent == null)
      {
        extracted?.Dispose();
        return;
      }

      fileType = ECADFileType.ODB;

      if (matrixSumFileContent != null)
      {
        fileVersion = ODBHelper.GetFileVersion(matrixSumFileContent);
      }

      int lineIndex = 0;
      string line;
      string nextValue;
      string topLayerName = null;
      while (FileParsingHelper.GetNextLine(ref lineIndex, matrixFileContent, out line, true, true, false))
      {
        string paramName;
        if (line.StartsWith("STEP"))
        {
          while (FileParsingHelper.GetNextLine(ref lineIndex, matrixFileContent, out line, false, true, false))
          {
            paramName = FileParsingHelper.DecodeParamLine(line, 1, out nextValue, false, "", "", "=");
            if (string.Compare(paramName, "NAME") == 0)
            {
              steps.Add(nextValue);
              break;
            }
          }
        }
        else if (line.StartsWith("LAYER"))
        {
          string layerName = string.Empty;
          string context = string.Empty;
          string type = string.Empty;

          while (FileParsingHelper.GetNextLine(ref lineIndex, matrixFileContent, out line, false, true, false))
          {
            paramName = FileParsingHelper.DecodeParamLine(line, 1, out nextValue, false, "", "", "=");

            if (line == "}")
            {
              break;
            }

            if (topLayerName == null)
            {
              if (string.Compare(paramName, "CONTEXT", ignoreCase: true) == 0)
              {
                context = nextValue;
              }
              else if (string.Compare(paramName, "TYPE", ignoreCase: true) == 0)
              {
                type = nextValue;
              }
              else if (string.Compare(paramName, "NAME", ignoreCase: true) == 0)
              {
                layerName = nextValue;
              }

              if (context.ToUpper() == "BOARD" && type.ToUpper() == "COMPONENT" && layerName.Contains("TOP"))
              {
                topLayerName = layerName.ToUpper();
              }

              if (layerName != string.Empty && context != string.Empty && type != string.Empty)
              {
                layerName = string.Empty;
                type = string.Empty;
                context = string.Empty;
              }
            }
          }
        }
      }

      if (destDir != null)
      {
        if (steps.Any())
        {
          var componentsDir = new DirectoryInfo(Path.Combine(destDir, "steps", steps[0].ToLower(), "layers", (topLayerName ?? "COMP_+_TOP").ToLower()));

          if (componentsDir.Exists)
          {
            componentFiles = componentsDir.EnumerateFiles("components*").Select(f => Path.GetFileNameWithoutExtension(f.Name).ToUpper()).Where(f => !string.IsNullOrEmpty(f)).OrderBy(f => f).Reverse().ToList();
          }

          string profilePath = Path.Combine(destDir, "steps", steps[0].ToLower(), "profile");
          if (File.Exists(profilePath))
          {
            profileFileContent = ImportHelper.GetFileContent(profilePath);
          }
        }
      }
      else
      {
        if (tarBytes != null)
        {
          if (ChilkatUtils.UntarFileToMemory(tarBytes, "COMPONENTS3.Z") != null)
          {
            componentFiles.Add("COMPONENTS3");
          }

          if (ChilkatUtils.UntarFileToMemory(tarBytes, "COMPONENTS2.Z") != null)
          {
            componentFiles.Add("COMPONENTS2");
          }

          if (ChilkatUtils.UntarFileToMemory(tarBytes, "COMPONENTS.Z") != null)
          {
            componentFiles.Add("COMPONENTS");
          }
        }
      }

      if (!componentFiles.Any())
      {
        componentFiles.Add("COMPONENTS");
      }

      extracted?.Dispose();
      lineIndex = 0;

      if (profileFileContent != null)
      {
        while (FileParsingHelper.GetNextLine(ref lineIndex, profileFileContent, out line, true, true, false))
        {
          FileParsingHelper.DecodeParamLine(line, 0, out nextValue, false, "", "", " ");
          if (nextValue.ToUpper() == "U")
          {
            FileParsingHelper.DecodeParamLine(line, 1, out nextValue, false, "", "", " ");
            if (nextValue.ToUpper() == "MM")
            {
              units = UnitSystem.Metric;
              return;
            }

            break;
          }
        }
      }

      return;
    }

    /// <summary>
    /// Gets a collection of ECAD import options for the specified ECAD file.
    /// </summary>
    /// <param name="filePath">Path to ECAD file.</param>
    /// <returns>A collection of ECAD import options.</returns>
    public static List<ECADImportOption> GetECADOptions(string filePath)
    {
      // Assume that step[0] is the one that will be selected.
      IList<string> steps, componentFiles;
      string fileVersion;
      UnitSystem units;
      ECADFileType fileType;
      // Only steps and componentFiles are used; the type, version and units are thrown away. A
      // file that is not ODB++ still gives options, with an empty step list and the default
      // COMPONENTS entry.
      ODBHelper.GetFileInfo(filePath, out fileType, out fileVersion, out units, out steps, out componentFiles);

      return ODBHelper.GetECADOptions(steps, componentFiles);
    }

    /// <summary>
    /// Gets a collection of ECAD import options for the specified ECAD file.
    /// </summary>
    /// <param name="fileBytes">ECAD file bytes.</param>
    /// <returns>A collection of ECAD import options.</returns>
    public static List<ECADImportOption> GetECADOptions(byte[] fileBytes)
    {
      // Assume that step[0] is the one that will be selected.
      IList<string> steps, componentFiles;
      string fileVersion;
      UnitSystem units;
      ECADFileType fileType;
      ODBHelper.GetFileInfo(fileBytes, out fileType, out fileVersion, out units, out steps, out componentFiles);

      return ODBHelper.GetECADOptions(steps, componentFiles);
    }

    /// <summary>
    /// Gets a collection of ECAD import options.
    /// </summary>
    /// <param name="steps">Steps available in file.</param>
    /// <param name="componentFiles">Component files in file.</param>
    /// <returns>Collection of ECAD import options.</returns>
    public static List<ECADImportOption> GetECADOptions(IList<string> steps, IList<string> componentFiles)
    {
      // Options are added in a fixed order: consolidate shape names, step, component file, BOM.
      // Global options are added last.
      List<ECADImportOption> opts = new List<ECADImportOption>();

      ECADImportOption opt = new ECADImportOption()
      {
        ID = ImportHelper.ODB_CADVANCECONSOL,
        Name = "Consolidate CADVance Shape Names",
        Value = false,
        EditType = ECADImportOptionEditType.Boolean
      };
      opts.Add(opt);

      opt = new ECADImportOption()
      {
        ID = ImportHelper.ODB_SELECTEDSTEP,
        Name = "Step",
        SelectionListItems = steps.Where(s => !s.ToUpper().Contains("BAK")).Select(s => new SelectionListItem { Key = s, Value = s }).ToList(),
        Value = Convert.ToString(steps.FirstOrDefault()),
        EditType = ECADImportOptionEditType.SelectionList
      };
      opts.Add(opt);

      opt = new ECADImportOption()
      {
        ID = ImportHelper.ODB_SELECTCOMPONENTFILE,
        Name = "Component File",
        SelectionListItems = componentFiles.Select(s => new SelectionListItem { Key = s, Value = s }).ToList(),
        Value = Convert.ToString(componentFiles.FirstOrDefault()),
        EditType = ECADImportOptionEditType.SelectionList
      };
      opts.Add(opt);

      opt = new ECADImportOption()
      {
        ID = ImportHelper.GENERAL_IMPORTBOM,
        Name = "Import BOM Data",
        Value = false,
        EditType = ECADImportOptionEditType.Boolean
      };
      opts.Add(opt);

      ImportHelper.AddGlobalECADOptions(ECADFileType.ODB, opts);

      return opts;
    }

    /// <summary>
    /// Extracts the ODB++ matrix file to the specified directory.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <param name="destDir">Destination directory.</param>
    /// <param name="matrixFile">Returns full path to matrix file. This parameter is passed uninitialized.</param>
    /// <returns>True if the matrix file exists in the specified directory.</returns>
    private static bool ExtractMatrixFile(string fileName, string destDir, out string matrixFile)
    {
      matrixFile = null;

      // TryUntar takes destDir by ref, so the folder searched next is whatever the call leaves
      // there. The search is recursive and takes the first "matrix" found.
      if (ChilkatUtils.TryUntar(fileName, "matrix", ref destDir))
      {
        DirectoryInfo dir = new DirectoryInfo(destDir);
        var files = dir.EnumerateFiles("matrix", SearchOption.AllDirectories);
        if (files.Count() > 0)
        {
          matrixFile = files.First().FullName;
        }
      }

      // True only when a matrix path was found.
      return !string.IsNullOrEmpty(matrixFile);
    }

    /// <summary>
    /// Returns true if specified file is an ODB++ file.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <returns>True if specified file is an ODB++ file.</returns>
    public static bool IsODBFile(string fileName)
    {
      bool bRet = false;

      // The temporary directory only lives for the check and is disposed before the method
      // returns.
      using (TempDirectory dir = new TempDirectory())
      {
        string extractDir = dir.BaseDir;
        string matrixFile;

        if (ODBHelper.ExtractMatrixFile(fileName, extractDir, out matrixFile))
        {
          bRet = ODBHelper.IsODBMatrixFile(matrixFile);
        }
      }

      // When the archive check fails, the path itself is tested as a bare matrix file.
      return bRet || ODBHelper.IsODBMatrixFile(fileName);
    }

    /// <summary>
    /// Returns true if specified file is an ODB++ matrix file.
    /// </summary>
    /// <param name="fileName">Full path to file.</param>
    /// <returns>True if specified file is an ODB++ matrix file.</returns>
    public static bool IsODBMatrixFile(string fileName)
    {
      return IsODBMatrix(ImportHelper.GetFileContent(fileName));
    }

    /// <summary>
    /// Returns true if specified file is an ODB++ matrix file.
    /// </summary>
    /// <param name="filebytes">The file bytes to check.</param>
    /// <returns>True if specified file is an ODB++ matrix file.</returns>
    public static bool IsODBMatrixFile(byte[] filebytes)
    {
      // The bytes are decoded as ASCII before the text test.
      return IsODBMatrix(ImportHelper.GetFileContent(filebytes, new ASCIIEncoding()));
    }

    /// <summary>
    /// Returns true if the specified string is an ODB++ matrix file.
    /// </summary>
    /// <param name="fileContent">The string to check.</param>
    /// <returns>True if the specified string is an ODB++ matrix file.</returns>
    public static bool IsODBMatrix(string fileContent)
    {
      // Both "STEP {" and "LAYER {" must appear anywhere in the text, in any case, with exactly
      // one space before the brace.
      return Regex.IsMatch(fileContent, @"STEP {", RegexOptions.IgnoreCase | RegexOptions.Multiline) &&
          Regex.IsMatch(fileContent, @"LAYER {", RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }

    /// <summary>
    /// Gets the version of the specified ODB++ matrix file.
    /// </summary>
    /// <param name="fileContent">Content of the matrix sum file.</param>
    /// <returns>Returns version of file in standard major.minor format.</returns>
    public static string GetFileVersion(string fileContent)
    {
      // Takes the first line that starts with VERSION= and keeps only letters, digits and dots
      // after it. For example, "VERSION=7.0" gives "7.0". With no match, the group value is empty,
      // so the result is empty.
      var m = Regex.Match(fileContent, @"^VERSION=([0-9A-Z\.]+)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
      string Version = string.Empty;
      if (m.Groups.Count > 1)
      {
        Version = m.Groups[1].Value.ToUpper().Trim();
      }

      return Version;
    }
  }
}
