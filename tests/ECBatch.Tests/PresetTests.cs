/*
 * Runs the built program end to end on two kinds of preset: a .prm list of prepared conversions,
 * and a .ecb ScanAndConvert template that makes the program scan a folder itself. Each test copies
 * the program, its config and both image type lists into a fresh bin folder. It then checks the
 * files left behind and that the copied config holds a LastConversionRun value.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using Xunit;

namespace ECBatch.Tests
{
    // Runs the built ECBatch.exe under mono on presets, as a user runs it from the command line
    public class PresetTests : IDisposable
    {
        private readonly string sFolder = Path.Combine(Path.GetTempPath(), "ecbatch-preset-" + Guid.NewGuid().ToString("N"));
        private readonly string sExeFolder;
        private readonly string sInputFolder;
        private readonly string sOutputFolder;

        public PresetTests()
        {
            sExeFolder = Path.Combine(sFolder, "bin");
            sInputFolder = Path.Combine(sFolder, "in");
            sOutputFolder = Path.Combine(sFolder, "out");
            // File.Copy does not create folders, so Resources must exist under bin before the XML
            // lists are copied into it.
            Directory.CreateDirectory(Path.Combine(sExeFolder, "Resources"));
            Directory.CreateDirectory(Path.Combine(sInputFolder, "sub"));
            string sBaseFolder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string sName in new[] { "ECBatch.exe", "ECBatch.exe.config", "Resources/ImageTypesInput.xml", "Resources/ImageTypesOutput.xml" })
            {
                File.Copy(Path.Combine(sBaseFolder, sName), Path.Combine(sExeFolder, sName));
            }
        }

        public void Dispose()
        {
            Directory.Delete(sFolder, true);
        }

        private void RunECBatch(string sPreset)
        {
            // Both paths are quoted so a temp folder with spaces still passes as single arguments.
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(sExeFolder, "ECBatch.exe") + "\" \"" + sPreset + "\"");
            startInfo.UseShellExecute = false;
            // The working folder is the test folder, not bin, which matters for the relative
            // preset name in the ScanAndConvert test.
            startInfo.WorkingDirectory = sFolder;
            using (Process process = Process.Start(startInfo))
            {
                // Only a timeout fails here; the exit code is not read, and the checks go by the
                // files.
                Assert.True(process.WaitForExit(60000));
            }
        }

        private static Size ImageSize(string sPath)
        {
            // Image.FromFile keeps the file open until the image is disposed, so the using block
            // frees it for Dispose.
            using (Image image = Image.FromFile(sPath))
            {
                return image.Size;
            }
        }

        [Fact]
        public void ConvertPreset_ConvertsAndRenamesEachListedFile()
        {
            // Text in a .tif file, listed first so the run has to get past a failed conversion.
            string sBrokenFile = Path.Combine(sInputFolder, "0.tif");
            File.WriteAllText(sBrokenFile, "broken");
            string sFile = ConvertTests.WriteTif(Path.Combine(sInputFolder, "sub", "a.tif"), 30, 20);
            string sUpperCaseFile = ConvertTests.WriteTif(Path.Combine(sInputFolder, "B.TIF"), 16, 8);
            byte[] original = File.ReadAllBytes(sFile);
            XmlDocument xDoc = new XmlDocument();
            // Images is the root's first child, and the loop appends one Image element to it per
            // file.
            xDoc.LoadXml("<Templates from=\"tif\" to=\"tif\"><Images /></Templates>");
            foreach (string sInputFile in new[] { sBrokenFile, sFile, sUpperCaseFile })
            {
                string newOutputFile;
                string oldOutputFile;
                // With both flags true, each output goes beside its input, as the asserts below
                // expect.
                string sParams = Common.GetParams("-format tif -compress lzw -stitch -colormode rgb ", sInputFile, sOutputFolder,
                    sInputFolder, true, true, "tif", out newOutputFile, out oldOutputFile);
                XmlNode image = xDoc.DocumentElement.FirstChild.AppendChild(xDoc.CreateElement("Image"));
                Common.SetTextAttribute(image, "TempOutFilePath", newOutputFile);
                Common.SetTextAttribute(image, "OriginalOutFilePath", oldOutputFile);
                Common.SetTextAttribute(image, "params", sParams);
                Common.SetTextAttribute(image, "InputFileName", sInputFile);
            }
            xDoc.Save(Path.Combine(sFolder, "later.prm"));

            RunECBatch(Path.Combine(sFolder, "later.prm"));

            // A file the converter can't read stays as it is, and the files after it are converted
            Assert.Equal("broken", File.ReadAllText(sBrokenFile));
            Assert.Equal(original, File.ReadAllBytes(Path.Combine(sInputFolder, "sub", "__orig_a.tif")));
            Assert.Equal(new Size(30, 20), ImageSize(sFile));
            Assert.False(File.Exists(Path.Combine(sInputFolder, "sub", "__ecba.tif")));
            // The upper-case input keeps its name when renamed, while the result takes the
            // lower-case new extension, B.tif.
            Assert.True(File.Exists(Path.Combine(sInputFolder, "__orig_B.TIF")));
            Assert.Equal(new Size(16, 8), ImageSize(Path.Combine(sInputFolder, "B.tif")));
            Assert.NotEqual("", ResourceTests.ConfigValue(sExeFolder, "LastConversionRun"));
        }

        [Fact]
        public void ScanAndConvertPreset_BesideTheExe_ConvertsEveryFileFound()
        {
            ConvertTests.WriteTif(Path.Combine(sInputFolder, "a.tif"), 30, 20);
            ConvertTests.WriteTif(Path.Combine(sInputFolder, "sub", "b.tif"), 12, 8);
            File.WriteAllText(Path.Combine(sInputFolder, "c.png"), "");
            // Every filter is All and the date filter is Ignore, so the dates carry no weight.
            // Output goes to out, with sub mirrored since OutputIsRecursive is True.
            File.WriteAllText(Path.Combine(sExeFolder, "later.ecb"),
                "<Templates type=\"ScanAndConvert\" from=\"tif\" to=\"jpg\">" +
                "<InputParams InputImageType=\"tif\" InputColorMode=\"All\" InputColorDepth=\"All\" InputComression=\"All\"" +
                " IsRecursiveScan=\"True\" InputDirectory=\"" + sInputFolder + "\" UseAdvancedSettings=\"False\" MinFileSize=\"0\"" +
                " dBefore=\"10/12/2026\" dAfter=\"10/12/2026\" currDateFilterType=\"Ignore\" />" +
                "<OutputParams EConvParams=\"-format jpg -compress jpeg -stitch -colormode rgb -quality 75 \"" +
                " OutputUseInputDirectories=\"False\" OutputIsRecursive=\"True\" OutputFolder=\"" + sOutputFolder + "\" NewExtension=\"jpg\" />" +
                "</Templates>");

            // The preset sits in bin and is passed by name alone while the working folder is the
            // test folder, so the program has to find it beside itself.
            RunECBatch("later.ecb");

            Assert.Equal(new Size(30, 20), ImageSize(Path.Combine(sOutputFolder, "a.jpg")));
            Assert.Equal(new Size(12, 8), ImageSize(Path.Combine(sOutputFolder, "sub", "b.jpg")));
            // Exactly two files under out: no png result and no temporary files left.
            Assert.Equal(2, Directory.GetFiles(sOutputFolder, "*", SearchOption.AllDirectories).Length);
            Assert.NotEqual("", ResourceTests.ConfigValue(sExeFolder, "LastConversionRun"));
        }
    }
}
