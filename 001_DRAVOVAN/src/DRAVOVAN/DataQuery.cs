using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BRANOLIN;
using ICSharpCode.SharpZipLib.GZip;

namespace DRAVOVAN
{
    /// <summary>
    /// 数据查询、配置、机器码与加解密
    /// </summary>
    public class DataQuery
    {
        /// <summary>
        /// The rows of sql run on the SQLite file dbname in the program folder. DataCon shows any
        /// error; an error or no rows gives an empty table.
        /// </summary>
        public DataTable GetDsFormSql(string sql, string dbname)
        {
            DataRow[] rows = new DataCon().getSelectDR(sql, Application.StartupPath + Path.DirectorySeparatorChar + dbname);
            return rows.Length > 0 ? rows[0].Table : new DataTable();
        }

        public DataTable GetDatatableFromMinDB(string sql, string dbname)
        {
            return GetDsFormSql(sql, dbname);
        }

        public DataTable ExecuteQuery(string sql, string dbname)
        {
            return GetDsFormSql(sql, dbname);
        }

        public bool FormExist(string name)
        {
            return Application.OpenForms[name] != null;
        }

        public bool CheckForms(string name)
        {
            return FormExist(name);
        }

        /// <summary>
        /// The settings live in DataCon's key/value table, created here when it is missing.
        /// </summary>
        private static DataCon Settings()
        {
            DataCon con = new DataCon();
            con.ExecSql("CREATE TABLE IF NOT EXISTS PE_KEYVALUE (KEYNAME TEXT, KEYVALUE TEXT, KEYDESC TEXT)");
            return con;
        }

        public string ReadConfig(string key)
        {
            return Settings().getstrKeyValue(key);
        }

        public void SetConfig(string key, string value)
        {
            Settings().setKeyValue(key, value, "");
        }

        public string ReadUserSetting(string key)
        {
            return ReadConfig(key);
        }

        public string ReadSystemSetting(string key)
        {
            return ReadConfig(key);
        }

        public void SaveUpdateInfo(string version, string path, string clientVersion, string serverVersion, string serverPath)
        {
            SetConfig("UpdateVersion", version);
            SetConfig("UpdatePath", path);
            SetConfig("UpdateClientVersion", clientVersion);
            SetConfig("ServerVersion", serverVersion);
            SetConfig("ServerPath", serverPath);
        }

        /// <summary>
        /// Starts the update program saved by SaveUpdateInfo, waiting for it when asked.
        /// </summary>
        public void RunUpdate(bool wait)
        {
            Process update = Process.Start(ReadConfig("UpdatePath"));
            if (wait && update != null) update.WaitForExit();
        }

        /// <summary>
        /// A hash of this machine's name and first network card address, the same on every call.
        /// </summary>
        public string GetMachineCode()
        {
            string address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .OrderBy(n => n.Name)
                .Select(n => n.GetPhysicalAddress().ToString())
                .FirstOrDefault();
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + address));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        public string Encrypt(string text, string key)
        {
            using (DES des = CreateDes(key))
            {
                byte[] plain = Encoding.Default.GetBytes(text);
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string Decrypt(string text, string key, Encoding encoding)
        {
            using (DES des = CreateDes(key))
            {
                byte[] cipher = Convert.FromBase64String(text);
                return encoding.GetString(des.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>
        /// DES with the key's first eight bytes, zero-padded, as both key and IV.
        /// </summary>
        private static DES CreateDes(string key)
        {
            byte[] bytes = new byte[8];
            byte[] keyBytes = Encoding.Default.GetBytes(key);
            Array.Copy(keyBytes, bytes, Math.Min(keyBytes.Length, bytes.Length));
            DES des = DES.Create();
            des.Key = bytes;
            des.IV = bytes;
            return des;
        }

        public void DecompressFile(string inFile, string outFile)
        {
            using (FileStream input = File.OpenRead(inFile))
            using (FileStream output = File.Create(outFile))
            {
                GZip.Decompress(input, output, false);
            }
        }
    }
}
