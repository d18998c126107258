/*
 * Static helpers over System.IO that delete one file if it exists, move or rename a file, copy a
 * file with overwrite, and delete every file directly inside a folder.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace SolsaBex
{
    public class FileHelper
    {
        //delete
        public static void Delete(string Path)
        {
            // A missing file is not an error; the call then does nothing.
            if (IsExist(Path) == true)
            {
                try
                {
                    File.Delete(Path);
                }
                catch (Exception ex)
                {
                    // The new exception keeps the message and carries the original as its inner
                    // exception.
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        //file is exist
        public static Boolean IsExist(string path)
        {
            return File.Exists(path);
        }

        public static void MoveAndReNameFile(string sourcePath, string destPath)
        {
            try
            {
                System.IO.FileInfo fileinfo = new System.IO.FileInfo(sourcePath);
                // Moving onto a path where a file already exists throws.
                fileinfo.MoveTo(destPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void CopyFile(string sourcePath, string destPath)
        {
            try
            {
                // The final true overwrites an existing destination file.
                System.IO.File.Copy(sourcePath, destPath, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void AllDelete(string Path)
        {
            // Only files directly in the folder are deleted; subfolders and their files stay.
            System.IO.FileInfo[] files = new DirectoryInfo(Path).GetFiles();
            for (int i = 0; i < files.Length; ++i)
            {
                try
                {
                    files[i].Delete();
                }
                catch (Exception ex)
                {
                    // The first failure stops the loop, and the files deleted before it stay
                    // deleted.
                    throw new Exception(ex.Message, ex);
                }
            }
        }
    }
}
