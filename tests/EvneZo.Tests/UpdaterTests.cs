/*
 * Runs the built updater as its own dotnet process on a zip and checks where the entries land. The
 * zip holds a top-level file, a file in a subfolder that has no folder entry, and an entry whose
 * name climbs out of the target. The updater's dll and runtimeconfig are copied into a fresh app
 * folder, and the files are expected inside that folder, with nothing written beside it.
 */
using System.Diagnostics;
using System.IO.Compression;
using Xunit;

namespace EvneZo.Tests;

public class UpdaterTests
{
    [Fact]
    public void Update_zip_lands_in_the_program_folder_and_entries_that_leave_it_are_skipped()
    {
        string built = Path.GetDirectoryName(typeof(UpdaterTests).Assembly.Location)!;
        string root = Directory.CreateTempSubdirectory("updater").FullName;
        string app = Path.Combine(root, "app");
        Directory.CreateDirectory(app);
        foreach (var name in new[] { "EvneZo.Erp.Mobile.Updater.dll", "EvneZo.Erp.Mobile.Updater.runtimeconfig.json" })
            File.Copy(Path.Combine(built, name), Path.Combine(app, name));

        // CreateFromDirectory writes no folder entry for "lib".
        string source = Path.Combine(root, "source");
        Directory.CreateDirectory(Path.Combine(source, "lib"));
        File.WriteAllText(Path.Combine(source, "readme.txt"), "new version");
        File.WriteAllText(Path.Combine(source, "lib", "data.txt"), "data");
        string zip = Path.Combine(root, "update.zip");
        ZipFile.CreateFromDirectory(source, zip);
        // Update mode appends the escaping entry to the archive CreateFromDirectory made.
        using (var archive = ZipFile.Open(zip, ZipArchiveMode.Update))
            Write(archive, "../outside.txt", "escape");

        var run = Process.Start(new ProcessStartInfo("dotnet", new[] { Path.Combine(app, "EvneZo.Erp.Mobile.Updater.dll"), zip })
        {
            RedirectStandardOutput = true,
        })!;
        // Standard output is read to the end before waiting, so a full pipe cannot stall the child
        // process.
        string output = run.StandardOutput.ReadToEnd();
        run.WaitForExit();

        Assert.Contains("Complete", output);
        Assert.Equal("new version", File.ReadAllText(Path.Combine(app, "readme.txt")));
        Assert.Equal("data", File.ReadAllText(Path.Combine(app, "lib", "data.txt")));
        Assert.False(File.Exists(Path.Combine(root, "outside.txt")));
        // The skipped entry is reported, and the archive is kept for another run.
        Assert.Contains("Error creating entry: Entry is outside the target directory: ../outside.txt", output);
        Assert.True(File.Exists(zip));
    }

    private static void Write(ZipArchive archive, string name, string text)
    {
        using var writer = new StreamWriter(archive.CreateEntry(name).Open());
        writer.Write(text);
    }
}
