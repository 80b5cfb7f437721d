using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace de.cyteza.config_lib
{
    public class CMutex
    {
        private static object _lockObj = new object();
        private static Mutex _mutex = null;

        public static string CreateKey(string _Tag, string _file)
        {
            return "[QC" + _Tag + "!MUTEX!" + getMd5Hash(_file.ToUpper()).ToUpper() + "]";
        }

        public static bool Exist(string _key)
        {
            try
            {
                Mutex.OpenExisting(_key).Close();
                return true;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return false;
            }
            catch (Exception e)
            {
                CLog.Error.LogFile(e.Message);
                return false;
            }
        }

        public static bool Create(string _key)
        {
            bool createdNew = false;

            try
            {
                _mutex = new Mutex(false, _key, out createdNew);

                if (createdNew)
                {
                    _mutex.WaitOne();
                    return true;
                }

                _mutex.Close();
                _mutex = null;
            }
            catch (Exception e)
            {
                CLog.Error.Log("#error.project.lock", e);

                _mutex = null;
            }

            return false;
        }

        public static void Free()
        {
            if (_mutex != null)
            {
                _mutex.ReleaseMutex();
                _mutex.Close();
                _mutex = null;
            }
        }

        private static string getMd5Hash(string input)
        {
            //Create a new instance of the MD5CryptoServiceProvider object.
            var md5Hasher = System.Security.Cryptography.MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            var data = md5Hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sb.ToString();
        }
    }
}
