/*
 * Encrypts and decrypts text with an RC4-style stream cipher keyed by the MD5 hex digest of the
 * caller's key. GetPermVector builds the 256-entry permutation once per instance and caches it,
 * then hands out a copy. Encrypt and Decrypt each run the same keystream over that copy and XOR
 * every character. Encrypt writes the resulting character codes as decimal numbers joined by '|',
 * and Decrypt parses that form back before the identical XOR pass.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace Draderel.Utils
{

    public class RC4
    {

        #region Data members

        private readonly string key = string.Empty;
        /// <summary>
        /// Cache of built permutations, keyed by a hash of the stored key; it holds at most one
        /// entry per instance because the key is readonly.
        /// </summary>
        private readonly Dictionary<string, Dictionary<int, int>> permVectors = new Dictionary<string, Dictionary<int, int>>();

        #endregion


        #region Domain methods

        public RC4(string key)
        {
            // The key is kept as its 32-character lowercase hex digest, so the key schedule below
            // cycles over those characters.
            this.key = Md5(key);
        }

        public string Encrypt(string text)
        {
            // Each call starts from the same initial permutation, so the same instance produces
            // the same keystream every time.
            Dictionary<int, int> vector = GetPermVector();

            int num = text.Length;
            int index = 0;
            int num3 = 0;
            char[] encryptBytes = text.ToCharArray();

            for (int i = 0; i < num; i++)
            {
                index = (index + 1) % 0x100;
                num3 = (num3 + vector[index]) % 0x100;

                Swap(ref vector, index, num3);

                int num4 = encryptBytes[i];
                // XOR with a keystream value is its own inverse, which is why Decrypt repeats
                // exactly these steps.
                num4 ^= vector[(vector[index] + vector[num3]) % 0x100];
                encryptBytes[i] = (char)num4;
            }

            string text1 = string.Empty;
            foreach (char c in encryptBytes)
            {
                // Codes 65 and 7 become "65|7|" here, and the trailing bar is removed below.
                text1 += ((int)c).ToString() + "|";
            }

            if ((text1.Length > 0) && ('|' == text1[text1.Length - 1]))
                text1 = text1.Substring(0, text1.Length - 1);

            return text1;
        }

        public string Decrypt(string inputText)
        {
            string[] words = inputText.Split('|');
            string s = string.Empty;
            foreach (var w in words)
            {
                // Each decimal word is turned back into one character, rebuilding the ciphertext
                // that Encrypt produced.
                s += ((char)(Convert.ToInt32(w))).ToString();
            }

            Dictionary<int, int> vector = GetPermVector();

            int num = s.Length;
            int index = 0;
            int num3 = 0;
            char[] toDecrypt = s.ToCharArray();
            for (int i = 0; i < num; i++)
            {
                index = (index + 1) % 0x100;
                num3 = (num3 + vector[index]) % 0x100;

                Swap(ref vector, index, num3);

                int num4 = toDecrypt[i];
                num4 ^= vector[(vector[index] + vector[num3]) % 0x100];
                toDecrypt[i] = (char)num4;
            }

            string result = string.Empty;
            foreach (char c in toDecrypt)
            {
                result += c;
            }

            return result;
        }

        #endregion


        #region Helper methods

        private static void Swap(ref Dictionary<int, int> dictionary, int index1, int index2)
        {
            int arrayIndex = dictionary[index1];
            dictionary[index1] = dictionary[index2];
            dictionary[index2] = arrayIndex;
        }

        private Dictionary<int, int> GetPermVector()
        {
            // Hashing the stored digest again gives the cache lookup key.
            string key = Md5(this.key);
            if (!this.permVectors.ContainsKey(key))
            {
                Dictionary<int, int> vector = new Dictionary<int, int>();
                for (int i = 0; i < 0x100; i++)
                {
                    vector.Add(i, i);
                }
                int num = 0;
                int length = this.key.Length;
                // Each step mixes the slot value and one key character into num and swaps,
                // scrambling the identity table.
                for (int j = 0; j < 0xff; j++)
                {
                    int num4 = this.key[j % length];
                    num = (num + vector[j] + num4) % 0x100;
                    Swap(ref vector, j, num);
                }
                this.permVectors[key] = vector;
            }
            // A copy is returned because Encrypt and Decrypt swap entries, and changing the cached
            // table would alter later keystreams.
            return new Dictionary<int, int>(this.permVectors[key]);
        }

        private static string Md5(string input)
        {
            if (input == null) return string.Empty;
            var md5 = MD5.Create();
            byte[] inputBytes = Encoding.ASCII.GetBytes(input);
            byte[] hash = md5.ComputeHash(inputBytes);
            var stb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // Two lowercase hex digits per byte turn the 16-byte hash into a 32-character
                // string.
                stb.Append(hash[i].ToString("x2"));
            }
            return stb.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Holds an object passed to the constructor; the value can be read afterwards but is set only
    /// there.
    /// </summary>
    public class ProtectedValue
    {
        public object Value { get; private set; }
        public ProtectedValue(object value)
        {
            this.Value = value;
        }
    }
    public class EncodeProtectedValue
    {
        public object Value { get; private set; }
        public EncodeProtectedValue(object value)
        {
            this.Value = value;
        }
    }
}
