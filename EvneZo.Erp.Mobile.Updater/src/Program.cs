/*
 * Applies an update from the path given on the command line. A ".zip" archive is unpacked over the
 * program's own base folder, after a five-second pause. Each entry is checked by GetEntryPath so
 * it stays inside that folder. The archive is deleted only when every entry succeeded. A ".exe"
 * file is started instead.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace EvneZo.Erp.Mobile.Updater
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args != null && args.Length > 0)
            {
                // The arguments are joined with no separator, so "a" and "b.zip" become "ab.zip".
                string argumentsASstring = string.Concat(args);

                if (File.Exists(argumentsASstring))
                {
                    try
                    {
                        Console.WriteLine("Start");
                        FileInfo info = new FileInfo(argumentsASstring);

                        // The extension check is an exact, case-sensitive match, so ".ZIP" takes
                        // neither branch and only "Complete" is printed.
                        if (info.Extension == ".zip")
                        {
                            System.Threading.Thread.Sleep(5000);

                            string baseDirectory = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
                            // The trailing separator keeps the prefix test in GetEntryPath from
                            // accepting a sibling folder such as "appX" when the base is "app".
                            if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                                baseDirectory += Path.DirectorySeparatorChar;

                            bool entryFailed = false;
                            using (ZipArchive archive = ZipFile.Open(argumentsASstring, ZipArchiveMode.Read))
                            {
                                foreach (ZipArchiveEntry entry in archive.Entries)
                                {
                                    Console.WriteLine("create file: {0}", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, entry.FullName));
                                    Console.WriteLine("file name: {0}", entry.Name);
                                    try
                                    {
                                        string targetPath = GetEntryPath(baseDirectory, entry.FullName);
                                        // Zips often hold no folder entries, so the entry's folder
                                        // is created first.
                                        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                                        // An entry with an empty Name is a folder entry, because
                                        // its FullName ends in a slash. Files overwrite any
                                        // existing copy.
                                        if (!string.IsNullOrEmpty(entry.Name))
                                            entry.ExtractToFile(targetPath, true);
                                        else
                                            Directory.CreateDirectory(targetPath);

                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed entry does not stop the loop, so the remaining
                                        // entries are still extracted.
                                        entryFailed = true;
                                        Console.WriteLine("Error creating entry: {0}", ex.Message);
                                    }
                                }
                            }

                            // The archive is kept when an entry failed, so the update can be run again.
                            if (!entryFailed)
                                File.Delete(argumentsASstring);
                        }
                        else if (info.Extension == ".exe")
                        {
                            System.Diagnostics.Process.Start(argumentsASstring);
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors outside the per-entry handler are only printed, and "Complete" is
                        // still written afterwards.
                        Console.WriteLine(e.Message);
                    }

                    Console.WriteLine("Complete");
                }
                else
                {
                    Console.WriteLine("file path incorrect: {0}", argumentsASstring);
                    foreach (var item in args)
                    {
                        // The raw arguments are echoed with no separator or newline between them.
                        Console.Write(item);
                    }
                }

            }
            else
            {
                Console.WriteLine("arguments not expected:");
                Console.WriteLine("no arguments provided");
            }
        }

        /// <summary>
        /// Resolves an entry name against the base folder and throws IOException if the result lies
        /// outside it.
        /// </summary>
        private static string GetEntryPath(string baseDirectory, string entryName)
        {
            string fullPath = Path.GetFullPath(Path.Combine(baseDirectory, entryName));
            // With base "C:\app\", the entry "../x.dll" resolves to "C:\x.dll", which fails this
            // case-insensitive prefix test.
            if (!fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Entry is outside the target directory: " + entryName);
            return fullPath;
        }
    }
}
