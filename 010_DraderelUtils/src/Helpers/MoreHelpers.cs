using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Draderel.Utils
{
    public static partial class TextUtils
    {
        /// <summary> The digits, then the letters of the alphabet: the symbols of a number written in a base up to 36. </summary>
        public const string Base = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Splits a text into pieces of at most length characters, breaking between words where it can; the pieces
        /// other than the last are marked as points says (Chardichlisch and None: no mark).
        /// </summary>
        public static List<string> Split(string text, int length, Points points = Points.None)
        {
            var result = new List<string>();
            if (!text.HasContent() || length <= 0)
                return result;

            var rest = text.Trim();
            while (rest.Length > length)
            {
                var mark = points == Points.None || points == Points.Chardichlisch ? string.Empty : "...";
                var room = Math.Max(1, length - mark.Length);
                var space = rest.LastIndexOf(' ', Math.Min(room, rest.Length - 1));
                var take = space > 0 ? space : room;
                result.Add(rest.Substring(0, take).TrimEnd() + mark);
                rest = rest.Substring(take).TrimStart();
            }
            if (rest.Length > 0)
                result.Add(rest);
            return result;
        }

        /// <summary> Repairs text that was read as Latin-1 although it was written as UTF-8 ("Ã¤" back to "ä"). </summary>
        public static string FixEncoding(string text)
        {
            if (text == null || !text.Any(c => c == 'Ã' || c == 'Â'))
                return text;
            try
            {
                return new UTF8Encoding(false, true).GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(text));
            }
            catch (Exception)
            {
                return text;
            }
        }

        /// <summary> Only the letters and digits of the text. </summary>
        public static string OnlyAlphaNumeric(string text)
        {
            return text == null ? string.Empty : new string(text.Where(char.IsLetterOrDigit).ToArray());
        }

        /// <summary> Writes the German umlauts and ß out (ä → ae, ß → ss). </summary>
        public static string ConvertUmlaute(string text)
        {
            return text?.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
                .Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue").Replace("ß", "ss");
        }

        /// <summary> The bytes as hexadecimal digits, two a byte, in upper case. </summary>
        public static string ToHexString(byte[] bytes)
        {
            return bytes == null ? string.Empty : string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        /// <summary> Splits a full name at its last space: all before is the first name, the last word the last name. </summary>
        public static FirstLastName SplitName(string fullName)
        {
            var name = (fullName ?? string.Empty).Trim();
            var space = name.LastIndexOf(' ');
            return space < 0
                ? new FirstLastName { First = string.Empty, Last = name }
                : new FirstLastName { First = name.Substring(0, space).Trim(), Last = name.Substring(space + 1).Trim() };
        }
    }

    /// <summary> A name split into first and last name. </summary>
    public class FirstLastName
    {
        public string First { get; set; }
        public string Last { get; set; }
    }

    public static partial class HtmlUtils
    {
        /// <summary> The text with its HTML entities (&amp;auml; …) turned into the characters they stand for. </summary>
        public static string ConvertSonderzeichen(string text)
        {
            return text == null ? null : HttpUtility.HtmlDecode(text);
        }
    }

    public static partial class UnicornEnvironment
    {
        /// <summary> The machine-wide data folder of this instance (as the log files use it). </summary>
        private static string DataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "telmevik software", "unicorn 2", LocalFolder);

        /// <summary> True when the running program was started from the temporary copy. </summary>
        public static bool IsTempEnvironment => LocalPath.StartsWith(Path.Combine(Path.GetTempPath(), "unicorn 2"), StringComparison.OrdinalIgnoreCase);

        /// <summary> Where backups are written. </summary>
        public static string BackupFolder => Path.Combine(DataPath, "Backup");

        /// <summary> Where update roll-ups are kept. </summary>
        public static string RollupPath => Path.Combine(DataPath, "Rollup");

        /// <summary> Where downloaded updates are kept. </summary>
        public static string UpdatePath => Path.Combine(DataPath, "Update");

        /// <summary> The folder for temporary files of this instance. </summary>
        public static string TempDirPath => Path.Combine(DataPath, "Temp");

        /// <summary> A new, not yet existing file name with the extension in <see cref="TempDirPath"/>. </summary>
        public static string GenerateUnicornTempFile(string extension)
        {
            Directory.CreateDirectory(TempDirPath);
            return Path.Combine(TempDirPath, Guid.NewGuid().ToString("N") + "." + extension.TrimStart('.'));
        }

        /// <summary> Starts a program of the program folder. </summary>
        public static Process RunApp(string fileName, ProcessStartInfo startInfo = null)
        {
            startInfo = startInfo ?? new ProcessStartInfo();
            startInfo.FileName = Path.Combine(EnvironmentPath, fileName);
            startInfo.WorkingDirectory = EnvironmentPath;
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Copies the program folder's files into the temporary copy (with overwrite, also those already there) and
        /// starts the program from it, so that it can replace the files of the program folder.
        /// </summary>
        public static Process RunLocalTemp(bool overwrite, string fileName, ProcessStartInfo startInfo = null)
        {
            foreach (var file in Directory.GetFiles(EnvironmentPath))
            {
                var target = Path.Combine(TempEnvironmentPath, Path.GetFileName(file));
                if (overwrite || !File.Exists(target))
                    File.Copy(file, target, true);
            }
            startInfo = startInfo ?? new ProcessStartInfo();
            startInfo.FileName = Path.Combine(TempEnvironmentPath, fileName);
            startInfo.WorkingDirectory = TempEnvironmentPath;
            return Process.Start(startInfo);
        }
    }
}

namespace System
{
    public static partial class StringExtensions
    {
        /// <summary> The text where it has content, else "unknown". </summary>
        public static string WithFallbackStringUnknown(this string text, bool trim = true)
        {
            return text.WithFallback("unknown", trim);
        }

        /// <summary> The text without its HTML tags, with the HTML entities decoded. </summary>
        public static string StripHtml(this string text)
        {
            return text == null ? null : Web.HttpUtility.HtmlDecode(Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", string.Empty));
        }
    }
}

namespace System
{
    public static partial class StringExtensions
    {
        /// <summary> True when the text contains one of the parts (ordinal). </summary>
        public static bool ContainsAny(this string value, params string[] parts)
        {
            return value.ContainsAny((Collections.Generic.IEnumerable<string>) parts);
        }
    }
}

namespace Draderel.Utils
{
    public static partial class HashUtils
    {
        /// <summary> The MD5 hash of the bytes, as lower-case hexadecimal digits (null for null). </summary>
        public static string CalculateMd5Hash(byte[] input)
        {
            if (input == null)
                return null;
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(input).Select(b => b.ToString("x2")));
            }
        }
    }
}
