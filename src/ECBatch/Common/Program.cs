/*
 * Starts the program either as a window or, when given a preset file path, as a windowless batch
 * run that converts images. A "scanandconvert" preset has an ImageScanner collect matching files,
 * then converts and renames each one with parameters built from the preset's OutputParams. Any
 * other type converts the files listed in the preset's Image elements, using the parameters stored
 * on each. A batch run that finishes its loop saves LastConversionRun, which later scans use as
 * their SinceLastConversion threshold.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Xml;
using System.Diagnostics;
using MWA;


namespace ECBatch
{
    static class Program
    {
        /// <summary>
        /// Set by InitLog; AddLogMessage appends to this file.
        /// </summary>
        private static String sLogFileName = "";
        private static Boolean isDebugMode = false;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Console.WriteLine("Stating to convert image");
            
            // Configuration is initialised before DebugMode is read, and InitLog runs afterwards
            // so it knows whether to create the log folder. A value that does not parse leaves
            // debug mode off.
            ECConfigurationManager.INSTANCE.Init();
            bool.TryParse(ECConfigurationManager.INSTANCE.GetParam("DebugMode"), out isDebugMode);
            InitLog();
            try
            {
                // Any exception from writing this first line is ignored.
                AddLogMessage(DateTime.Now.ToString() + ": Starting ECBatch v. " + Application.ProductVersion);
            }
            catch
            {
            }

            if (args.Length > 0)
            {
                try
                {
                    //1. Get input name of preset file
                    String sOriginalPrefix = ECConfigurationManager.INSTANCE.GetParam("OriginalFilePrefix");
                    string sInputFileName = args[0];
                    // Stays DateTime.MinValue when the saved value is missing or does not match
                    // the format, so a SinceLastConversion filter then accepts every file.
                    DateTime lastConversionDate = DateTime.MinValue;
                    try
                    {
                        lastConversionDate = DateTime.ParseExact(ECConfigurationManager.INSTANCE.GetParam("LastConversionRun"), Common.LastConversionDateFormat, Common.CurrCultureInfo);
                    }
                    catch
                    {
                    }

                    // The argument is tried as given first, then relative to the executable's
                    // folder.
                    if (!File.Exists(sInputFileName))
                    {
                        sInputFileName = Path.Combine(Application.StartupPath, sInputFileName);
                        if (!File.Exists(sInputFileName))
                        {
                            string sTmp = "File doesn't exist " + sInputFileName;
                            MessageBox.Show(sTmp);
                            AddLogMessage(sTmp);
                            return;
                        }
                    }
                    //2. load xml preset file
                    XmlDocument xml = new XmlDocument();
                    xml.XmlResolver = null;
                    xml.Load(sInputFileName);
                    //3. get operation type
                    string sType = Common.GetTextAttribute(xml.DocumentElement, "type");

                    //4. get exe path
                    string sFrom = Common.GetTextAttribute(xml.DocumentElement, "from");
                    string sTo = Common.GetTextAttribute(xml.DocumentElement, "to");
                    AddLogMessage(sType);
                    // The conversion executable is chosen from the preset's from and to
                    // attributes.
                    string sExePath = Common.getExePath(sFrom, sTo);
                    //5. call conversion exe
                    string sConversionRun = DateTime.Now.ToString(Common.LastConversionDateFormat, Common.CurrCultureInfo);
                    if (sType.ToLower() == "scanandconvert")
                    {
                        AddLogMessage("Starting to scan images for preset file: " + sInputFileName);
                        ImageScanner ImgScanner = new ImageScanner(xml.DocumentElement.SelectSingleNode("InputParams"));
                        ImgScanner.lastConversionDate = lastConversionDate;
                        ImgScanner.sExePath = sExePath;
                        // The two settings are joined without a separator, so EcconvPath must end
                        // with one.
                        ImgScanner.sScanPath = ECConfigurationManager.INSTANCE.GetParam("EcconvPath") + ECConfigurationManager.INSTANCE.GetParam("EcconvExe");
                        // Runs synchronously without progress; DoScan reports its own errors, and
                        // conversion continues with whatever rows it collected.
                        ImgScanner.DoScan(null);

                        XmlNode xmlNodeOutputParams = xml.SelectSingleNode("//OutputParams");

                        string sConvertParams = Common.GetTextAttribute(xmlNodeOutputParams, "EConvParams");
                        string sOutputDir = Common.GetTextAttribute(xmlNodeOutputParams, "OutputFolder");
                        // Boolean.Parse throws on an empty or malformed value, which the outer
                        // catch reports before any file is converted.
                        Boolean isOutputUseInputDirs = Boolean.Parse(Common.GetTextAttribute(xmlNodeOutputParams, "OutputUseInputDirectories"));
                        Boolean isOutputIsRecursive = Boolean.Parse(Common.GetTextAttribute(xmlNodeOutputParams, "OutputIsRecursive"));
                        string sNewExtension = Common.GetTextAttribute(xmlNodeOutputParams, "NewExtension");

                        AddLogMessage("Starting to convert images for preset file: " + sInputFileName);

                        foreach (DataRow dr in ImgScanner.dtFiles.Rows)
                        {
                            string sInputFile = dr["FullFileName"].ToString();
                            string sOutFileWithDir;
                            string sOriginalFilePath = "";

                            // All extensions of the scanned type go to RenameFiles, whereas the
                            // Image path below passes only the input file's own extension.
                            ImageTypeInput IT = ImgScanner.InputImageType;

                            string result = Common.GetParams(sConvertParams, sInputFile, sOutputDir, ImgScanner._sInputDirectory,
                                isOutputUseInputDirs, isOutputIsRecursive, sNewExtension,
                                out sOutFileWithDir, out sOriginalFilePath);
                            Common.ConvertFile(sExePath, result);

                            Common.RenameFiles(sInputFile, sOriginalPrefix, sOutFileWithDir,
                                         sOriginalFilePath, IT.FileTypes);
                        }
                        // Reached only when every file is handled without an exception; otherwise
                        // the saved date is left unchanged.
                        ECConfigurationManager.INSTANCE.SaveConfigParam("LastConversionRun", sConversionRun);
                    }
                    else
                    {
                        AddLogMessage("Stating to convert images for preset file: " + sInputFileName);
                        //6. convert images by files node, not directory node
                        XmlNodeList xmlImageNodes = xml.SelectNodes("//Image");

                        for (int i = 0; i < xmlImageNodes.Count; i++)
                        {
                            // Each Image element carries ready-made parameters and paths, so no
                            // scan happens on this path.
                            string sParams = Common.GetTextAttribute(xmlImageNodes[i], "params");
                            string sInputFile = Common.GetTextAttribute(xmlImageNodes[i], "InputFileName");
                            string sOutFileWithDir = Common.GetTextAttribute(xmlImageNodes[i], "TempOutFilePath");
                            string sOriginalFilePath = Common.GetTextAttribute(xmlImageNodes[i], "OriginalOutFilePath");
                            Common.ConvertFile(sExePath, sParams);
                            List<string> oldExtensionsList = new List<string>();
                            // e.g. "C:\in\a.TIF" gives "tif".
                            string sOldExtension = Path.GetExtension(sInputFile).Replace(".", "").ToLower();
                            oldExtensionsList.Add(sOldExtension);
                            Common.RenameFiles(sInputFile, sOriginalPrefix, sOutFileWithDir, sOriginalFilePath, oldExtensionsList);
                        }
                        ECConfigurationManager.INSTANCE.SaveConfigParam("LastConversionRun", sConversionRun);
                        AddLogMessage("Converting of " + xmlImageNodes.Count + " files finished");


                    }
                }
                catch (Exception ex)
                {
                    AddLogMessage(ex.Message);
                    AddLogMessage(ex.StackTrace);
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                // With no arguments the program opens the main window instead.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.Run(new Form1());
            }
        }

        private static void InitLog()
        {
            // Format characters are quoted so the '-' and '_' separators appear literally between
            // month, day, year and time parts.
            string sTimeNow = DateTime.Now.ToString("MM'-'dd'-'yyyy'_'HH'_'mm'_'ss");
            string logFolderPath = Path.Combine(Application.StartupPath, "Logs");
            // The folder is created only in debug mode, the only mode in which anything is
            // written; the file name is set either way.
            if (isDebugMode && !Directory.Exists(logFolderPath))
            {
                Directory.CreateDirectory(logFolderPath);
            }
            sLogFileName = Path.Combine(logFolderPath, "Log" + sTimeNow + ".txt");
        }

        /// <summary>
        /// Always ends the entry with a newline.
        /// </summary>
        public static void AddLogMessage(string sText)
        {
            AddLogMessage(sText, true);
        }

        private static void AddLogMessage(string sText, bool isNewLine)
        {
            if (isDebugMode)
            {
                // Appends "\n" rather than "\r\n"; each call opens, appends to and closes the
                // file.
                sText += (isNewLine ? "\n" : "");
                File.AppendAllText(sLogFileName, sText);
            }
        }

    }
}
