/*
 * Reads image-type definitions from an XML resource and uses them to scan a folder for image files
 * that pass a preset's filters, collecting the matches in a DataTable. ImageTypesInput loads the
 * definitions and returns ImageTypeInput wrappers, which expose a type's allowed extensions and
 * its color mode, color depth and compression options as ParamBase wrappers. ImageScanner reads
 * its filters from a preset's parameter node. DoScan then lists the files and checks extension,
 * size, date and ignore prefixes. For each file that passes, it either runs the external tool at
 * sScanPath to read image properties or records placeholder values. PathUtil turns each found
 * file's path into one relative to the scanned folder.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Data;
using System.Threading.Tasks;


namespace ECBatch
{
    /// <summary>
    /// Plain record of one scanned file; every field is a string, and AddRowToDataTable copies each
    /// one into the dtFiles column of the same name.
    /// </summary>
    class ImageFileInfo
    {
        public string FileName;
        public string ColorMode;
        public string ColorDepth;
        public string Compression;
        public string ImageFileType;
        public string FullFileName;
        public string Resolution;
    }

    public class ImageTypesInput
    {
        /// <summary>
        /// Null until Load runs; ImageTypes and GetImageTypeByName both query it, so Load must be
        /// called first.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Filled by Load from the key attribute of every Ignore element anywhere in the document;
        /// IsNeetToBeIncluded rejects file names that start with any entry.
        /// </summary>
        public List<string> listIgnoreFilesThatStartFrom = new List<string>();

        public void Load(string sXmlPath)
        {
            xmlDoc = new XmlDocument();
            // With the resolver cleared, no external DTDs or entities referenced by the file are
            // fetched while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(sXmlPath);
            // load ignore list
            XmlNodeList Ignores = xmlDoc.SelectNodes("//Ignore");
            // Load only appends, so calling it twice on the same object repeats every entry.
            foreach (XmlNode xmlNodeIgnore in Ignores)
            {
                listIgnoreFilesThatStartFrom.Add(Common.GetTextAttribute(xmlNodeIgnore, "key"));
            }

        }

        /// <summary>
        /// Runs the XPath on every get and builds new wrappers each time, so each caller receives a
        /// fresh list rather than a cached one.
        /// </summary>
        public List<ImageTypeInput> ImageTypes
        {
            get
            {
                XmlNodeList lst = xmlDoc.SelectNodes("//ImageType");
                List<ImageTypeInput> listResult = new List<ImageTypeInput>();
                foreach (XmlNode node in lst)
                {
                    listResult.Add(new ImageTypeInput(node));
                }
                return listResult;
            }
        }


        /// <summary>
        /// The display name is tried first and the internal name second, so a preset value saved in
        /// either form resolves to the same element.
        /// </summary>
        public ImageTypeInput GetImageTypeByName(string ImageTypeName)
        {
            XmlNode node = xmlDoc.SelectSingleNode("//ImageType[@displayname='" + ImageTypeName + "']");
            if (node == null)
            {
                node =  xmlDoc.SelectSingleNode("//ImageType[@name='" + ImageTypeName + "']");
            }
            // If neither lookup matched, node is null and is still passed to the constructor.
            return new ImageTypeInput(node);
        }

    }

    /// <summary>
    /// Class resposible for getting of values to ECConv
    /// for each argument got form Input file.
    /// </summary>
    public class ImageTypeInput : ParamBase
    {
        public ImageTypeInput(XmlNode xmlNode)
            : base(xmlNode)
        {
        }

        /// <summary>
        /// Lists only Compression elements that sit directly under a Compressions element somewhere
        /// below this type.
        /// </summary>
        public List<CompressionInput> Compressions
        {
            get
            {
                XmlNodeList lst = _xmlNode.SelectNodes(".//Compressions/Compression");
                List<CompressionInput> listResult = new List<CompressionInput>();
                foreach (XmlNode node in lst)
                {
                    listResult.Add(new CompressionInput(node));
                }
                return listResult;
            }
        }

        /// <summary>
        /// Unlike Compressions, this path matches a Compression element with the given name at any
        /// depth below the type; when none matches, the wrapper receives null.
        /// </summary>
        public CompressionInput GetCompressionByName(string Compression)
        {
            return new CompressionInput(_xmlNode.SelectSingleNode(".//Compression[@name='" + Compression + "']"));
        }

        /// <summary>
        /// Same lookup as GetCompressionByName, applied to ColorMode elements; GetColorDepthByName
        /// below does the same for ColorDepth.
        /// </summary>
        public ColorModeInput GetColorModeByName(string ColorMode)
        {
            return new ColorModeInput(_xmlNode.SelectSingleNode(".//ColorMode[@name='" + ColorMode + "']"));
        }

        public ColorDepthInput GetColorDepthByName(string ColorDepth)
        {
            return new ColorDepthInput(_xmlNode.SelectSingleNode(".//ColorDepth[@name='" + ColorDepth + "']"));
        }

        public List<ColorModeInput> ColorModes
        {
            get
            {
                XmlNodeList lst = _xmlNode.SelectNodes(".//ColorModes/ColorMode");
                List<ColorModeInput> listResult = new List<ColorModeInput>();
                foreach (XmlNode node in lst)
                {
                    listResult.Add(new ColorModeInput(node));
                }
                return listResult;
            }
        }

        /// <summary>
        /// Shows the displayname attribute when it is non-empty, and otherwise falls back to
        /// ParamBase's text.
        /// </summary>
        public override string ToString()
        {
            string sDisplayName = Common.GetTextAttribute(_xmlNode, "displayname");
            if (sDisplayName != "")
            {
                return sDisplayName;
            }
            else
            {
                return base.ToString();
            }
        }

        /// <summary>
        /// Returns the internal name, not the display name. DoScan compares this with the image
        /// file type reported by the external tool and also writes it into rows built without the
        /// tool.
        /// </summary>
        public override string Value
        {
            get
            {
                return Common.GetTextAttribute(_xmlNode, "name");
            }
        }

        public List<ColorDepthInput> ColorDepths
        {
            get
            {
                XmlNodeList lst = _xmlNode.SelectNodes(".//ColorDepths/ColorDepth");
                List<ColorDepthInput> listResult = new List<ColorDepthInput>();
                foreach (XmlNode node in lst)
                {
                    listResult.Add(new ColorDepthInput(node));
                }
                return listResult;
            }
        }

        /// <summary>
        /// Names are lowercased so DoScan can match them against a file extension it lowercases the
        /// same way. For example, a FileType named "TIF" matches "scan.Tif" because ".Tif" becomes
        /// "tif".
        /// </summary>
        public List<string> FileTypes
        {
            get
            {
                XmlNodeList lst = _xmlNode.SelectNodes(".//FileTypes/FileType");
                List<string> listResult = new List<string>();
                foreach (XmlNode node in lst)
                {
                    listResult.Add(Common.GetTextAttribute(node, "name").ToLower());
                }
                return listResult;
            }
        }

        /// <summary>
        /// bool.TryParse ignores case and surrounding whitespace; any other text, such as "yes",
        /// leaves the flag false.
        /// </summary>
        public bool isRaster
        {
            get
            {
                bool isRasterFlag = false;
                string sValue = Common.GetTextAttribute(_xmlNode, "IsRaster");
                bool.TryParse(sValue, out isRasterFlag);
                return isRasterFlag;
            }
        }

        //indicates that for image info and convertation used ecconv.
        //othervise used MWImageXpress
        public bool useEcconv
        {
            get
            {
                bool isEcconvFlag = false;
                string sValue = Common.GetTextAttribute(_xmlNode, "useEcconv");
                // Any exception from bool.Parse is swallowed, so text that does not parse gives
                // false, the same outcome isRaster gets from TryParse.
                try
                {
                    isEcconvFlag = bool.Parse(sValue);
                }
                catch
                {
                }
                return isEcconvFlag;
            }
        }
    }
    /// <summary>
    /// Class resposible for getting of values to ECConv
    /// for each argument got form Input file.
    /// </summary>
    public class CompressionInput : ParamBase
    {
        /// <summary>
        /// Adds nothing to ParamBase; the separate type only tells callers which kind of option a
        /// wrapper came from.
        /// </summary>
        public CompressionInput(XmlNode xmlNode)
            : base(xmlNode)
        {
        }
    }

    /// <summary>
    /// Class resposible for getting of values to ECConv
    /// for each argument got form Input file.
    /// </summary>
    public class ColorModeInput : ParamBase
    {
        public ColorModeInput(XmlNode xmlNode)
            : base(xmlNode)
        {
        }
    }

    /// <summary>
    /// Class resposible for getting of values to ECConv
    /// for each argument got form Input file.
    /// </summary>
    public class ColorDepthInput : ParamBase
    {
        public ColorDepthInput(XmlNode xmlNode)
            : base(xmlNode)
        {
        }
    }


    /// <summary>
    /// Static helper; ImageScanner uses it to store each found file relative to the folder being
    /// scanned.
    /// </summary>
    public class PathUtil
    {
        /// <summary>
        /// Creates a relative path from one file or folder to another.
        /// Both paths which are passed to this function have to be absolute paths, 
        /// otherwise we get an unhandled exception.
        /// </summary>
        /// <param name="fromDirectory">
        /// Contains the directory that defines the start of the relative path.
        /// </param>
        /// <param name="toPath">
        /// Contains the path that defines the end of the relative path.
        /// </param>
        /// <returns>
        /// The relative path from the start directory to the end path or <c>toPath</c> if the paths are not related.
        /// </returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static String RelativePathTo(String fromDirectory, String toPath)
        {
            if (fromDirectory == null)
                throw new ArgumentNullException("fromDirectory");

            if (toPath == null)
                throw new ArgumentNullException("toPath");

            // The root comparison runs only when both paths are rooted; otherwise the segment loop
            // below decides.
            Boolean isRooted = (Path.IsPathRooted(fromDirectory) && Path.IsPathRooted(toPath));

            if (isRooted)
            {
                // Roots are compared ignoring case, so "c:\" and "C:\" count as the same.
                // Different roots such as "C:\" and "D:\" have no relative path, so the target
                // comes back unchanged.
                Boolean isDifferentRoot = (String.Compare(Path.GetPathRoot(fromDirectory),
                    Path.GetPathRoot(toPath), true) != 0);

                if (isDifferentRoot)
                {
                    return toPath;
                }
            }

            StringCollection relativePath = new StringCollection();
            // Only Path.DirectorySeparatorChar splits segments, so any other separator inside a
            // path stays part of a segment.
            String[] fromDirectories = fromDirectory.Split(Path.DirectorySeparatorChar);

            String[] toDirectories = toPath.Split(Path.DirectorySeparatorChar);

            Int32 length = Math.Min(fromDirectories.Length, toDirectories.Length);

            // Index of the last leading segment the two paths share; -1 means even the first
            // segments differ.
            Int32 lastCommonRoot = -1;

            // find common root
            for (Int32 x = 0; x < length; x++)
            {
                // Case-insensitive, matching the root comparison above.
                if (String.Compare(fromDirectories[x], toDirectories[x], true) != 0)
                {
                    break;
                }

                lastCommonRoot = x;
            }

            // With no shared first segment the paths are unrelated, and the target is returned as
            // given.
            if (lastCommonRoot == -1)
            {
                return toPath;
            }

            // add relative folders in from path
            for (Int32 i = lastCommonRoot + 1; i < fromDirectories.Length; i++)
            {
                // Empty segments, such as the one after a trailing separator, add no "..".
                // Example: "C:\A\B\" splits to "C:", "A", "B", "" and "C:\A\C\f.tif" splits to
                // "C:", "A", "C", "f.tif". The shared index is 1, so "B" yields one ".." and the
                // empty segment yields none.
                if (fromDirectories[i].Length > 0)
                {
                    relativePath.Add("..");
                }
            }

            // add to folders to path
            for (Int32 i = lastCommonRoot + 1; i < toDirectories.Length; i++)
            {
                // Continuing the example, "C" and "f.tif" follow, giving "..\C\f.tif". A file
                // directly inside the from folder gets just its own name back.
                relativePath.Add(toDirectories[i]);
            }

            // create relative path
            String[] relativeParts = new String[relativePath.Count];
            relativePath.CopyTo(relativeParts, 0);

            String newPath = String.Join(Path.DirectorySeparatorChar.ToString(), relativeParts);

            return newPath;
        }
    }

    /// <summary>
    /// Holds the filters of one preset and, through DoScan, fills dtFiles with the files that pass
    /// them. The constructor taking the parameter node sets up everything DoScan reads except
    /// sScanPath and lastConversionDate, which the caller assigns.
    /// </summary>
    public class ImageScanner
    {
        /// <summary>
        /// The preset's InputParams element; only the constructor reads it.
        /// </summary>
        private XmlNode _xmlParams = null;

        public ImageTypesInput ImageTypesInput1;

        private bool _isRecursiveScan = true;
        private bool _useAdvancedSettings = false;
        private double _minFileSize;
        public string _sInputDirectory = "";

        /// <summary>
        /// Required type filter: its FileTypes select candidate files, and its Value is compared
        /// with the reported file type.
        /// </summary>
        public ImageTypeInput InputImageType;
        /// <summary>
        /// Optional filters; null, or a wrapper whose Value is "All", accepts every value.
        /// </summary>
        public ParamBase InputColorMode;
        public ParamBase InputColorDepth;
        public ParamBase InputComression;

        /// <summary>
        /// Inclusive date bounds used by CheckDate; only their date parts count.
        /// </summary>
        public DateTime dAfter = new DateTime();
        public DateTime dBefore = new DateTime();

        /// <summary>
        /// Threshold for the SinceLastConversion filter. Left at its default of DateTime.MinValue,
        /// it lets every file through.
        /// </summary>
        public DateTime lastConversionDate = new DateTime();
        public DateFilterType currDateFilterType;

        /// <summary>
        /// Path of the external tool that DoScan runs with -info; it must be set before DoScan.
        /// </summary>
        public string sScanPath;
        public string sExePath;

        /// <summary>
        /// Filled by AddRowToDataTable; the columns are created without a type, so all of them hold
        /// strings.
        /// </summary>
        public DataTable dtFiles; //save data about all found files

        /// <summary>
        /// Leaves every field at its default, including dtFiles, ImageTypesInput1 and
        /// InputImageType, so these must be assigned before DoScan is used.
        /// </summary>
        public ImageScanner()
        {
        }

        public ImageScanner(XmlNode xmlParams)
        {
            _xmlParams = xmlParams;
            ImageTypesInput1 = new ImageTypesInput();
            // The type definitions come from Resources/ImageTypesInput.xml next to the executable,
            // not from the preset.
            ImageTypesInput1.Load(Path.Combine(Application.StartupPath, "Resources/ImageTypesInput.xml"));

            //get values
            string sInputImageType = Common.GetTextAttribute(_xmlParams, "InputImageType");
            InputImageType = ImageTypesInput1.GetImageTypeByName(sInputImageType);
            string sInputColorMode = Common.GetTextAttribute(_xmlParams, "InputColorMode");
            // An empty attribute leaves the filter null, which ApplyFilter and isFilterTautology
            // treat as matching everything; the same holds for depth and compression below.
            if (sInputColorMode != "")
            {
                InputColorMode = InputImageType.GetColorModeByName(sInputColorMode);
            }
            string sInputColorDepth = Common.GetTextAttribute(_xmlParams, "InputColorDepth");
            if (sInputColorDepth != "")
            {
                InputColorDepth = InputImageType.GetColorDepthByName(sInputColorDepth);
            }
            string sInputComression = Common.GetTextAttribute(_xmlParams, "InputComression");
            if (sInputComression != "")
            {
                InputComression = InputImageType.GetCompressionByName(sInputComression);
            }

            // bool.TryParse writes false into the field when the text does not parse, so the
            // initial true is replaced; recursion stays on only when the attribute reads as true.
            bool.TryParse(Common.GetTextAttribute(_xmlParams, "IsRecursiveScan"), out _isRecursiveScan);
            // Unlike the recursion flag, these use Parse and ParseExact, so an empty or malformed
            // value throws out of the constructor. MinFileSize is parsed with the current thread
            // culture, while the dates use Common's format and culture.
            UseAdvancedSettings = Boolean.Parse(Common.GetTextAttribute(_xmlParams, "UseAdvancedSettings"));
            MinFileSize = Double.Parse(Common.GetTextAttribute(_xmlParams, "MinFileSize"));
            dBefore = DateTime.ParseExact(Common.GetTextAttribute(_xmlParams, "dBefore"), Common.sDateFormat, Common.CurrCultureInfo);
            dAfter = DateTime.ParseExact(Common.GetTextAttribute(_xmlParams, "dAfter"), Common.sDateFormat, Common.CurrCultureInfo);
            currDateFilterType = DateFilterType.GetDateFilterTypeFromName(Common.GetTextAttribute(_xmlParams, "currDateFilterType"));

            _sInputDirectory = Common.GetTextAttribute(_xmlParams, "InputDirectory");

            // Column names match the ImageFileInfo fields that AddRowToDataTable copies.
            dtFiles = new DataTable();
            dtFiles.Columns.Add("FileName");
            dtFiles.Columns.Add("FullFileName");
            dtFiles.Columns.Add("Compression");
            dtFiles.Columns.Add("ColorMode");
            dtFiles.Columns.Add("ColorDepth");
            dtFiles.Columns.Add("ImageFileType");
            dtFiles.Columns.Add("Resolution");
            
        }

        public bool IsRecursiveScan
        {
            get
            {
                return _isRecursiveScan;
            }
            set
            {
                _isRecursiveScan = value;
            }
        }

        public bool UseAdvancedSettings
        {
            get { return _useAdvancedSettings; }
            set { _useAdvancedSettings = value; }
        }

        public double MinFileSize
        {
            get { return _minFileSize; }
            set { _minFileSize = value; }
        }

        /// <summary>
        /// Both bounds are inclusive and the time of day is ignored, so a file written late on the
        /// dBefore day still passes.
        /// </summary>
        private Boolean CheckDate(DateTime dateToBeChecked)
        {
            if ((dateToBeChecked.Date > dBefore.Date) || (dateToBeChecked.Date < dAfter.Date))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true at once when UseAdvancedSettings is off, so the size and date filters apply
        /// only with advanced settings.
        /// </summary>
        private Boolean isFileOK(FileInfo file)
        {
            Boolean isOk = true;

            if (UseAdvancedSettings)
            {
                //check filesize
                if (MinFileSize > 0 && file.Length / 1024.0 / 1024.0 < MinFileSize)
                {
                    isOk = false;
                    Program.AddLogMessage("File is not OK. File size is not greater than " + MinFileSize + "Mb");
                    return isOk;
                }
                
                //check creation date
                Boolean isCorrectDate = true;

                // Only one date filter applies; a filter type matching none of the three branches
                // leaves the date accepted.
                if (currDateFilterType.Value == enumDateFilterType.CreationDate)
                {
                    isCorrectDate = CheckDate(file.CreationTime);
                    if (!isCorrectDate)
                    {
                        Program.AddLogMessage("File is not OK. File creation date " + file.CreationTime.ToString(Common.LastConversionDateFormat) + " is out of range");
                    }
                }
                else
                    if (currDateFilterType.Value == enumDateFilterType.ModificationDate)
                    {
                        isCorrectDate = CheckDate(file.LastWriteTime);
                        if (!isCorrectDate)
                        {
                            Program.AddLogMessage("File is not OK. File modification date " + file.LastWriteTime.ToString(Common.LastConversionDateFormat) + " is out of range");
                        }
                    }
                    else
                        if (currDateFilterType.Value == enumDateFilterType.SinceLastConversion)
                        {
                            // Uses whichever of creation and last-write time is later, so a file
                            // passes when either time is on or after lastConversionDate.
                            DateTime fileDate = file.LastWriteTime;
                            if (file.CreationTime > file.LastWriteTime)
                            {
                                fileDate = file.CreationTime;
                            }
                            if (fileDate < lastConversionDate)
                            {
                                isCorrectDate = false;
                                Program.AddLogMessage("File is not OK. File date " + fileDate.ToString(Common.LastConversionDateFormat) + " is older than Last Conversion Date " + lastConversionDate.ToString(Common.LastConversionDateFormat));
                            }
                        }

                if (!isCorrectDate)
                {
                    return false;
                }
            }
            return isOk;
        }

        /// <summary>
        /// Check if some conditions would require to use ecconv
        /// instead of MWImageXpress.
        /// </summary>
        protected bool UseEcconv
        {
            // True when any of color mode, color depth or compression is a real filter. Those
            // values come only from the external tool's output. The path without the tool fills
            // them with "-" and applies no filter, so a real filter requires the tool.
            get
            {
                return !isFilterTautology(InputColorMode)
                    || !isFilterTautology(InputColorDepth)
                    || !isFilterTautology(InputComression);
            }
        }

        /// <summary>
        /// Uses the same notion of "no filter" as ApplyFilter: null, or a Value equal to the
        /// literal "All" with matching case.
        /// </summary>
        private bool isFilterTautology(ParamBase param)
        {
            if (param == null || param.Value == "All")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects a file whose name starts with any ignore key; StartsWith here is case-sensitive
        /// and uses the current culture.
        /// </summary>
        public Boolean IsNeetToBeIncluded(String sFileName)
        {
            Boolean isCorrectFilename = true;
            foreach (string sType in ImageTypesInput1.listIgnoreFilesThatStartFrom)
            {
                if (sFileName.StartsWith(sType))
                {
                    isCorrectFilename = false;
                    return isCorrectFilename;
                }
            }
            return isCorrectFilename;
        }

        /// <summary>
        /// Gives the path relative to the scanned folder, e.g. "sub\a.tif" for "C:\Scans\sub\a.tif"
        /// when scanning "C:\Scans".
        /// </summary>
        private string GetFileName(FileInfo fileInfo, DirectoryInfo di)
        {
            return PathUtil.RelativePathTo(di.FullName, fileInfo.FullName);
        }

        /// <summary>
        /// Passes when param is null or its Value is "All"; otherwise it passes only on exact,
        /// case-sensitive equality with the property read from the file.
        /// </summary>
        private bool ApplyFilter(string sProperty, ParamBase param)
        {
            bool bIsOk = false;
            if (param != null)
            {
                string sFilterValue = param.Value;
                if (sFilterValue == "All")
                {
                    bIsOk = true;
                }
                else
                {
                    if (sProperty == sFilterValue)
                    {
                        bIsOk = true;
                    }
                }
            }
            else
            {
                bIsOk = true;
            }
            // A mismatch is only possible when param is non-null, so reading param.Value here
            // cannot hit a null.
            if (!bIsOk)
            {
                Program.AddLogMessage("File is not ok: " + sProperty + " is not " + param.Value);
            }
            return bIsOk;
        }

        private void AddRowToDataTable(ImageFileInfo ImgFI)
        {
            // The row is attached before its fields are set; because it already belongs to the
            // table, the assignments land in the stored row.
            DataRow dr = dtFiles.NewRow();
            dtFiles.Rows.Add(dr);
            dr["FileName"] = ImgFI.FileName;
            dr["FullFileName"] = ImgFI.FullFileName;
            dr["Compression"] = ImgFI.Compression;
            dr["ColorMode"] = ImgFI.ColorMode;
            dr["ColorDepth"] = ImgFI.ColorDepth;
            dr["ImageFileType"] = ImgFI.ImageFileType;
            dr["Resolution"] = ImgFI.Resolution;
        }

        /// <summary>
        /// status is cast with as, so null (which Program passes) or an object of another type runs
        /// the scan without progress reporting.
        /// </summary>
        public void DoScan(object status)
        {
            MWA.Progress.IProgressCallback callback = status as MWA.Progress.IProgressCallback;
            try
            {
                Program.AddLogMessage("Scanning Folder: " + _sInputDirectory);
                DirectoryInfo di = new DirectoryInfo(_sInputDirectory);

                SearchOption so = SearchOption.AllDirectories;
                if (!IsRecursiveScan)
                {
                    so = SearchOption.TopDirectoryOnly;
                }
                // All files are listed up front, so the progress range is known before the first
                // file is examined.
                FileInfo[] fis = di.GetFiles("*.*", so);
                int iFisLength = fis.Length;

                if (callback != null)
                {
                    callback.Begin(0, iFisLength);
                }

                // Set to false only when the tool's warning about a missing password is found,
                // just before the scan stops.
                Boolean isFirstTime = true; // used to check license
                
                // Evaluated once, since the filters do not change during the scan.
                Boolean isUseEcconv = UseEcconv;
                for (int i = 0; i < iFisLength; i++)
                {
                    FileInfo fi = fis[i];
                    if (callback != null)
                    {
                        // An abort returns straight away; the finally block still calls End.
                        if (callback.IsAborting)
                        {
                            return;
                        }
                        callback.SetText("Analyzing file: " + fi.Name);
                        callback.StepTo(i);
                    }
                    ImageTypeInput iti = InputImageType;
                    // The extension is taken without its dot and lowercased, e.g. ".TIFF" becomes
                    // "tiff"; only extensions listed in the type's FileTypes go further.
                    if (iti.FileTypes.Contains(fi.Extension.Replace(".", "").ToLower()))
                    {
                        Program.AddLogMessage("File: " + fi);
                        // Checks run in order: extension, then size and date, then ignore
                        // prefixes, and only then the external tool.
                        if (isFileOK(fi))
                        {
                            Program.AddLogMessage("OK");
                            if (IsNeetToBeIncluded(fi.Name))
                            {
                                // The tool runs if the type itself asks for it, or if any property
                                // filter needs values that only the tool reports.
                                if (iti.useEcconv || isUseEcconv)
                                {
                                    Process ExternalProcess = new Process();
                                    // The file path is passed quoted after -info, with forward
                                    // slashes turned into backslashes; shell execution is off so
                                    // the output can be redirected.
                                    ProcessStartInfo startInfo = new ProcessStartInfo(sScanPath, " -info \"" + fis[i].FullName.Replace("/", "\\") + "\"");
                                    startInfo.UseShellExecute = false;
                                    startInfo.RedirectStandardOutput = true;
                                    startInfo.RedirectStandardError = true;
                                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                    startInfo.CreateNoWindow = true;

                                    ExternalProcess.StartInfo = startInfo;
                                    // If the tool cannot be started, the error is shown and logged
                                    // and the scan stops at that file.
                                    try
                                    {
                                        ExternalProcess.Start();
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message + ".\r\nFile: " + sScanPath + "\r\nPlease check configuration.");
                                        Program.AddLogMessage(ex.Message + ".\r\nFile: " + sScanPath + "\r\nPlease check configuration.");
                                        return;
                                    }

                                    StreamReader srOutput = ExternalProcess.StandardOutput;
                                    StreamReader srError = ExternalProcess.StandardError;

                                    // Standard error is read asynchronously while standard output
                                    // is read to the end. Draining both pipes at once keeps the
                                    // child from blocking on a full buffer, and WaitForExit comes
                                    // only after both are drained.
                                    Task<string> errReadTask = srError.ReadToEndAsync();
                                    String sOutput = srOutput.ReadToEnd();
                                    String sError = errReadTask.Result;
                                    ExternalProcess.WaitForExit();

                                    ExternalProcess.Close();

                                    // While isFirstTime is true, each run's stderr is searched for
                                    // the warning. A match shows a message and ends the whole
                                    // scan, keeping any rows already added.
                                    if (isFirstTime)
                                    {
                                        int iErrorLimitation = sError.IndexOf("Warning: No password");
                                        if (iErrorLimitation >= 0)
                                        {
                                            isFirstTime = false;
                                            MessageBox.Show("No valid password for EasyCopy", "License not found");
                                            Program.AddLogMessage("No valid password for EasyCopy");
                                            if (callback != null)
                                            {
                                                if (callback != null)
                                                {
                                                    callback.End();
                                                }
                                            }
                                            return;
                                        }
                                    }


                                    // The tool output supplies type, mode, depth, compression and
                                    // resolution; the two name fields come from the file itself.
                                    ImageFileInfo ImgFI = GetImageInfoFromOutput(sOutput);

                                    ImgFI.FileName = GetFileName(fis[i], di);
                                    ImgFI.FullFileName = fis[i].FullName;
                                    // Filters run in the order type, color mode, color depth,
                                    // compression; the first mismatch logs and skips the file.
                                    Boolean isCorrect = ApplyFilter(ImgFI.ImageFileType, InputImageType);
                                    if (isCorrect)
                                    {
                                        isCorrect = ApplyFilter(ImgFI.ColorMode, InputColorMode);
                                        if (isCorrect)
                                        {
                                            isCorrect = ApplyFilter(ImgFI.ColorDepth, InputColorDepth);
                                            if (isCorrect)
                                            {
                                                isCorrect = ApplyFilter(ImgFI.Compression, InputComression);
                                                if (isCorrect)
                                                {
                                                    AddRowToDataTable(ImgFI);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without the tool no properties are known, so "-" is stored
                                    // and only the configured type name is recorded; the property
                                    // filters are not applied here.
                                    ImageFileInfo ImgFI = new ImageFileInfo();
                                    ImgFI.FileName = GetFileName(fis[i], di);
                                    ImgFI.FullFileName = fis[i].FullName;
                                    ImgFI.ColorDepth = "-";
                                    ImgFI.Compression = "-";
                                    ImgFI.ImageFileType = iti.Value;
                                    ImgFI.ColorMode = "-";
                                    ImgFI.Resolution = "-";
                                    AddRowToDataTable(ImgFI);
                                }
                            }
                        }
                    }
                }
                }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (System.Threading.ThreadInterruptedException)
            {
            }
            catch (System.Exception ex)
            {
                // Other exceptions are logged and shown, while the thread abort and interrupt
                // cases above end the scan without a message.
                Program.AddLogMessage(ex.Message);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the loop.
                if (callback != null)
                {
                    callback.End();
                }
            }
        }

        /// <summary>
        /// Parses the tool's -info text with one regex per field. The label patterns expect "Label
        /// : value" lines ending in "\r\n", and the file type value ends before the last hyphen on
        /// its line.
        /// </summary>
        private ImageFileInfo GetImageInfoFromOutput(string sInput)
        {
            ImageFileInfo ImgFI = new ImageFileInfo();
            ImgFI.ColorDepth = Common.GetRegexValueFromString(sInput, "Bits Per Pixel\\s*:\\s*(.*)\\s*\\r\\n");
            ImgFI.Compression = Common.GetRegexValueFromString(sInput, "Compression Type\\s*:\\s*(.*)\\s*\\r\\n");
            ImgFI.ImageFileType = Common.GetRegexValueFromString(sInput, "Image File Type\\s*:\\s*(.*)\\s*-");
            // The color mode is the literal phrase "Direct Color Image" or "Palette Image",
            // whichever the text contains first.
            ImgFI.ColorMode = Common.GetRegexValueFromString(sInput, "((Direct Color Image)|(Palette Image))");
            ImgFI.Resolution = Common.GetRegexValueFromString(sInput, "Resolution\\s*:\\s*(.*)\\s*\\r\\n");
            // An empty resolution becomes "-", matching the placeholder used when the tool is not
            // run; the other fields are kept as returned.
            ImgFI.Resolution = ImgFI.Resolution.Equals("") ? "-" : ImgFI.Resolution;
            return ImgFI;
        }

    }
}
