using System.IO;
using System.Security.Cryptography;

namespace Networking
{
    /// <summary>
    /// The file cipher of the exported data: DES with a key of its own.
    /// </summary>
    public class Unpacker
    {
        internal static readonly byte[] Key = { 0x44, 0x52, 0x41, 0x56, 0x4F, 0x56, 0x41, 0x4E };

        public void DecryptFile(string inFile, string outFile)
        {
            using (DES des = DES.Create())
            using (FileStream input = File.OpenRead(inFile))
            using (CryptoStream plain = new CryptoStream(input, des.CreateDecryptor(Key, Key), CryptoStreamMode.Read))
            using (FileStream output = File.Create(outFile))
            {
                plain.CopyTo(output);
            }
        }
    }
}
