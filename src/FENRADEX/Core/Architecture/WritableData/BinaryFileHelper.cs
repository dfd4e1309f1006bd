/*
 * Writes a byte array to a file and reads a whole file back into a byte array. The using
 * declarations dispose each stream when its method returns.
 */
using System.IO;

namespace FENRADEX.Core.Architecture.WritableData
{
    public static class BinaryFileHelper
    {
        /// <summary>
        /// FileMode.Create truncates an existing file, so a shorter save leaves no old bytes
        /// behind.
        /// </summary>
        public static void SaveFile(byte[] bytes, string path)
        {
            using FileStream saveFile = new FileStream(path, FileMode.Create, FileAccess.Write);

            saveFile.Write(bytes, 0, bytes.Length);
            saveFile.Flush();
            saveFile.Close();
        }

        public static byte[] LoadFile(string path)
        {
            using FileStream saveFile = new FileStream(path, FileMode.Open, FileAccess.Read);

            // The buffer is sized to the file length at the time it is opened.
            byte[] bytes = new byte[saveFile.Length];

            saveFile.Read(bytes, 0, bytes.Length);
            saveFile.Close();

            return bytes;
        }
    }
}
