/*
 * Loads reference lists such as zip codes, countries, districts and counties from CSV files in a
 * data folder under the user's personal folder. Each line goes to the ParseModel of a fresh T, and
 * lines for which it returns null are dropped. A missing or empty file yields null rather than an
 * empty list. Any failure is rethrown with the file name and the line index reached.
 */
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EvneZo.Services
{
    public sealed class LocalFilesDataProvider
    {
        public static IEnumerable<ZipCode> GetZipCodesAsync()
        {
            return GetZipFileAsync<ZipCode>("zipcodes.zip", "zipcodes.csv");
        }

        public static IEnumerable<Country> GetCountriesAsync()
        {
            return GetCsvFileAsync<Country>("countries.csv");
        }

        public static IEnumerable<District> GetDistrictsAsync()
        {
            return GetCsvFileAsync<District>("districts.csv");
        }

        public static IEnumerable<County> GetCountiesAsync()
        {
            return GetCsvFileAsync<County>("counties.csv");
        }

        private static IEnumerable<T> GetZipFileAsync<T>(string filename, string entry) where T : ILocalFileModel<T>, new()
        {
            var index = 0;
            try
            {
                // When this path is absolute, Path.Combine inside GetCsvFileAsync keeps it
                // unchanged, so the same file is read.
                var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP", "DataModel", entry);
                return GetCsvFileAsync<T>(file);
            }
            catch (Exception ex)
            {
                throw new Exception($"Parse local file: {filename} on line: {index}", ex);
            }
        }

        private static IEnumerable<T> GetCsvFileAsync<T>(string filename) where T : ILocalFileModel<T>, new()
        {
            var index = 0;
            try
            {
                var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP", "DataModel", filename);
                if (File.Exists(file))
                {
                    var lines = File.ReadAllLines(file, Encoding.UTF8);
                    if (lines != null && lines.Length > 0)
                    {
                        var result = new List<T>();
                        for (index = 0; index < lines.Length; index++)
                        {
                            // A new T is created only to call ParseModel, which returns the parsed
                            // item, or null to skip the line.
                            var item = new T().ParseModel(lines[index]);
                            if (item != null)
                            {
                                result.Add(item);
                            }
                        }

                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // index holds the line being parsed, counted from 0, so the message names the line
                // that failed.
                throw new Exception($"Parse local file: {filename} on line: {index}", ex);
            }

            // Reached when the file does not exist or has no lines.
            return null;
        }
    }
}
