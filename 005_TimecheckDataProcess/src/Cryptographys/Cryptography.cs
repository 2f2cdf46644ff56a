using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;


namespace Cryptographys
{
    public class Cryptography
    {

        #region Decrypt
        /// <summary>
        /// Only the text before the first comma is decoded. Spaces are turned back into '+' so that
        /// a Base64 value whose '+' signs became spaces still decodes.
        /// </summary>
        public static string Decrypt(string str)
        {
            string[] arr = str.Split(",".ToCharArray());
            str = arr[0];
            str = str.Replace(" ", "+");
            byte[] EncryptedBytes = Convert.FromBase64String(str);
            // Key and IV come from the same derivation stream, key first. Swapping the two
            // GetBytes calls or their sizes gives different bytes, and existing ciphertext no
            // longer decrypts.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes("", new byte[] { 
			0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
			0x00
		});
            // 0x20 is a 32-byte (256-bit) key and 0x10 a 16-byte IV matching Rijndael's default
            // block. The plaintext is read as UTF-16, unlike the DES methods below, which use
            // UTF-8.
            return System.Text.Encoding.Unicode.GetString(Decrypt(EncryptedBytes, pdb.GetBytes(0x20), pdb.GetBytes(0x10)));
        }
        /// <summary>
        /// For Passing the byteArrayEncrypt, Key And IV for Decryption
        /// </summary>       

        private static byte[] Decrypt(byte[] byteArrayToEncrypt, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();

            alg.Key = Key;
            alg.IV = IV;

            CryptoStream cs = new CryptoStream(ms,
                alg.CreateDecryptor(), CryptoStreamMode.Write);

            cs.Write(byteArrayToEncrypt, 0, byteArrayToEncrypt.Length);

            // Closing the CryptoStream writes the final block and strips padding, so it must come
            // before ms.ToArray(). ToArray still works after the MemoryStream is closed.
            cs.Close();

            byte[] decryptedData = ms.ToArray();

            ms.Close();

            return decryptedData;
        }
        /// <summary>
        ///  Calling this method with TWO parameter    
        ///  Method : Decrypt    
        ///  It Returns String.Empty in case Exception occurs    
        ///  This method is used to decrypt the input string using the key.    
        ///  First parameter, 'stringToDecrypt' is input string,     
        ///  Whereas, second parameter,'sEncryptionKey', is a Key, using which we are    
        ///  decrypting original string.    
        /// </summary>    
        /// <param name="stringToDecrypt"></param>    
        /// <param name="sEncryptionKey"></param>    
        /// <returns>string</returns> 
        /// 
        public static string Decrypt(string stringToDecrypt, string sEncryptionKey)
        {
            // A key shorter than 8 characters makes Substring throw, and the method then returns
            // an empty string. The IV must stay identical to the one in Encrypt.
            byte[] key = { };
            byte[] IV = { 10, 20, 30, 40, 50, 60, 70, 80 };
            byte[] inputByteArray = new byte[stringToDecrypt.Length];
            try
            {
                // Only the first 8 characters form the DES key. Non-ASCII characters give more
                // than 8 UTF-8 bytes, which DES rejects, and that also ends in an empty result.
                key = System.Text.Encoding.UTF8.GetBytes(sEncryptionKey.Substring(0, 8));
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                inputByteArray = Convert.FromBase64String(stringToDecrypt);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock removes the padding; reading ms before it would miss the last
                // block.
                cs.FlushFinalBlock();
                System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                return encoding.GetString(ms.ToArray());
            }
            catch (Exception exc)
            {
                WriteErrorToEventLog("Cryptography", "function : Decrypt ; Error : " + exc.ToString());
                // An empty return means either failure or empty plaintext; callers cannot tell
                // which.
                return string.Empty;
            }
        }


        /// <summary> 
        ///  Calling this method with TWO parameter
        ///  Method : Encrypt
        ///  Return : String
        ///  This method is used to encrypt the input string using the key.
        ///  First parameter, 'stringToEncrypt' is input string, 
        ///  Whereas, second parameter,'sEncryptionKey', is a Key, using which we are 
        /// encrypting original string.
        /// </summary>
        /// <param name="stringToEncrypt"></param>
        /// <param name="sEncryptionKey"></param>
        /// <returns>string</returns>
        /// 
        public static string Encrypt(string stringToEncrypt, string sEncryptionKey)
        {

            byte[] key = { };
            byte[] IV = { 10, 20, 30, 40, 50, 60, 70, 80 };

            try
            {
                key = System.Text.Encoding.UTF8.GetBytes(sEncryptionKey.Substring(0, 8));
                byte[] inputByteArray;
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                inputByteArray = System.Text.Encoding.UTF8.GetBytes(stringToEncrypt);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception exc)
            {
                WriteErrorToEventLog("Cryptography", "function : Encrypt ; Error : " + exc.ToString());
                return string.Empty;
            }
        }



        /// <summary>
        /// Reads the appSettings value written by ProjectInstaller.OverwriteConnectionString and
        /// decrypts it with the same key. A missing entry throws on ToString().
        /// </summary>
        public static string GetDecryptedConnectionString()
        {
            string Encrypteddata = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"].ToString();

            string decryptConnection = Decrypt(Encrypteddata, "ENCRYPTION_KEY_PLACEHOLDER");
            return decryptConnection;
        }


        public static void WriteErrorToEventLog(string applicationName, string msg)
        {
            string logSource = "TC2.9.0DataProcessLogSource";
            string logname = "TC2.9.0DataProcessLog";

            // Frame 1 is the caller. Its file name and line are only available when symbol files
            // are present; otherwise they are null and 0.
            System.Diagnostics.StackFrame callStack = new System.Diagnostics.StackFrame(1, true);
            int lineNumber = callStack.GetFileLineNumber();

            string msgtemp = callStack.GetFileName() + "\r\n";

            msgtemp += "Line: " + lineNumber.ToString() + "\r\n";

            msg = msgtemp + msg;

            // Creating an event source needs administrative rights. Without them this check or the
            // creation throws.
            if (!System.Diagnostics.EventLog.SourceExists(logSource))
            {
                System.Diagnostics.EventLog.CreateEventSource(logSource, logname);
            }

            // The caller's line number doubles as the event ID.
            System.Diagnostics.EventLog.WriteEntry(logSource, msg, System.Diagnostics.EventLogEntryType.Error, lineNumber);
        }

        #endregion

    }
}
