/*
 * Wraps a working directory that may be removed on Dispose. An existing path is used as is and, by
 * default, is not deleted. An empty or missing path leads to a new, randomly named folder under
 * the system temp path, which is marked deletable. Delete clears file attributes before removing
 * the tree.
 */
namespace Zaldazo.Utilities {
   using System;
   using System.IO;
   using System.Collections.Generic;

   public class TempDirectory : IDisposable {
      #region Properties
      public string BaseDir {
         get {
            if (_baseDir == null) {
               return string.Empty;
            } else {
               return _baseDir.FullName;
            }
         }
         // The given value is used only if it already exists, and the previously owned directory
         // is deleted first when CanDelete is set. Any other value is ignored, and a fresh random
         // folder is created under the temp path instead.
         set {
            if (Directory.Exists(value)) {
               if (CanDelete) {
                  Delete();
               }
               _baseDir = new DirectoryInfo(value);
               CanDelete = false;
            } else {
               _baseDir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
               _baseDir.Create();
            }
         }
      }

      protected DirectoryInfo _baseDir;

      public bool CanDelete {
         get;
         private set;
      }
      #endregion

      // constructors
      public TempDirectory() : this(string.Empty, true) { }
      public TempDirectory(string path) : this(path, false) { }
      /// <summary>
      /// CanDelete is assigned after BaseDir, which overrides the false set by the setter. An
      /// existing path takes canDelete from the caller, while a created temp folder is always
      /// deletable.
      /// </summary>
      public TempDirectory(string path, bool canDelete) {
         this.BaseDir = path;
         this.CanDelete = (Directory.Exists(path)) ? canDelete : true;
      }
      public void Delete() {
         if (_baseDir == null) {
            return;
         }
         Stack<DirectoryInfo> dirs = new Stack<DirectoryInfo>();
         dirs.Push(_baseDir);

         while (dirs.Count > 0) {
            DirectoryInfo cur = dirs.Pop();

            // Clearing ReadOnly, Hidden and Archive lets the later deletes succeed, since deleting
            // a read-only file fails.
            cur.Attributes &= ~FileAttributes.Archive
                            & ~FileAttributes.Hidden
                            & ~FileAttributes.ReadOnly
                            ;

            Array.ForEach(cur.GetDirectories(), dirs.Push);
            Array.ForEach(cur.GetFiles(), delegate(FileInfo f) {
               f.Attributes &= ~FileAttributes.Archive
                               & ~FileAttributes.Hidden
                               & ~FileAttributes.ReadOnly
                               ;
               f.Delete();
            });
         }

         // After the files are gone, this removes the empty directory tree. Setting the field to
         // null makes BaseDir return "" and turns later Delete or Dispose calls into no-ops.
         _baseDir.Delete(true);
         _baseDir = null;
      }

      public void Dispose() {
         if (_baseDir == null) {
            return;
         }

         // Directories adopted through the path constructors are left in place unless canDelete
         // was true.
         if (CanDelete && _baseDir.Exists) {
            Delete();
         }
      }

      // ToString
      public override string ToString() {
         return this.BaseDir;
      }
   }
}
