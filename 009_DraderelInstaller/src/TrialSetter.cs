using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace Draderel.Installer
{
    class TrialSetter
    {
        const string regPath_one = @"SOFTWARE\telmevik software\unicorn 2\";
        const string regPath_two = @"SOFTWARE\{1FB40DF4-28D9-4D31-8903-CF7557430BB5.}\";
        readonly string filePath_one = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "Draderel";
        const string filePath_two = @"C:\Windows\System32\uni2";
        public string trialDate = string.Empty;
        private static readonly Random random = new Random((int)DateTime.Now.Ticks);

        public bool checkTrial()
        {
            bool value = readFile();
            if(readReg())
            {
                value = true;
            }
            return value;
        }
        
        private bool readFile()
        {
            string item_one = string.Empty, item_two = string.Empty;
            try
            {
                item_one = BitConverter.ToString(File.ReadAllBytes(filePath_one));
            }
            catch { }
            try
            {
                item_two = BitConverter.ToString(File.ReadAllBytes(filePath_two));
            }
            catch { }
            // Only presence is checked, not content. A file that is unreadable, missing or empty
            // counts as no marker.
            if (!string.IsNullOrEmpty(item_one) || !string.IsNullOrEmpty(item_two))
            {
                return true;
            }
            return false;
        }

        private bool readReg()
        {
            try
            {
                var keys = Draderel.Common.RegistryAccess.Get(false).GetAllKeys();
                foreach (var item in keys)
                {
                    // Value names containing any of these substrings are ignored. The first other
                    // name is taken as an earlier trial marker.
                    if(item.ToUpper().Contains("INSTA") || item.ToUpper().Contains("PASS") || item.ToUpper().Contains("USER") || item.ToUpper().Contains("SA") || item.ToUpper().Contains("TOKEN") || item.ToUpper().Contains("DATE"))
                    {
                        continue;
                    }
                    return true;
                }
            }
            catch { }
            try
            {
                using(var key = Registry.LocalMachine.OpenSubKey(regPath_two))
                {
                    // Any value under this key counts as a marker, whatever its name or data.
                    if(key != null && key.GetValueNames().Length > 0)
                    {
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        public bool setTrial()
        {
            char[] date = calcTimeStamp();
            Draderel.Common.RegistryAccess registryAccess = Draderel.Common.RegistryAccess.Get(true);
            registryAccess.Path = regPath_one;
            registryAccess[new string(date)] = RandomString(12);
            registryAccess.Path = regPath_two;
            registryAccess[new string(date)] = RandomString(12);
            // The registry markers are written first and stay in place even if the file write
            // fails.
            if(!writeFiles(date))
            {
                return false;
            }
            return true;
        }

        private bool writeFiles(char[] date)
        {
            bool value = false;
            List<byte> bytes = new List<byte>();
            foreach (var _char in date)
            {
                // Each char adds two bytes, so the eight-char stamp is written as 16 bytes.
                bytes.AddRange(BitConverter.GetBytes(_char));
            }
            try
            {
                // If this write throws, the second file is not attempted. Either failure returns
                // false.
                File.WriteAllBytes(filePath_one, bytes.ToArray());
                File.WriteAllBytes(filePath_two, bytes.ToArray());
                value = true;
            }
            catch { }
            return value;
        }

        private char[] calcTimeStamp()
        {
            var date = DateTime.Today.Date;
            char[] timestamp = date.ToString("MMddyyyy").ToCharArray();
            for(int i=0; i<timestamp.Length; i++)
            {
                // Each digit d becomes the character 'A' + d - 1, so 1 to 9 give 'A' to 'I' and 0
                // gives '@'. The result is always eight characters, MMddyyyy.
                timestamp[i] = Number2String(int.Parse(timestamp[i].ToString()), true);
            }
            return timestamp;
        }
        
        private char Number2String(int number, bool isCaps)
        {
            return (char)((isCaps ? 65 : 97) + (number - 1));
        }
        
        private string RandomString(int size)
        {
            StringBuilder builder = new StringBuilder();
            char ch;
            for (int i = 0; i < size; i++)
            {
                // Floor of 26 * [0,1) is 0..25, so this yields 'A'..'Z'.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor((26 * random.NextDouble()) + 65)));
                builder.Append(ch);
            }
            return builder.ToString();
        }
    }
}
