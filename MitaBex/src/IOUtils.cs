/*
 * Copies a directory's files into a destination, creating it if needed, then recurses into each
 * subdirectory when copySubDirs is set. Every level has its own try, so a failure is logged and
 * shown in an error box, and the parent level goes on with its remaining subdirectories.
 */
using System;
using System.IO;

namespace MitaBex {
  public class IOUtils {
    public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs = true, bool overwrite = true) {
      try {
        Logger.Debug("Copying directory: \n" + sourceDirName + "\n->" + destDirName + "\nRecursive:" + copySubDirs.ToString());
        var dir = new DirectoryInfo(sourceDirName);
        if (!dir.Exists) {
          throw new DirectoryNotFoundException(
            "Source directory does not exist or could not be found: " + sourceDirName);
        }

        // Subdirectories are listed before the destination is created, so a destination inside the
        // source is not copied into itself at this level.
        var dirs = dir.GetDirectories();
        // If the destination directory doesn't exist, create it. 
        if (!Directory.Exists(destDirName)) {
          Directory.CreateDirectory(destDirName);
        }

        // Get the file contents of the directory to copy.
        FileInfo[] files = dir.GetFiles();
        foreach (FileInfo file in files) {
          string temppath = Path.Combine(destDirName, file.Name);
          file.CopyTo(temppath, overwrite);
        }

        // If copySubDirs is true, copy the subdirectories.
        if (copySubDirs) {
          foreach (DirectoryInfo subdir in dirs) {
            string temppath = Path.Combine(destDirName, subdir.Name);
            DirectoryCopy(subdir.FullName, temppath, copySubDirs, overwrite);
          }
        }
      } catch (Exception ex) {
        Logger.Error(ex.Message);
        DialogUtils.ShowErrMsg(ex.Message);
      }
    }

  }
}
