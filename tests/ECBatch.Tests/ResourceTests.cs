/*
 * Holds helpers the other test classes share: the test's Resources folder, settings of an
 * ECBatch.exe.config, and loading the input image types. It checks both image type lists, the
 * ignore prefixes and a few Common helpers against the shipped files. Paths start from the test's
 * base folder, where the XML lists and config are expected.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace ECBatch.Tests
{
    public class ResourceTests
    {
        public static string ResourcePath(string sName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", sName);
        }

        // A setting of the ECBatch.exe.config in sExeFolder, "" when it isn't there
        public static string ConfigValue(string sExeFolder, string sKey)
        {
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(sExeFolder, "ECBatch.exe.config"));
            // The XPath finds the value attribute of the add element whose key matches, anywhere
            // in the file; SelectSingleNode gives the first match, or null when none.
            XmlNode node = config.SelectSingleNode("//appSettings/add[@key='" + sKey + "']/@value");
            return node == null ? "" : node.Value;
        }

        public static ImageTypesInput LoadInputTypes()
        {
            ImageTypesInput imageTypesInput = new ImageTypesInput();
            imageTypesInput.Load(ResourcePath("ImageTypesInput.xml"));
            return imageTypesInput;
        }

        [Fact]
        public void Start_InputTypesGiveTheFilterLists()
        {
            ImageTypesInput imageTypesInput = LoadInputTypes();

            // Order matters: the names are compared in sequence with each type's ToString.
            Assert.Equal(new[] { "tif", "bmp", "png", "jpg", "pdf", "emf", "svg", "cgm" },
                imageTypesInput.ImageTypes.Select(t => t.ToString()));
            foreach (ImageTypeInput imageType in imageTypesInput.ImageTypes)
            {
                // Comparing the flag with Count > 0 checks both ways: raster types have
                // compressions, color modes and depths, and other types have none.
                Assert.Equal(imageType.isRaster, imageType.Compressions.Count > 0);
                Assert.Equal(imageType.isRaster, imageType.ColorModes.Count > 0);
                Assert.Equal(imageType.isRaster, imageType.ColorDepths.Count > 0);
                Assert.False(imageType.useEcconv);
                if (imageType.isRaster)
                {
                    // The first entry of each raster list is the All choice that ScanTests picks
                    // by index 0.
                    Assert.Equal("All", imageType.Compressions[0].Value);
                    Assert.Equal("All", imageType.ColorModes[0].Value);
                    Assert.Equal("All", imageType.ColorDepths[0].Value);
                }
            }
            Assert.Equal(new[] { "All", "Direct Color Image", "Palette Image" },
                imageTypesInput.GetImageTypeByName("tif").ColorModes.Select(c => c.Value));
            // A tif filter matches both extensions, which is how the scan finds sub/b.tiff.
            Assert.Equal(new[] { "tif", "tiff" }, imageTypesInput.GetImageTypeByName("tif").FileTypes);
        }

        [Fact]
        public void Start_IgnoreKeysSkipTheProgramsOwnFiles()
        {
            string sOriginalFilePrefix = ConfigValue(AppDomain.CurrentDomain.BaseDirectory, "OriginalFilePrefix");

            ImageTypesInput imageTypesInput = LoadInputTypes();

            // The scan skips names starting with these, so the program's own temporary files and
            // renamed originals are not picked up again.
            Assert.Contains(Common.sTempOutFilePrefix, imageTypesInput.listIgnoreFilesThatStartFrom);
            Assert.Contains(sOriginalFilePrefix, imageTypesInput.listIgnoreFilesThatStartFrom);
        }

        [Fact]
        public void Start_ProfilesFolderIsUnderTheUsersHome()
        {
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), Common.getUserFolderPath());
        }

        [Fact]
        public void OutputTypes_EachTypeForRasterInputCascadesToAColorMode()
        {
            ImageTypesOutput imageTypesOutput = new ImageTypesOutput();
            imageTypesOutput.Load(ResourcePath("ImageTypesOutput.xml"));

            Assert.Equal(new[] { "tif", "jpg", "png", "bmp", "pdf", "svg", "emf", "cgm" },
                imageTypesOutput.ImageTypes.Select(t => t.Value));
            // Only the first five types (tif, jpg, png, bmp and pdf) have the compression and
            // color mode chain checked; svg, emf and cgm are left out.
            foreach (ImageTypeOutput imageType in imageTypesOutput.ImageTypes.Take(5))
            {
                Assert.Equal("-format", imageType.ecconvTag);
                Assert.NotEmpty(imageType.Compressions);
                foreach (CompressionOutput compression in imageType.Compressions)
                {
                    Assert.Equal("-compress", compression.ecconvTag);
                    Assert.NotEmpty(compression.ColorModes);
                    Assert.All(compression.ColorModes, c => Assert.Equal("-colormode", c.ecconvTag));
                }
            }
            // Index 1 is jpg, by the order asserted above.
            ImageTypeOutput jpg = imageTypesOutput.ImageTypes[1];
            Assert.Equal("-quality", jpg.Compressions[0].ColorModes[0].Qualities[0].ecconvTag);
            Assert.Equal("-sampling", jpg.Compressions[0].ColorModes[0].Samplings[0].ecconvTag);
            foreach (string sParamName in new[] { "Stitch", "ColorDepth", "Resolution", "Format", "Profile" })
            {
                Assert.NotEqual("", jpg.GetEcconvTagForParam(sParamName));
            }
        }

        [Fact]
        public void OutputTypes_PaletteTypesOfferCmapWithErrorDiffusion()
        {
            ImageTypesOutput imageTypesOutput = new ImageTypesOutput();
            imageTypesOutput.Load(ResourcePath("ImageTypesOutput.xml"));

            // Contains here is a substring test on "tif png bmp"; of the eight values only tif,
            // png and bmp occur in it.
            foreach (ImageTypeOutput imageType in imageTypesOutput.ImageTypes.Where(t => "tif png bmp".Contains(t.Value)))
            {
                // Single fails if a type has no cmap color mode or more than one.
                ColorModeOutput cmap = imageType.Compressions[0].ColorModes.Single(c => c.Value == "cmap");
                Assert.Equal("-dither", cmap.ErrorDiffusions[0].ecconvTag);
            }
        }

        [Theory]
        [InlineData("svg", "pdf", true)]
        [InlineData("CGM", "emf", true)]
        [InlineData("tif", "pdf", false)]
        [InlineData("pdf", "tif", false)]
        public void IsEcgraphxUsage_OnlyForVectorPairs(string sInputType, string sOutputType, bool expected)
        {
            // CGM in capitals still counts, so type names match regardless of case, while tif to
            // pdf and pdf to tif give false.
            Assert.Equal(expected, Common.isEcgraphxUsage(sInputType, sOutputType));
        }
    }
}
