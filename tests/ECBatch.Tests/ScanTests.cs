/*
 * Runs ImageScanner.DoScan on a temporary folder after setting the scanner up by hand, then reads
 * the names it put into dtFiles. The fixture holds two tif files, two files with the program's own
 * prefixes and a png. The plain scan therefore shows the type filter, the ignore prefixes and the
 * subfolder search at once, and each other test changes one setting.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace ECBatch.Tests
{
    public class ScanTests : IDisposable
    {
        private readonly string sInputFolder = Path.Combine(Path.GetTempPath(), "ecbatch-scan-" + Guid.NewGuid().ToString("N"));

        public ScanTests()
        {
            Directory.CreateDirectory(Path.Combine(sInputFolder, "sub"));
            WriteFile("a.tif", 10);
            WriteFile(Path.Combine("sub", "b.tiff"), 10);
            // These two start with the ignore prefixes and the png has the wrong type, so a plain
            // scan lists only a.tif and sub/b.tiff.
            WriteFile("__ecba.tif", 10);
            WriteFile("__orig_a.tif", 10);
            WriteFile("c.png", 10);
        }

        public void Dispose()
        {
            Directory.Delete(sInputFolder, true);
        }

        private void WriteFile(string sName, int iLength)
        {
            // Zero bytes, not a real image; the scan still lists such files by extension and shows
            // - in the image columns.
            File.WriteAllBytes(Path.Combine(sInputFolder, sName), new byte[iLength]);
        }

        // Sets up the scanner as Form1 does for a tif scan with every filter on "All"
        private ImageScanner CreateScanner()
        {
            ImageScanner scanner = new ImageScanner();
            scanner.ImageTypesInput1 = ResourceTests.LoadInputTypes();
            // Tests read the rows by these column names.
            scanner.dtFiles = new DataTable();
            foreach (string sColumn in new[] { "FileName", "ImageFileType", "ColorMode", "ColorDepth", "Compression", "Resolution", "FullFileName" })
            {
                scanner.dtFiles.Columns.Add(sColumn);
            }
            scanner._sInputDirectory = sInputFolder;
            scanner.InputImageType = scanner.ImageTypesInput1.GetImageTypeByName("tif");
            // Index 0 of each list is All, so these filters let any tif through.
            scanner.InputColorMode = scanner.InputImageType.ColorModes[0];
            scanner.InputColorDepth = scanner.InputImageType.ColorDepths[0];
            scanner.InputComression = scanner.InputImageType.Compressions[0];
            scanner.currDateFilterType = DateFilterType.GetDateFilterTypeFromName("Ignore");
            scanner.MinFileSize = 0;
            return scanner;
        }

        private static string[] ScannedNames(ImageScanner scanner)
        {
            scanner.DoScan(null);
            // FileName is relative to the input folder, and sorting makes the check independent of
            // the order files were found.
            return scanner.dtFiles.Rows.Cast<DataRow>().Select(r => r["FileName"].ToString()).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void Scan_ListsFilesOfTheTypeInSubfoldersSkippingIgnoreKeys()
        {
            ImageScanner scanner = CreateScanner();

            Assert.Equal(new[] { "a.tif", Path.Combine("sub", "b.tiff") }, ScannedNames(scanner));
            DataRow row = scanner.dtFiles.Rows.Cast<DataRow>().Single(r => r["FileName"].ToString() == "a.tif");
            Assert.Equal("tif", row["ImageFileType"]);
            Assert.Equal(Path.Combine(sInputFolder, "a.tif"), row["FullFileName"]);
            Assert.Equal(new object[] { "-", "-", "-", "-" },
                new[] { row["ColorMode"], row["ColorDepth"], row["Compression"], row["Resolution"] });
        }

        [Fact]
        public void Scan_NotRecursive_ListsTheTopFolderOnly()
        {
            ImageScanner scanner = CreateScanner();
            scanner.IsRecursiveScan = false;

            Assert.Equal(new[] { "a.tif" }, ScannedNames(scanner));
        }

        [Fact]
        public void Scan_MinFileSize_CountsWithAdvancedSettingsOnly()
        {
            // MinFileSize counts in units of 1024 * 1024 bytes. So 2 MiB passes 1, and 768 KiB
            // (0.75) passes 0.5 but not 1. The 10-byte files pass neither.
            WriteFile("big.tif", 2 * 1024 * 1024);
            WriteFile("half.tif", 768 * 1024);
            ImageScanner scanner = CreateScanner();
            scanner.MinFileSize = 1;

            // Without UseAdvancedSettings the size is ignored: a.tif, sub/b.tiff, big.tif and
            // half.tif.
            Assert.Equal(4, ScannedNames(scanner).Length);

            scanner.UseAdvancedSettings = true;
            // Rows are cleared so each scan's rows are counted on their own.
            scanner.dtFiles.Rows.Clear();
            Assert.Equal(new[] { "big.tif" }, ScannedNames(scanner));

            scanner.MinFileSize = 0.5;
            scanner.dtFiles.Rows.Clear();
            Assert.Equal(new[] { "big.tif", "half.tif" }, ScannedNames(scanner));
        }

        [Fact]
        public void Scan_DateRange_KeepsFilesModifiedBetweenAfterAndBefore()
        {
            File.SetLastWriteTime(Path.Combine(sInputFolder, "a.tif"), new DateTime(2020, 1, 1));
            WriteFile("d.tif", 10);
            // d.tif is ten hours past dBefore yet kept, so the whole dBefore day is included,
            // while sub/b.tiff, written now, is left out.
            File.SetLastWriteTime(Path.Combine(sInputFolder, "d.tif"), new DateTime(2020, 2, 1, 10, 0, 0));
            ImageScanner scanner = CreateScanner();
            scanner.UseAdvancedSettings = true;
            scanner.currDateFilterType = DateFilterType.GetDateFilterTypeFromName("Modification Date");
            scanner.dAfter = new DateTime(2019, 12, 1);
            scanner.dBefore = new DateTime(2020, 2, 1);

            Assert.Equal(new[] { "a.tif", "d.tif" }, ScannedNames(scanner));
        }

        [Fact]
        public void Scan_SinceLastConversion_SkipsFilesOlderThanTheLastRun()
        {
            File.SetLastWriteTime(Path.Combine(sInputFolder, "a.tif"), new DateTime(2020, 1, 1));
            ImageScanner scanner = CreateScanner();
            scanner.UseAdvancedSettings = true;
            scanner.currDateFilterType = DateFilterType.GetDateFilterTypeFromName("Since last Conversion Run");
            // a.tif, last written in 2020, is before the 2021 run and dropped; sub/b.tiff, written
            // when the test starts, is kept.
            scanner.lastConversionDate = new DateTime(2021, 1, 1);

            Assert.Equal(new[] { Path.Combine("sub", "b.tiff") }, ScannedNames(scanner));
        }
    }
}
