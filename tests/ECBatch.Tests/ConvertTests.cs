/*
 * Converts real TIF files with the external ecconv program through Common.GetParams,
 * Common.ConvertFile and Common.RenameFiles, which Convert runs in that order for one file. Other
 * tests check GetParams and RenameFiles on their own. Each test gets a fresh temporary folder with
 * in, in/sub and out. The converter's location comes from the test's own config, read through
 * ResourceTests.ConfigValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace ECBatch.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the constructor and Dispose give each test its
    /// own folder.
    /// </summary>
    public class ConvertTests : IDisposable
    {
        // The parameters that View Convert Params shows for tif to jpg
        private const string JpgParams = "-format jpg -compress jpeg -stitch -colormode rgb -quality 75 -sampling 2x2 ";
        /// <summary>
        /// RenameFiles puts this prefix in front of an input file it replaces in place, so a.tif
        /// becomes __orig_a.tif.
        /// </summary>
        private const string OriginalFilePrefix = "__orig_";
        private static readonly List<string> TifFileTypes = new List<string> { "tif", "tiff" };

        /// <summary>
        /// The Guid in "N" form is 32 hex digits with no hyphens, giving each instance its own
        /// folder.
        /// </summary>
        private readonly string sFolder = Path.Combine(Path.GetTempPath(), "ecbatch-convert-" + Guid.NewGuid().ToString("N"));
        private readonly string sInputFolder;
        private readonly string sOutputFolder;

        public ConvertTests()
        {
            sInputFolder = Path.Combine(sFolder, "in");
            sOutputFolder = Path.Combine(sFolder, "out");
            Directory.CreateDirectory(Path.Combine(sInputFolder, "sub"));
            Directory.CreateDirectory(sOutputFolder);
        }

        public void Dispose()
        {
            Directory.Delete(sFolder, true);
        }

        public static string EcconvPath()
        {
            // The two settings are joined as plain strings, so EcconvPath must end with a path
            // separator to form a valid path.
            return ResourceTests.ConfigValue(AppDomain.CurrentDomain.BaseDirectory, "EcconvPath")
                + ResourceTests.ConfigValue(AppDomain.CurrentDomain.BaseDirectory, "EcconvExe");
        }

        public static string WriteTif(string sPath, int iWidth, int iHeight)
        {
            using (Bitmap bitmap = new Bitmap(iWidth, iHeight))
            {
                bitmap.Save(sPath, ImageFormat.Tiff);
            }
            return sPath;
        }

        // Converts one file as Form1.DoConvert does
        private string Convert(string sParams, string sFile, bool bOutputUseInputDirectories, string sNewExtention, List<string> listFileTypes)
        {
            string newOutputFile;
            string oldOutputFile;
            // newOutputFile comes back as the temporary name the converter writes, and
            // oldOutputFile as the final name. The true after bOutputUseInputDirectories keeps
            // input subfolders under the output folder, so in/sub/b.tif ends up as out/sub/b.jpg.
            string sCurrParams = Common.GetParams(sParams, sFile, sOutputFolder, sInputFolder,
                bOutputUseInputDirectories, true, sNewExtention, out newOutputFile, out oldOutputFile);
            string sLog = Common.ConvertFile(EcconvPath(), sCurrParams);
            // RenameFiles then moves the temporary file onto the final name. When the output's
            // type is in listFileTypes, it also renames the input with OriginalFilePrefix.
            Common.RenameFiles(sFile, OriginalFilePrefix, newOutputFile, oldOutputFile, listFileTypes);
            return sLog;
        }

        [Fact]
        public void ConvertNow_TifToJpg_WritesJpegOfTheSameSizeIntoMirroredOutputFolder()
        {
            string sFile = WriteTif(Path.Combine(sInputFolder, "sub", "b.tif"), 40, 30);

            string sLog = Convert(JpgParams, sFile, false, "jpg", TifFileTypes);

            Assert.DoesNotContain("Error", sLog);
            using (Image image = Image.FromFile(Path.Combine(sOutputFolder, "sub", "b.jpg")))
            {
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                Assert.Equal(new Size(40, 30), image.Size);
            }
            Assert.True(File.Exists(sFile));
            Assert.False(File.Exists(Path.Combine(sOutputFolder, "sub", Common.sTempOutFilePrefix + "b.jpg")));
        }

        [Fact]
        public void ConvertNow_TifToTifInInputDirectory_RenamesTheOriginal()
        {
            string sFile = WriteTif(Path.Combine(sInputFolder, "a.tif"), 20, 10);
            byte[] original = File.ReadAllBytes(sFile);

            // true writes the result beside the input, so the converted file takes the input's own
            // name.
            Convert("-format tif -compress none -stitch -colormode rgb -res 150 ", sFile, true, "tif", TifFileTypes);

            Assert.Equal(original, File.ReadAllBytes(Path.Combine(sInputFolder, OriginalFilePrefix + "a.tif")));
            using (Image image = Image.FromFile(sFile))
            {
                Assert.Equal(new Size(20, 10), image.Size);
            }
        }

        [Fact]
        public void ConvertFile_MissingConverter_SaysWhichFile()
        {
            // Assert.Throws needs the exact type Exception, so a subclass such as
            // FileNotFoundException would fail this test.
            Exception ex = Assert.Throws<Exception>(() => Common.ConvertFile(Path.Combine(sFolder, "ecconv"), ""));

            Assert.Equal("File " + Path.Combine(sFolder, "ecconv") + " was not found", ex.Message);
        }

        [Fact]
        public void GetParams_FlatOutputFolder_QuotesFilesForEcconvAndNamesThemForEcgraphx()
        {
            string sFile = Path.Combine(sInputFolder, "sub", "x.svg");
            string newOutputFile;
            string oldOutputFile;

            // svg to pdf goes to the other converter, ecgraphx, which names the files with -infile
            // and -outfile. The temporary name is the prefix plus the input's base name, so x.svg
            // gives __ecbx.pdf.
            string sEcgraphxParams = Common.GetParams("-format pdf -profile \"Office\" ", sFile, sOutputFolder, sInputFolder,
                false, false, "pdf", out newOutputFile, out oldOutputFile);

            Assert.Equal(Path.Combine(sOutputFolder, "x.pdf"), oldOutputFile);
            Assert.Equal(Path.Combine(sOutputFolder, "__ecbx.pdf"), newOutputFile);
            // The params end in a space and GetParams adds one more before -infile, hence the two
            // spaces; both paths are quoted.
            Assert.Equal("-format pdf -profile \"Office\"  -infile \"" + sFile + "\" -outfile \"" + newOutputFile + "\"", sEcgraphxParams);
            // The same input with jpg as the new type gives the ecconv form: the params followed
            // by the quoted input and output paths.
            Assert.Equal(JpgParams + "\"" + sFile + "\" \"" + Path.Combine(sOutputFolder, "__ecbx.jpg") + "\"",
                Common.GetParams(JpgParams, sFile, sOutputFolder, sInputFolder, false, false, "jpg", out newOutputFile, out oldOutputFile));
        }

        [Fact]
        public void RenameFiles_OtherType_ReplacesAnEarlierOutputAndKeepsTheOriginal()
        {
            string sFile = WriteTif(Path.Combine(sInputFolder, "a.tif"), 4, 4);
            File.WriteAllText(Path.Combine(sOutputFolder, "a.jpg"), "earlier");
            File.WriteAllText(Path.Combine(sOutputFolder, "__ecba.jpg"), "converted");

            // The output is jpg, not one of listFileTypes, so the input stays where it is and gets
            // no prefix.
            Common.RenameFiles(sFile, OriginalFilePrefix, Path.Combine(sOutputFolder, "__ecba.jpg"),
                Path.Combine(sOutputFolder, "a.jpg"), TifFileTypes);

            Assert.Equal("converted", File.ReadAllText(Path.Combine(sOutputFolder, "a.jpg")));
            Assert.False(File.Exists(Path.Combine(sOutputFolder, "__ecba.jpg")));
            Assert.True(File.Exists(sFile));
            Assert.False(File.Exists(Path.Combine(sInputFolder, OriginalFilePrefix + "a.tif")));
        }

        [Fact]
        public void RenameFiles_NothingConverted_KeepsTheOriginalAndTheEarlierRenamedOne()
        {
            string sFile = Path.Combine(sInputFolder, "a.tif");
            File.WriteAllText(sFile, "original");
            File.WriteAllText(Path.Combine(sInputFolder, OriginalFilePrefix + "a.tif"), "earlier original");

            // Here the temporary file was never written and the final name equals the input.
            // RenameFiles must then leave both files alone.
            Common.RenameFiles(sFile, OriginalFilePrefix, Path.Combine(sInputFolder, "__ecba.tif"), sFile, TifFileTypes);

            Assert.Equal("original", File.ReadAllText(sFile));
            Assert.Equal("earlier original", File.ReadAllText(Path.Combine(sInputFolder, OriginalFilePrefix + "a.tif")));
        }

        [Fact]
        public void RenameFiles_SameType_RenamesTheOriginalOverAnEarlierRenamedOne()
        {
            string sFile = Path.Combine(sInputFolder, "a.tif");
            File.WriteAllText(sFile, "original");
            File.WriteAllText(Path.Combine(sInputFolder, OriginalFilePrefix + "a.tif"), "earlier original");
            File.WriteAllText(Path.Combine(sOutputFolder, "__ecba.tif"), "converted");

            // Both names are tif, so the input is renamed even though the output goes to another
            // folder, replacing the earlier renamed copy.
            Common.RenameFiles(sFile, OriginalFilePrefix, Path.Combine(sOutputFolder, "__ecba.tif"),
                Path.Combine(sOutputFolder, "a.tif"), TifFileTypes);

            Assert.Equal("converted", File.ReadAllText(Path.Combine(sOutputFolder, "a.tif")));
            Assert.Equal("original", File.ReadAllText(Path.Combine(sInputFolder, OriginalFilePrefix + "a.tif")));
            Assert.False(File.Exists(sFile));
        }
    }
}
