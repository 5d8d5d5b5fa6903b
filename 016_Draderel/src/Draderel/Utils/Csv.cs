using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CsvHelper;
using CsvHelper.Configuration;

namespace Draderel.Utils
{
    /// <summary>
    /// Reads the marketplaces' CSV files (feeds read back, order exports) into objects, columns matched by header name
    /// through a CsvHelper ClassMap. The separator is taken from the header line: ';' (the feeds' separator) unless the
    /// header holds more ',', tab or '|'. Columns a map names but the file lacks stay empty; bad rows are skipped.
    /// </summary>
    public static class Csv
    {
        static Csv()
        {
            // the rows' classes may keep their parameterless constructor private (built only by the reader)
            ObjectResolver.Current = new ObjectResolver(type => true,
                (type, args) => Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null));
        }

        public static void MapCsv<T, TMap>(ref List<T> list, TextReader reader) where TMap : ClassMap<T>
        {
            var result = list ?? new List<T>();
            MapCsvActionOnResult<T, TMap>(item => result.Add(item), reader);
            list = result;
        }

        public static void MapCsvActionOnResult<T, TMap>(Action<T> onResult, TextReader reader) where TMap : ClassMap<T>
        {
            var header = reader.ReadLine();
            if (header == null)
                return;

            var text = new StringReader(header + Environment.NewLine + reader.ReadToEnd());
            var configuration = new Configuration(CultureInfo.InvariantCulture)
            {
                Delimiter = DetectDelimiter(header),
                HasHeaderRecord = true,
                MissingFieldFound = null,
                HeaderValidated = null,
                BadDataFound = null,
                TrimOptions = TrimOptions.Trim
            };
            configuration.RegisterClassMap<TMap>();

            using (var csv = new CsvReader(text, configuration))
            {
                foreach (var record in csv.GetRecords<T>())
                    onResult(record);
            }
        }

        internal static string DetectDelimiter(string header)
        {
            var candidates = new[] { ';', ',', '\t', '|' };
            var best = candidates.OrderByDescending(c => header.Count(h => h == c)).First();
            return header.Count(h => h == best) == 0 ? ";" : best.ToString();
        }
    }
}
