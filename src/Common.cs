/*
 * Shared static helpers for a batch file conversion. For one input file, GetParams builds the
 * converter command line and the temporary and final output paths, and getExePath picks which
 * configured converter executable to run. ConvertFile runs that executable hidden and returns what
 * it wrote to standard error, and RenameFiles then moves the temporary output to its final name.
 * The executable choice and the argument style both come from isEcgraphxUsage, so the two always
 * agree for the same pair of types. Smaller helpers read and write XML attributes, pull a regex
 * group from a string and locate the user profile folder, with progress logged through
 * Program.AddLogMessage.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.Threading.Tasks;

namespace ECBatch
{
    class Common
    {
        /// <summary>
        /// The slashes are quoted so they are written as literal '/' characters rather than the
        /// culture's date separator, giving day/month/year with two-digit day and month.
        /// </summary>
        public static string sDateFormat = "dd'/'MM'/'yyyy";
        /// <summary>
        /// GetParams prepends this to the converter's output name, so "report" converted to pdf is
        /// first written as "__ecbreport.pdf" and RenameFiles later moves it to "report.pdf".
        /// </summary>
        public static string sTempOutFilePrefix = "__ecb";
        /// <summary>
        /// hh is a 12-hour clock and tt the AM/PM marker, with a quoted literal space and colon, so
        /// the time needs tt to be unambiguous.
        /// </summary>
        public static string LastConversionDateFormat = "dd'/'MM'/'yyyy' 'hh':'mm tt";

        /// <summary>
        /// Returns value by searching string with Regular Expression
        /// </summary>
        /// <param name="sInput">String to do search on</param>
        /// <param name="sRegex">String of Regular expression</param>
        /// <returns>The value from the input string</returns>
        public static string GetRegexValueFromString(string sInput, string sRegex)
        {
            // Stays empty when there is no match or when the pattern has no capturing group, since
            // Groups[0] is the whole match and Count > 1 needs at least one group; only the first
            // group is returned, trimmed.
            string sRet = "";
            Regex rgx = new Regex (sRegex);
            Match match = rgx.Match(sInput);
            if (match.Success && match.Groups.Count > 1)
            {
                sRet = match.Groups[1].Value;
            }
            return sRet.Trim();
        }

        public static CultureInfo CurrCultureInfo
        {
            get
            {
                // A new instance is built on each read, with user overrides of the en-US settings
                // enabled by the second argument.
                return new CultureInfo("en-US", true);
            }
        }

        /// <summary>
        /// Overwrites the attribute if it is present, otherwise creates it through the node's
        /// owning document and appends it; node must not be null.
        /// </summary>
        public static void SetTextAttribute(XmlNode node, string attrib, string value)
        {
            if (node.Attributes[attrib] != null)
            {
                node.Attributes[attrib].Value = value;
            }
            else
            {
                XmlAttribute newAttribute = node.OwnerDocument.CreateAttribute(attrib);
                newAttribute.Value = value;
                node.Attributes.Append(newAttribute);
            }
        }

        /// <summary>
        /// Returns an empty string for a null node or a missing attribute, so callers cannot tell a
        /// missing attribute from an empty one.
        /// </summary>
        public static string GetTextAttribute(XmlNode node, string attrib)
        {
            if (node != null && node.Attributes[attrib] != null)
            {
                return node.Attributes[attrib].Value;
            }
            else
            {
                return "";
            }
        }

        public static void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
        }

        public static string ConvertFile(string sExePath, string sCurrParams)
        {
            Program.AddLogMessage("Starting to convert with params: " + sCurrParams);
            System.Diagnostics.Process proc;
            proc = new System.Diagnostics.Process();

            ProcessStartInfo procInfo = new ProcessStartInfo(sExePath, sCurrParams);
            procInfo.WindowStyle = ProcessWindowStyle.Hidden;
            procInfo.CreateNoWindow = true;
            procInfo.UseShellExecute = false;
            procInfo.RedirectStandardOutput = true;
            procInfo.RedirectStandardError = true;
            proc.StartInfo = procInfo;

            string sStdOut = "";
            Task<string> errReadTask = null;
            try 
            { 
                proc.Start(); 
                // Standard error is drained asynchronously while standard output is read to the
                // end on this thread, so the child cannot block on a full error pipe while only
                // the output pipe is being read.
                errReadTask = proc.StandardError.ReadToEndAsync();
                sStdOut = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit(); 
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // A Win32Exception from starting the process is reported as a missing executable,
                // with the original exception kept as the inner exception.
                throw new Exception("File " + sExePath + " was not found", ex);
            }

            Program.AddLogMessage("Finished Converting: " + sCurrParams);

            if (sStdOut != "")
            {
                Program.AddLogMessage(sStdOut);
            }
            // Result waits until the error stream is fully read; the text is logged and returned,
            // and it is empty if the converter wrote nothing to standard error.
            string sErrMsg = errReadTask.Result;
            Program.AddLogMessage(sErrMsg);
            proc.Close();
            return sErrMsg;
        }

        /// <summary>
        /// Example: input C:\in\a.pdf, prefix "old_", final output C:\in\a.pdf and "pdf" in
        /// listFileTypes: the rename target is C:\in\old_a.pdf, the output path equals the input so
        /// the input is moved there, and then __ecba.pdf is moved to a.pdf. If either deletion
        /// throws, the temporary output is deleted instead and the earlier files are left in place.
        /// </summary>
        public static void RenameFiles(string sInputFileName,
            string sOriginalFilePrefix, string sTempOutFilePath, string sOriginalOutFilePath,
            List<string> listFileTypes)
        {
            //Nothing was converted: keep the original and any earlier output
            if (!File.Exists(sTempOutFilePath))
            {
                Program.AddLogMessage(sTempOutFilePath + " was not created. " + sInputFileName + " is skipped");
                return;
            }

            // Lowercased and without the dot, e.g. "C:\out\A.PDF" gives "pdf", so listFileTypes
            // must hold lowercase dotless entries to match.
            string sOutExtension = Path.GetExtension(sOriginalOutFilePath).Replace(".", "").ToLower();
            bool bReadonlyInput = false;
            string sOriginalFileRename = "";

            // The input is renamed with the prefix only when the output type is listed; otherwise
            // sOriginalFileRename stays empty.
            if (listFileTypes.Contains(sOutExtension))
            {
                sOriginalFileRename = Path.Combine(
                        Path.GetDirectoryName(sInputFileName),
                        sOriginalFilePrefix + Path.GetFileName(sInputFileName));

                // Any exception from the delete, not only a read-only file, sets the flag and
                // makes the whole file skipped.
                bReadonlyInput = false;

                //Try to delete that file if it already exist
                if (File.Exists(sOriginalFileRename))
                {
                    Program.AddLogMessage(sOriginalFileRename + " exists");
                    try
                    {
                        Program.AddLogMessage("Deleting " + sOriginalFileRename);
                        File.Delete(sOriginalFileRename);
                    }
                    catch (Exception)
                    {
                        //If that file is readonly then skip this
                        bReadonlyInput = true;
                        Program.AddLogMessage(sOriginalFileRename + " is read only. " + 
                            sInputFileName + " is skipped");
                    }
                }
            }

            bool bExistingReadonly = false;

            //Try to delete the previous converted file if already exists
            if (!bReadonlyInput && File.Exists(sOriginalOutFilePath))
            {
                try
                {
                    Program.AddLogMessage(sOriginalOutFilePath + " exist");
                    // The comparison ignores case, so an output that would replace the input
                    // itself moves the input aside first instead of deleting it. Clearing the
                    // rename prevents a second move of the same input at the end.
                    if (sOriginalOutFilePath.ToLower() == sInputFileName.ToLower())
                    {
                        Program.AddLogMessage("Moving " + sInputFileName + " to " + sOriginalFileRename);
                        File.Move(sInputFileName, sOriginalFileRename);

                        sOriginalFileRename = "";
                    }
                    else
                    {
                        Program.AddLogMessage("Deleting " + sOriginalOutFilePath);
                        File.Delete(sOriginalOutFilePath);
                    }
                }
                catch
                {
                    //If that file is readonly then skip this
                    bExistingReadonly = true;
                    Program.AddLogMessage(sOriginalOutFilePath + " is read only. " +
                        sInputFileName + " is skipped");
                }
            }

            // The temporary output replaces the final name only if neither earlier delete or move
            // failed; otherwise it is deleted so no prefixed file is left behind.
            if (!bReadonlyInput && !bExistingReadonly)
            {
                Program.AddLogMessage("Moving " + sTempOutFilePath + " to " + sOriginalOutFilePath);
                File.Move(sTempOutFilePath, sOriginalOutFilePath);

                // Non-empty only when the output type is listed and the input was not already
                // moved in the same-path case above.
                if (sOriginalFileRename != "")
                {
                    Program.AddLogMessage("Moving " + sInputFileName + " to " + sOriginalFileRename);
                    File.Move(sInputFileName, sOriginalFileRename);
                }
            }
            else
            {
                File.Delete(sTempOutFilePath);
            }
        }

        /// <summary>
        /// The output folder is chosen in priority order: the input file's own folder, then a
        /// subfolder of sOutputFolder mirroring the input's place under sInputDirectory, then
        /// sOutputFolder itself.
        /// </summary>
        public static string GetParams(string sInputParams, string sInputFileName, string sOutputFolder,
            string sInputDirectory, bool bOutputUseInputDirectories, bool bOutputIsRecursive,
            string sNewExtention, out string sOutputFileName, out string sOriginalOutputFileName)
        {
            string sCurrParams = sInputParams;

            string sFilename = Path.GetFileNameWithoutExtension(sInputFileName);
            // Drops the leading dot, e.g. ".svg" gives "svg", to match the dotless list in
            // isEcgraphxUsage.
            string sInExtention = Path.GetExtension(sInputFileName).Substring(1);

            string sInputDir = Path.GetDirectoryName(sInputFileName);

            string sOutputDir = "";
            if (bOutputUseInputDirectories)
            {
                sOutputDir = sInputDir;
            }
            else if (bOutputIsRecursive)
            {
                // The path PathUtil returns for the input file's folder relative to the input root
                // is combined with the output folder, and that folder is created if absent before
                // any output is written there.
                string sRelativePath = PathUtil.RelativePathTo(sInputDirectory, sInputDir);
                string sCurrOutputDir = Path.Combine(sOutputFolder, sRelativePath);

                if (!Directory.Exists(sCurrOutputDir))
                {
                    Directory.CreateDirectory(sCurrOutputDir);
                }
                sOutputDir = sCurrOutputDir;
            }
            else
            {
                sOutputDir = sOutputFolder;
            }

            // The converter writes to the prefixed name; the unprefixed name is what RenameFiles
            // later moves it to.
            sOutputFileName = Path.Combine(sOutputDir, Common.sTempOutFilePrefix + sFilename + "." + sNewExtention);
            sOriginalOutputFileName = Path.Combine(sOutputDir, sFilename + "." + sNewExtention);

            // Example: params "-x", input C:\in\a.svg, new extension pdf gives -x -infile
            // "C:\in\a.svg" -outfile "C:\out\__ecba.pdf"; for a.doc it gives -x"C:\in\a.doc"
            // "C:\out\__ecba.pdf", as nothing is inserted between sInputParams and the opening
            // quote in that form.
            string sInfileTag = isEcgraphxUsage(sInExtention, sNewExtention)
                ? " -infile \"" : "\"";
            string sOutfileTag = isEcgraphxUsage(sInExtention, sNewExtention)
                ? "\" -outfile \"" : "\" \"";

            sCurrParams = sInputParams + sInfileTag + sInputFileName + sOutfileTag + sOutputFileName + "\"";
            return sCurrParams;
        }

        public static bool isEcgraphxUsage(string inputType, string outputType)
        {
            // Both types must be in this list for a true result, compared in lowercase: svg to pdf
            // gives true, doc to pdf gives false.
            string[] ecgraphxTypes = { "pbm", "cgm", "svg", "emf", "pam", "pdf"};
            int inTypeIndex = Array.IndexOf(ecgraphxTypes, inputType.ToLower());
            int outTypeIndex = Array.IndexOf(ecgraphxTypes, outputType.ToLower());

            if(inTypeIndex > -1 && outTypeIndex > -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// On Windows Vista and later the ApplicationData folder sits under AppData inside the
        /// profile, so two parent steps reach the user profile folder; on older Windows one step
        /// already reaches it.
        /// </summary>
        public static string getUserFolderPath()
        {
            //For local machine path get 2 folders up
            string userDataPath = Directory.GetParent(System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.ApplicationData)).FullName;

            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
            {
                userDataPath = Directory.GetParent(userDataPath).ToString();
            }

            return userDataPath;
        }

        /// <summary>
        /// Both executables share the EcconvPath setting, which is joined to the executable name
        /// with no separator added, so the configured path must end with one; missing settings
        /// contribute empty strings.
        /// </summary>
        public static string getExePath(string inputType, string outputType)
        {
            if (!isEcgraphxUsage(inputType, outputType))
            {
                return ECConfigurationManager.INSTANCE.GetParam("EcconvPath") + ECConfigurationManager.INSTANCE.GetParam("EcconvExe");
            }
            return ECConfigurationManager.INSTANCE.GetParam("EcconvPath") + ECConfigurationManager.INSTANCE.GetParam("EcgraphxExe");
        }
    }
}
