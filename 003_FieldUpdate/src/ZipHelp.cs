/*
 * Uses SharpZipLib to pack one file into a single-entry zip archive and to extract a
 * password-protected archive into a folder. Zip copies the source through a buffer into one entry
 * named after the source file. UnZip walks the entries in order, creating folders and writing
 * files under the destination, and returns a boolean instead of throwing.
 */
namespace FieldUpdate
{
    using System;
    using System.IO;
    using ICSharpCode.SharpZipLib.Zip;

    internal class ZipHelp
    {
        public static void Zip(string SrcFile, string DstFile, int BufferSize)
        {
            FileStream stream = new FileStream(SrcFile, FileMode.Open, FileAccess.Read);
            FileStream baseOutputStream = new FileStream(DstFile, FileMode.Create, FileAccess.Write);
            ZipOutputStream stream3 = new ZipOutputStream(baseOutputStream);
            byte[] buffer = new byte[BufferSize];
            ZipEntry entry = new ZipEntry(Path.GetFileName(SrcFile));
            stream3.PutNextEntry(entry);
            int count = 0;
            do
            {
                // The final pass reads zero bytes and writes nothing, which ends the loop.
                count = stream.Read(buffer, 0, buffer.Length);
                stream3.Write(buffer, 0, count);
            }
            while (count > 0);
            stream3.Close();
            baseOutputStream.Close();
            stream.Close();
        }

        public static bool UnZip(string SrcFile, string DstFile, int BufferSize)
        {
            // The BufferSize argument is always replaced, so every extraction reads in fixed
            // chunks of 0x1bf00 bytes.
            BufferSize = 0x1bf00;
            try
            {
                FileStream baseInputStream = new FileStream(SrcFile, FileMode.Open, FileAccess.Read);
                ZipInputStream stream2 = new ZipInputStream(baseInputStream);
                stream2.Password = "ZIP_PASSWORD_PLACEHOLDER";
                byte[] buffer = new byte[BufferSize];
                ZipEntry nextEntry = null;
                int num = 0;
                // The trailing separator stops a sibling folder such as "out2" from passing the
                // prefix check for "out".
                string basePath = Path.GetFullPath(DstFile + @"\");
                while ((nextEntry = stream2.GetNextEntry()) != null)
                {
                    string entryPath = Path.GetFullPath(DstFile + @"\" + nextEntry.Name);
                    if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new IOException("Archive entry lies outside the target folder: " + nextEntry.Name);
                    }
                    if (nextEntry.IsDirectory)
                    {
                        Directory.CreateDirectory(entryPath);
                        continue;
                    }
                    // Parent folders are created here because a file entry can come before its
                    // directory entry, or have no directory entry at all.
                    Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                    FileStream stream3 = new FileStream(entryPath, FileMode.Create, FileAccess.Write);
                    while ((num = stream2.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        stream3.Write(buffer, 0, num);
                    }
                    stream3.Close();
                }
                stream2.Close();
                baseInputStream.Close();
            }
            catch
            {
                // Any failure returns false, including the outside-folder check above and a wrong
                // password.
                return false;
            }
            return true;
        }
    }
}
