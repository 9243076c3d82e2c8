/*
 * Windows Forms front end that scans an input folder for images matching chosen filters, lists
 * them in a grid, and either converts the selected files at once or saves the job as XML to run
 * later. Choice lists cascade: the input type fills the input filter lists, and the output type
 * fills compressions, which fill color modes, which fill error diffusion, quality and sampling,
 * with a non-empty refill selecting its first entry and so raising the next handler. Scanning and
 * converting run on a thread-pool thread while a modal progress window holds the UI thread, and
 * the converter reaches the grid only through Invoke or BeginInvoke, removing a file's row once
 * that file is converted and renamed. Argument strings take one of two shapes, picked by
 * Common.isEcgraphxUsage for the input/output pair, and cgm input adds a per-row resolution.
 * ImageScanner1 is the shared state: scan settings, the DataTable bound to the grid, the input
 * directory and the executable path.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using MWA.Progress;
using System.Data;

namespace ECBatch
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Marker in a grid row's Resolution cell that the code treats as "no image dpi
        /// determined"; setCGMResolution and CollectParams(row) compare against it to choose
        /// between the abstract-resolution slider and the resolution list.
        /// </summary>
        private const string RESOLUTION_NULL_KEY = "-";
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSelectFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Label label1;
        private FolderBrowserDialog folderBrowserDialog1;
        private System.ComponentModel.IContainer components;
        private ComboBox listImageTypes;
        private Label label2;
        private ComboBox ddlComression;
        private Label label3;
        private ComboBox ddlColorModes;
        private ComboBox ddlColorDepths;
        private Label label5;
        private Label label4;
        private Button btnScan;
        private DataGridView dataGridView1;
        private GroupBox groupBox2;
        private Button btnSelectOutputFolder;
        private TextBox txtOutputFolder;
        private Label label6;
        private FolderBrowserDialog folderBrowserDialogOutput;
        private Button btnConvert;
        private ComboBox ddlImageTypesOutput;
        private Label label7;
        private ComboBox ddlErrorDiffusionOutput;
        private Label label10;
        private ComboBox ddlColorModesOutput;
        private Label label9;
        private ComboBox ddlCompressionsOutput;
        private Label label8;
        private ComboBox ddlQuality;
        private Label label11;
        private ComboBox ddlSamplingOutput;
        private Label label12;
        private ComboBox ddlResolution;
        private Label label14;
        private Label label13;
        private Label lblResolution;
        private Button btnConvertLater;
        private Button viewEcconvParams;
        private Button btnDeselectAll;
        private Button btnSelectAllRows;
        private ComboBox ddlColorDepth;
        private CheckBox chbUseAdvancedSettings;
        private GroupBox boxAdvancedInput;
        private CheckBox chbRecursiveScan;
        private TextBox txtMinFileSize;
        private Label label16;
        private Label label15;
        private Label label17;
        private ComboBox ddlDateFilterType;
        private GroupBox boxDateSelection;
        private Label label18;
        private Label label19;
        private DateTimePicker dateBefore;
        private DateTimePicker dateAfter;
        private GroupBox boxLastConversionRun;
        private Label label21;
        private Label lblLastConversionDate;
        private CheckBox chbOutputUseInputDirectories;
        private CheckBox chbOutputRecursive;
        private Button btnScanConvertLater;
        private Label lblVersion;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn ImageFileType;
        private DataGridViewTextBoxColumn ColorMode;
        private DataGridViewTextBoxColumn ColorDepth;
        private DataGridViewTextBoxColumn Compression;
        private DataGridViewTextBoxColumn Resolution;
        private DataGridViewTextBoxColumn FullFileName;
        private TrackBar trackAbstractResolution;
        private Label label20;
        private Label lblAbstractResolution;
        /// <summary>
        /// Prefix passed to Common.RenameFiles for each converted file; read from the
        /// OriginalFilePrefix config entry in the constructor and empty until then.
        /// </summary>
        private string sOriginalFilePrefix = "";
        private Label label22;
        private ComboBox ddlProfile;
        /// <summary>
        /// Folder searched for *.eco profile files, under Common.getUserFolderPath(); computed at
        /// field initialization, before the constructor body runs.
        /// </summary>
        private readonly string _profilesFolder = Path.Combine(Common.getUserFolderPath(), ".easycopy", "profiles");
        /// <summary>
        /// DateTime.MinValue means no parsable last run was stored; the constructor then leaves out
        /// the since-last-run filter, and btnConvert_Click replaces the value with the start time
        /// of each conversion.
        /// </summary>
        private DateTime LastConvertionDate;
        private string sParams;
        /// <summary>
        /// Output extension, taken from the selected output type's Value by whichever CollectParams
        /// overload ran last; DoConvert and both save handlers pass it to Common.GetParams.
        /// </summary>
        private string sNewExtention;
        /// <summary>
        /// Hand-off from the worker thread in DoConvert to RemoveRowFromDGV on the UI thread;
        /// Invoke waits for the removal, so the field cannot be overwritten before the row is
        /// removed.
        /// </summary>
        private DataGridViewRow currRowToDelete;
        

        public Form1()
        {
            // Set before anything can fail, so a failed parse or an exception later in the try
            // block leaves the sentinel in place.
            LastConvertionDate = DateTime.MinValue;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            try
            {
                lblVersion.Text = Application.ProductVersion;
                ImageScanner1 = new ImageScanner();
                // The two config values are joined by plain string concatenation, so EcconvPath
                // must already end with a directory separator; btnConvert_Click later replaces
                // sExePath with the path Common.getExePath gives for the chosen types.
                ImageScanner1.sExePath = ECConfigurationManager.INSTANCE.GetParam("EcconvPath") + ECConfigurationManager.INSTANCE.GetParam("EcconvExe");
                ImageScanner1.sScanPath = ECConfigurationManager.INSTANCE.GetParam("EcconvPath") + ECConfigurationManager.INSTANCE.GetParam("EcconvExe");

                try
                {
                    // ParseExact needs exactly Common.LastConversionDateFormat in
                    // Common.CurrCultureInfo; a missing or differently formatted value throws, the
                    // empty catch swallows it, and MinValue stays.
                    LastConvertionDate = DateTime.ParseExact(ECConfigurationManager.INSTANCE.GetParam("LastConversionRun"), Common.LastConversionDateFormat, Common.CurrCultureInfo);
                }
                catch
                {
                    // Do nothing if not able to parse
                }

                sOriginalFilePrefix = ECConfigurationManager.INSTANCE.GetParam("OriginalFilePrefix");

                this.txtFolder.Text = ECConfigurationManager.INSTANCE.GetParam("InputFolder");
                this.txtOutputFolder.Text = ECConfigurationManager.INSTANCE.GetParam("OutputFolder");

                // ImageScanner1 must exist before this call because the input types are stored on
                // it. The input list is filled first, so its selection handler finds the output
                // list still empty and skips resetting it; the output chain runs once
                // fillOutputTypesComboBox selects its first entry.
                this.fillInputTypesComboBox();
                this.fillOutputTypesComboBox();
                this.fillProfilesComboBox();

                // The table must carry the grid's column names before it becomes the DataSource,
                // so the designer columns, whose DataPropertyName is set to their Name, bind to
                // the table columns of the same name.
                CreateDataTableFromDataGridView(this.dataGridView1);
                this.dataGridView1.DataSource = ImageScanner1.dtFiles;

                // ddlDateFilterType
                List<DateFilterType> ddlItems = new List<DateFilterType>();

                // Built as a list so the since-last-run entry can be left out; Ignore stays at
                // index 0 either way.
                ddlItems.Add(new DateFilterType("Ignore", enumDateFilterType.Ignore));
                
                // Only add " Since Last Conversion Run " if last conversion date isn't smaller than min
                if (LastConvertionDate != DateTime.MinValue)
                {
                    ddlItems.Add(new DateFilterType("Since last Conversion Run", enumDateFilterType.SinceLastConversion));
                }
                ddlItems.Add(new DateFilterType("Creation Date", enumDateFilterType.CreationDate));
                ddlItems.Add(new DateFilterType("Modification Date", enumDateFilterType.ModificationDate));

                this.ddlDateFilterType.Items.AddRange(ddlItems.ToArray());
                // Selecting index 0 raises ddlDateFilterType_SelectedIndexChanged, which hides
                // both date boxes for Ignore.
                this.ddlDateFilterType.SelectedIndex = 0;
            }
            catch (System.Exception ex)
            {
                // An exception anywhere above ends setup at that step; the form still opens, but
                // without the steps that came after it.
                MessageBox.Show(ex.Message);
                Program.AddLogMessage(ex.Message);
            }

        }

        /// <summary>
        /// Loads input types from Resources/ImageTypesInput.xml under the startup folder onto
        /// ImageScanner1 and lists them; selecting the first one raises
        /// listImageTypes_SelectedIndexChanged, which fills the input compression, color-depth and
        /// color-mode lists.
        /// </summary>
        private void fillInputTypesComboBox()
        {
            ImageScanner1.ImageTypesInput1 = new ImageTypesInput();
            ImageScanner1.ImageTypesInput1.Load(Path.Combine(Application.StartupPath, "Resources/ImageTypesInput.xml"));
            this.listImageTypes.Items.AddRange(ImageScanner1.ImageTypesInput1.ImageTypes.ToArray());
            if (this.listImageTypes.Items.Count > 0)
            {
                this.listImageTypes.SelectedIndex = 0;
            }
            this.listImageTypes.Refresh();
        }

        /// <summary>
        /// Loads output types from Resources/ImageTypesOutput.xml into a local object and keeps
        /// only the list items. changeOutputConversionTypesIfNeed also calls this after clearing
        /// the list, so every call resets the typed defaults below as well.
        /// </summary>
        private void fillOutputTypesComboBox()
        {
            ImageTypesOutput ImageTypesOutput1 = new ImageTypesOutput();
            ImageTypesOutput1.Load(Path.Combine(Application.StartupPath, "Resources/ImageTypesOutput.xml"));

            // Defaults for the two editable lists, read back through GetIntValueFromCombobox: 256
            // for color depth and 200 for resolution.
            this.ddlColorDepth.Text = "256";
            this.ddlResolution.Text = "200";

            this.ddlImageTypesOutput.Items.AddRange(ImageTypesOutput1.ImageTypes.ToArray());
            if (this.ddlImageTypesOutput.Items.Count > 0)
            {
                // Moving from no selection to the first type raises
                // ddlImageTypesOutput_SelectedIndexChanged, which starts the compression, color
                // mode, then error diffusion, quality and sampling refill chain.
                this.ddlImageTypesOutput.SelectedIndex = 0;
            }
            this.ddlImageTypesOutput.Refresh();
        }

        /// <summary>
        /// Fills ddlProfile with the names of the *.eco files in the profiles folder, skipping
        /// files whose names start with the default prefix checked below, and puts "None" first.
        /// </summary>
        private void fillProfilesComboBox()
        {
            // Directory.GetFiles throws if the profiles folder is missing; the exception goes up
            // to the constructor's catch.
            string[] clients = Directory.GetFiles(_profilesFolder, "*.eco");
            List<String> profiles = new List<string>();

            foreach (String client in clients)
            {
                String name = Path.GetFileName(client);
                if (!name.StartsWith("easycopy_default"))
                {
                    // Drops the four-character extension, so a file named client.eco is listed as
                    // client.
                    profiles.Add(name.Substring(0, name.Length - 4));
                }
            }

            // "None" sits at index 0; CollectParamsForEcgraphx reads index 0 as no profile, and
            // the output handler resets to it when profiles do not apply.
            this.ddlProfile.Items.Add("None");
            this.ddlProfile.Items.AddRange(profiles.ToArray());
            if (this.ddlProfile.Items.Count > 0)
            {
                this.ddlProfile.SelectedIndex = 0;
            }
            this.ddlProfile.Refresh();

        }

        /// <summary>
        /// Creates a DataTable from a DataGridView
        /// </summary>
        /// <param name="dGrid">The DataGridView to get the data for the DataSet</param>
        private void CreateDataTableFromDataGridView(DataGridView dGrid)
        {
            // create the table
            ImageScanner1.dtFiles = new DataTable();
            // add the column to the table
            for (int col = 0; col < dGrid.Columns.Count; col++)
            {
                // Each designer column's Name becomes both its DataPropertyName and a table column
                // name, so the seven columns FileName through FullFileName match by name and cells
                // can be read by column name, as row.Cells["FullFileName"]. A fresh DataTable
                // replaces any earlier ImageScanner1.dtFiles.
                DataGridViewColumn gridCol = dGrid.Columns[col];
                // set the datasource property of the column
                // to the default style
                gridCol.DataPropertyName = gridCol.Name;
                DataColumn colToAdd = new DataColumn(gridCol.DataPropertyName);
                ImageScanner1.dtFiles.Columns.Add(colToAdd);
            }
        }

        /// <summary>
        /// Opens the browser at the current input folder only when that text names an existing
        /// directory, and copies the choice back only on OK; btnSelectOutputFolder_Click does the
        /// same for the output folder.
        /// </summary>
        private void btnSelectFolder_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.txtFolder.Text != "" && Directory.Exists(this.txtFolder.Text))
                {
                    folderBrowserDialog1.SelectedPath = this.txtFolder.Text;
                }
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.txtFolder.Text = folderBrowserDialog1.SelectedPath;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                Program.AddLogMessage(ex.Message);
            }
        }

        /// <summary>
        /// Refills the three input filter lists from the chosen input type and, when output types
        /// are listed, selects the first output type so the output options are re-chosen for the
        /// new input.
        /// </summary>
        private void listImageTypes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                ImageTypeInput ImageType = listImageTypes.SelectedItem as ImageTypeInput;
                RefreshDDLWithParams(ddlComression, ImageType.Compressions.ToArray());
                RefreshDDLWithParams(ddlColorModes, ImageType.ColorModes.ToArray());
                RefreshDDLWithParams(ddlColorDepths, ImageType.ColorDepths.ToArray());

                if (ddlImageTypesOutput.Items.Count > 0)
                {
                    ddlImageTypesOutput.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Program.AddLogMessage(ex.Message);
            }
        }

        /// <summary>
        /// Replaces a list's items. A non-empty list is enabled with its first item selected, which
        /// raises that list's SelectedIndexChanged handler if it has one; an empty list is
        /// disabled. CollectParamsForEcconv reads these Enabled flags to decide which lists
        /// contribute arguments.
        /// </summary>
        private void RefreshDDLWithParams(ComboBox ddl, ParamBase[] list)
        {
            ddl.Items.Clear();
            ddl.Items.AddRange(list);
            if (ddl.Items.Count > 0)
            {
                ddl.Enabled = true;
                ddl.SelectedIndex = 0;
            }
            else
            {
                ddl.Enabled = false;
            }
            ddl.Refresh();
        }

        /// <summary>
        /// Snapshot of chbOutputUseInputDirectories, taken on the UI thread before converting or
        /// saving; DoConvert reads this on its worker thread instead of the checkbox.
        /// </summary>
        private bool _outputUseInputDirectories;
        
        private bool OutputUseInputDirectories 
        {
            get 
            { 
                return _outputUseInputDirectories; 
            }
            set
            { 
                _outputUseInputDirectories = value; 
            }
        }

        /// <summary>
        /// Same snapshot for chbOutputRecursive, read by DoConvert and passed to Common.GetParams.
        /// </summary>
        private bool _outputIsRecursive;

        private bool OutputIsRecursive
        {
            get
            {
                return _outputIsRecursive;
            }
            set
            {
                _outputIsRecursive = value;
            }
        }



        /// <summary>
        /// Selects or clears every row; with FullRowSelect this decides SelectedRows, which the
        /// convert, save and view handlers read.
        /// </summary>
        protected void SelectAllRows(DataGridView dGrid, bool isSelected)
        {
            foreach (DataGridViewRow row in dGrid.Rows)
            {
                row.Selected = isSelected;
            }
            dGrid.Refresh();
        }

        /// <summary>
        /// Copies the input-tab settings onto ImageScanner1, empties the result table, and runs
        /// ImageScanner1.DoScan on a thread-pool thread with the progress window as its state.
        /// </summary>
        private void btnScan_Click(object sender, System.EventArgs e)
        {
            try
            {
                ImageScanner1._sInputDirectory = this.txtFolder.Text;
                ImageScanner1.InputImageType = this.listImageTypes.SelectedItem as ImageTypeInput;
                ImageScanner1.InputColorMode = this.ddlColorModes.SelectedItem as ParamBase;
                ImageScanner1.InputColorDepth = this.ddlColorDepths.SelectedItem as ParamBase;
                ImageScanner1.InputComression = this.ddlComression.SelectedItem as ParamBase;
                // double.Parse throws on non-numeric text, which the catch reports before any scan
                // starts; the box is parsed even when advanced settings are off.
                ImageScanner1.MinFileSize = double.Parse(this.txtMinFileSize.Text);
                ImageScanner1.UseAdvancedSettings = this.chbUseAdvancedSettings.Checked;
                ImageScanner1.dBefore = this.dateBefore.Value;
                ImageScanner1.dAfter = this.dateAfter.Value;

                ImageScanner1.lastConversionDate = LastConvertionDate;
                ImageScanner1.currDateFilterType = this.ddlDateFilterType.SelectedItem as DateFilterType;

                // Clearing the bound table empties the grid before the new scan fills it.
                ImageScanner1.dtFiles.Rows.Clear();
                MWA.Progress.ProgressWindow w = new MWA.Progress.ProgressWindow();
                w.Text = "Scanning...";
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ImageScanner1.DoScan), w);
                // ShowDialog keeps the form modal until the progress window closes, so settings
                // cannot change during the scan.
                w.ShowDialog();                

            }
            catch (System.Exception ex)
            {
                Program.AddLogMessage(ex.Message);
                MessageBox.Show(ex.Message);
            }
        }

        private string GetErrors(string sInput, string sRegex)
        {
            string res = "";

            Regex r1 = new Regex(sRegex);
            List<string> sErrors = new List<string>();
            Match m1 = r1.Match(sInput);
            foreach (Group variable in m1.Groups)
            {
                sErrors.Add(variable.Value);
            }
            res = String.Join("\r\n", sErrors.ToArray());
            return res.Trim();
        }

        private void btnSelectOutputFolder_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.txtOutputFolder.Text != "" && Directory.Exists(this.txtOutputFolder.Text))
                {
                    folderBrowserDialogOutput.SelectedPath = this.txtOutputFolder.Text;
                }
                if (folderBrowserDialogOutput.ShowDialog() == DialogResult.OK)
                {
                    this.txtOutputFolder.Text = folderBrowserDialogOutput.SelectedPath;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                Program.AddLogMessage(ex.Message);
            }
        }

        private void groupBox2_Enter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Refills output compressions for the chosen output type and switches controls by
        /// Common.isEcgraphxUsage for the input/output pair: when true, quality, sampling,
        /// compression, color mode and both resolution controls are disabled and profiles enabled;
        /// when false, setResolutionAndAbstractResolution sets the resolution controls and the
        /// profile list is disabled and reset to None.
        /// </summary>
        private void ddlImageTypesOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ImageTypeOutput ImageType = this.ddlImageTypesOutput.SelectedItem as ImageTypeOutput;
                ImageTypeInput ImageInputType = this.listImageTypes.SelectedItem as ImageTypeInput;
                RefreshDDLWithParams(ddlCompressionsOutput, ImageType.Compressions.ToArray());

                
                //if converting pdf, or raster, they are ecgraphx conversions, and the QUALITY, ERROR DIFFUSION and SAMPLING will be disabled.
                if (Common.isEcgraphxUsage(ImageInputType.Value, ImageType.Value))
                {
                    ddlQuality.Enabled = false;
                    ddlSamplingOutput.Enabled = false;
                    ddlCompressionsOutput.Enabled = false;
                    ddlColorModesOutput.Enabled = false;
                    ddlProfile.Enabled = true;

                    //Disable manual dpi tuning for CGM
                    ddlResolution.Enabled = false;
                    // With ddlResolution disabled, CollectParamsForEcgraphx adds no resolution
                    // argument; it reads only the resolution and profile lists.
                    trackAbstractResolution.Enabled = false;
                }
                else
                {
                    setResolutionAndAbstractResolution();

                    // The profile enters the arguments only through CollectParamsForEcgraphx, so
                    // it is disabled and reset to "None" here.
                    ddlProfile.Enabled = false;
                    if (ddlProfile.Items.Count > 0)
                    {
                        ddlProfile.SelectedIndex = 0;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
     
        /* Swich on and off resolution dropdown lits and abstract resolution track
         * according to output and input format
         */
        private void setResolutionAndAbstractResolution()
        {
            // Compares the displayed text of both type lists against literal names. Only cgm, svg,
            // emf and pdf inputs are handled; for any other input the resolution controls keep
            // whatever state they had.
            string typeInput = listImageTypes.Text;
            string typeOutput = ddlImageTypesOutput.Text;
            // CGM format we always have dropdownlist with values for resolution
            if (typeInput.Equals("cgm") && !Common.isEcgraphxUsage(typeInput, typeOutput))
            {
                // For cgm on the CollectParamsForEcconv path, setCGMResolution decides from the
                // scanned rows whether the slider, the list or both apply.
                setCGMResolution();
            }
            // we don't have Abstract CGM Resolution
            // but for EMF and SVG tool uses eccov if we input EMF format into EMF or SVG output
            else if (typeInput.Equals("svg") || typeInput.Equals("emf") || typeInput.Equals("pdf"))
            {
                // as input EMF or SVG, but the ecconv is using for transformation
                if (!Common.isEcgraphxUsage(typeInput, typeOutput))
                {
                    // These inputs get the resolution list but not the abstract slider when the
                    // CollectParamsForEcconv path is used.
                    trackAbstractResolution.Enabled = false;
                    ddlResolution.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Refills output color modes allowed by the chosen compression; a non-empty refill selects
        /// the first and runs ddlColorModesOutput_SelectedIndexChanged.
        /// </summary>
        private void ddlCompressionsOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                CompressionOutput Compression = this.ddlCompressionsOutput.SelectedItem as CompressionOutput;
                RefreshDDLWithParams(ddlColorModesOutput, Compression.ColorModes.ToArray());
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                Program.AddLogMessage(ex.Message);
            }
        }

        /// <summary>
        /// Refills error diffusion, quality and sampling from the chosen color mode; a list left
        /// empty is disabled and then left out of CollectParamsForEcconv.
        /// </summary>
        private void ddlColorModesOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ColorModeOutput ColorMode = this.ddlColorModesOutput.SelectedItem as ColorModeOutput;
                RefreshDDLWithParams(ddlErrorDiffusionOutput, ColorMode.ErrorDiffusions.ToArray());
                RefreshDDLWithParams(ddlQuality, ColorMode.Qualities.ToArray());
                RefreshDDLWithParams(ddlSamplingOutput, ColorMode.Samplings.ToArray());

                // Color depth can be typed only for cmap, matching the cmap branch in
                // CollectParamsForEcconv that adds the color depth argument.
                this.ddlColorDepth.Enabled = (ColorMode.Value == "cmap");
            }
            catch (System.Exception ex)
            {
                Program.AddLogMessage(ex.Message);
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Prepares a conversion on the UI thread, then runs DoConvert on a thread-pool thread. It
        /// builds one argument string per selected row, snapshots output options, records the run
        /// date and picks the executable, all before queueing, because DoConvert reads these fields
        /// rather than the controls.
        /// </summary>
        private void btnConvert_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only emptiness is checked: the folder need not exist, and the check applies even
                // when input directories are used for output.
                if (String.IsNullOrEmpty(this.txtOutputFolder.Text))
                {
                    MessageBox.Show("An output path is empty. Please fill this field.");
                    return;
                }

                int CountRows = dataGridView1.SelectedRows.Count;
                // Keyed by full path so rows are processed in path order rather than selection
                // order; DoConvert builds the same ordering, so paramsList[i] belongs to its i-th
                // key. A repeated path makes Add throw, which the catch reports.
                SortedList<string, DataGridViewRow> sortedRows = new SortedList<string, DataGridViewRow>();
                paramsList.Clear();
                for (int i = 0; i < CountRows; i++)
                {
                    DataGridViewRow row = dataGridView1.SelectedRows[i];
                    string sFile = row.Cells["FullFileName"].Value.ToString();
                    sortedRows.Add(sFile, row);
                }

                for (int i = 0; i < sortedRows.Count; i++)
                {
                    DataGridViewRow row = sortedRows[sortedRows.Keys[i]];
                    paramsList.Add(CollectParams(row));
                }

                // Called for its out argument, which sets sNewExtention for DoConvert to pass to
                // Common.GetParams.
                sParams = CollectParams(out sNewExtention);

                this.OutputUseInputDirectories = this.chbOutputUseInputDirectories.Checked;
                this.OutputIsRecursive = this.chbOutputRecursive.Checked;

                //Update last convertion run Date
                LastConvertionDate = DateTime.Now;
                // The date is recorded when the run starts, so a cancelled or failed run still
                // counts as the last conversion for the since-last-run filter.
                lblLastConversionDate.Text = LastConvertionDate.ToString(Common.LastConversionDateFormat, Common.CurrCultureInfo);
                ECConfigurationManager.INSTANCE.SaveConfigParam("LastConversionRun", LastConvertionDate.ToString(Common.LastConversionDateFormat, Common.CurrCultureInfo));

                // Replaces the executable path set in the constructor with the one
                // Common.getExePath gives for the current input/output pair.
                ImageScanner1.sExePath = Common.getExePath(listImageTypes.Text, ddlImageTypesOutput.Text);

                MWA.Progress.ProgressWindow w = new MWA.Progress.ProgressWindow();
                w.Text = "Converting...";
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DoConvert), w);
                // Modal, so the grid selection cannot change while DoConvert runs, which keeps its
                // re-read selection lined up with paramsList.
                w.ShowDialog();
            }
            catch (System.Exception ex)
            {
                Program.AddLogMessage(ex.Message);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Thread-pool worker that converts the selected files one at a time. status is the
        /// progress window, cast to IProgressCallback; every grid access goes through Invoke or
        /// BeginInvoke because the grid belongs to the UI thread. The finally block ends the
        /// progress callback and refreshes the grid however the loop exits.
        /// </summary>
        void DoConvert(object status)
        {
            IProgressCallback callback = status as IProgressCallback;
            try
            {
                try
                {
                    int CountRows = 0;
                    string sOutputFolder = "";

                    SortedList<string, DataGridViewRow> sortedRows = new SortedList<string, DataGridViewRow>();
                    // Invoke waits for the delegate, so CountRows, sOutputFolder and sortedRows
                    // are filled before Begin is called below.
                    this.dataGridView1.Invoke((MethodInvoker)delegate()
                    {
                        CountRows = dataGridView1.SelectedRows.Count;
                        sOutputFolder = this.txtOutputFolder.Text;
                        for (int i = 0; i < CountRows; i++)
                        {
                            DataGridViewRow row = dataGridView1.SelectedRows[i];
                            string sFile = row.Cells["FullFileName"].Value.ToString();
                            sortedRows.Add(sFile, row);
                        }
                    });
                    // The range runs from 0 to the number of selected rows, and StepTo(i) comes
                    // before each file, so with 3 files progress steps through 0, 1 and 2 as files
                    // start.
                    callback.Begin(0, CountRows);

                    for (int i = 0; i < sortedRows.Count; i++)
                    {
                        string sFile = sortedRows.Keys[i];
                        DataGridViewRow row = sortedRows[sFile];
                        // Multi-threading - check if he want to stop process
                        if (callback.IsAborting)
                        {
                            // Returning here still runs the finally block; files not yet processed
                            // keep their rows.
                            return;
                        }
                        // Multi-threading - if another process has diff window stop process.
                        try
                        {
                            // SetText doubles as a check that the progress window still works; if
                            // it throws, the loop ends quietly and the finally block runs.
                            callback.SetText("Converting file: " + sFile);
                        }
                        catch (Exception)
                        {
                            // stop everything without exception
                            return;
                        }

                        callback.StepTo(i);

                        string sParams;
                        
                        string newOutputFile = "";
                        string oldOutputFile = "";
                        // Combines this row's prepared arguments with its paths; GetParams also
                        // returns the new and old output file names used for renaming below.
                        sParams = Common.GetParams(paramsList[i], sFile, sOutputFolder, ImageScanner1._sInputDirectory, this.OutputUseInputDirectories, this.OutputIsRecursive, sNewExtention, out newOutputFile, out oldOutputFile);


                        // Runs the executable with these arguments and returns its log text, which
                        // is searched below.
                        string sLog = Common.ConvertFile(ImageScanner1.sExePath, sParams);

                        // Any occurrence of "Error", in any letter case, anywhere in the log makes
                        // this a failure and prompts the user.
                        if (sLog.IndexOf("Error", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            DialogResult result = MessageBox.Show("Some errors occured during converting: \r\n" + sLog + "\r\nDo you want to continue converting?", "Error", MessageBoxButtons.YesNo);
                            if (result == DialogResult.No)
                            {
                                // No ends the loop, and the current file is neither renamed nor
                                // removed from the grid; after Yes the file is renamed and its row
                                // removed like any other.
                                break;
                            }
                        }

                        /* renaming individual unit */
                        ImageTypeInput ImageType = ImageScanner1.InputImageType;
                        // Renaming uses the input type's FileTypes and the prefix read at startup,
                        // and runs for every file the loop reaches without breaking or returning.
                        Common.RenameFiles(sFile, sOriginalFilePrefix, newOutputFile, oldOutputFile, ImageType.FileTypes);

                        try
                        {
                            // sortedRows holds row objects rather than indexes, so removing this
                            // row does not shift the rows still to process; an aborted run leaves
                            // only unprocessed rows in the grid.
                            currRowToDelete = row;
                            this.dataGridView1.Invoke((MethodInvoker)delegate()
                            {
                                RemoveRowFromDGV();
                            });
                        }
                        catch (Exception ex)
                        {
                            Common.ShowError(ex);
                        }
                    }
                }
                catch (ThreadAbortException ex)
                {
                    Program.AddLogMessage(ex.Message);
                }
                catch (ThreadInterruptedException ex)
                {
                    Program.AddLogMessage(ex.Message);
                }
                catch (Exception ex)
                {
                    Program.AddLogMessage(ex.Message);
                    Common.ShowError(ex);
                }
            }
            finally
            {
                // End is reached on every exit path, including abort, the No answer and
                // exceptions.
                if (callback != null)
                {
                    callback.End();
                }
                
                // BeginInvoke does not wait, so the worker finishes without blocking on the UI
                // thread.
                this.dataGridView1.BeginInvoke((MethodInvoker)delegate()
                {
                    RefreshDataGridView();
                });
                
            }

        }

        protected void RefreshDataGridView()
        {
            try
            {
                dataGridView1.Refresh();                
			}
            catch (Exception ex)
            {
                Common.ShowError(ex);        
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from DoConvert and removes the row stored in
        /// currRowToDelete; failures go to Common.ShowError here instead of back to the worker.
        /// </summary>
        protected void RemoveRowFromDGV(){
            try
            {
                dataGridView1.Rows.Remove(currRowToDelete);
            }
            catch (Exception ex)
            {
                Common.ShowError(ex);
            }
        }

        /// <summary>
        /// Chooses the argument shape from the two type texts: CollectParamsForEcgraphx when
        /// Common.isEcgraphxUsage is true, otherwise CollectParamsForEcconv. Either way
        /// sNewExtention becomes the output type's Value.
        /// </summary>
        private string CollectParams(out string sNewExtention)
        {
            if (!Common.isEcgraphxUsage(listImageTypes.Text, ddlImageTypesOutput.Text))
            {
                return CollectParamsForEcconv(out sNewExtention);
            }
            else
            {
                return CollectParamsForEcgraphx(out sNewExtention);
            }
        }


        #region RESOLUTIONS
        /// <summary>
        /// Enables the abstract-resolution slider, the resolution list, or both, from the
        /// Resolution cells of every grid row, not only the selected ones.
        /// </summary>
        private void setCGMResolution()
        {
            string typeInput = listImageTypes.Text;
            bool isAbstractCGMResolutionUsed = false;
            // if at least one non-lossy configuration, then we disable the combo box
            bool isCGMResolutionUsed = false;
            if (typeInput.Equals("cgm"))
            {

                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    DataGridViewRow row = dataGridView1.Rows[i];
                    string dgvResolution = row.Cells["Resolution"].Value.ToString();
                    // A row holding the marker needs the slider; any other value means the row
                    // needs the list.
                    if (dgvResolution.Equals(RESOLUTION_NULL_KEY))
                    {
                        isAbstractCGMResolutionUsed = true;
                    }
                    else
                    {
                        isCGMResolutionUsed = true;
                    }
                }
            }
            trackAbstractResolution.Enabled = isAbstractCGMResolutionUsed;
            lblAbstractResolution.Enabled = isAbstractCGMResolutionUsed;
            ddlResolution.Enabled = false;
            lblResolution.Enabled = false;
            
            // The list is enabled when no row needs the slider or some row has its own value, and
            // raster input types keep it disabled. For example, only "-" rows give slider on and
            // list off, "-" and "300" give both on, and no rows, or non-cgm input, give list on
            // and slider off.
            if (!isAbstractCGMResolutionUsed || isCGMResolutionUsed)
            {
                ddlResolution.Enabled = !(listImageTypes.SelectedItem as ImageTypeInput).isRaster;
                lblResolution.Enabled = ddlResolution.Enabled;
            }
        }
        #endregion

        /// <summary>
        /// Builds the CollectParamsForEcconv argument string; each fragment ends in a space so they
        /// join directly. Order: output type, compression, the type's Stitch tag, color mode, then
        /// error diffusion, quality, sampling, color depth and resolution, each included only when
        /// its control is enabled.
        /// </summary>
        private string CollectParamsForEcconv(out string sNewExtention)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder("");
            ParamBase tmp = this.ddlImageTypesOutput.SelectedItem as ParamBase;
            // GetSelectionResult yields "tag value ", so an output type with tag T and value png
            // adds "T png ".
            result.Append(GetSelectionResult(this.ddlImageTypesOutput.SelectedItem));
            result.Append(GetSelectionResult(this.ddlCompressionsOutput.SelectedItem));
            // The Stitch tag is added on its own, without a value.
            result.Append(tmp.GetEcconvTagForParam("Stitch") + " ");

            // For ColorModes not equal to 'cmap' - standard processing
            if ((this.ddlColorModesOutput.SelectedItem as ParamBase).Value != "cmap")
            {
                result.Append(GetSelectionResult(this.ddlColorModesOutput.SelectedItem));
            }
            // For ColorModes equal to 'cmap' - additionally add 'bestfit' and 'n' to command line
            else
            {
                // For cmap the color mode is written as this fixed text instead of the item's own
                // tag and value.
                result.Append("-cmap bestfit -colormode n ");
            }

            sNewExtention = tmp.Value;

            if (ddlErrorDiffusionOutput.Enabled)
            {
                result.Append(GetSelectionResult(this.ddlErrorDiffusionOutput.SelectedItem));
            }
            if (ddlQuality.Enabled)
            {
                result.Append(GetSelectionResult(this.ddlQuality.SelectedItem));
            }
            if (ddlSamplingOutput.Enabled)
            {
                result.Append(GetSelectionResult(this.ddlSamplingOutput.SelectedItem));
            }
            // Enabled only for the cmap color mode; the typed text must parse as an integer or
            // GetIntValueFromCombobox throws.
            if (this.ddlColorDepth.Enabled)
            {
                result.Append(tmp.GetEcconvTagForParam("ColorDepth") + " " + GetIntValueFromCombobox(this.ddlColorDepth) + " ");
            }
            
            string typeInput = listImageTypes.Text;
            // cgm input is skipped here because CollectParams(row) adds its resolution per row,
            // from the slider or this list.
            if (this.ddlResolution.Enabled && !typeInput.Equals("cgm"))
            {
                result.Append(tmp.GetEcconvTagForParam("Resolution") + " " + GetIntValueFromCombobox(this.ddlResolution) + " ");
            }
            return result.ToString();
        }

        /// <summary>
        /// Builds the CollectParamsForEcgraphx argument string: the Format tag and output value,
        /// then the resolution if its list is enabled, then a quoted profile name unless "None" is
        /// chosen. Example with value pdf, resolution 200 and no profile: Format tag, "pdf",
        /// Resolution tag, "200" and a trailing space.
        /// </summary>
        private string CollectParamsForEcgraphx(out string sNewExtention)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder("");
            ParamBase tmp = this.ddlImageTypesOutput.SelectedItem as ParamBase;
            result.Append(tmp.GetEcconvTagForParam("Format"));
            result.Append(" ");
            result.Append(tmp.Value);
            sNewExtention = tmp.Value;
            
            if (this.ddlResolution.Enabled)
            {
                result.Append(" ");
                result.Append(tmp.GetEcconvTagForParam("Resolution"));
                result.Append(" ");
                result.Append(GetIntValueFromCombobox(this.ddlResolution));
                result.Append(" ");
            }

            // The profile is the file name without its .eco extension, wrapped in double quotes so
            // a name with spaces stays one argument.
            if (this.ddlProfile.Enabled && this.ddlProfile.SelectedIndex != 0)
            {
                result.Append(" ");
                result.Append(tmp.GetEcconvTagForParam("Profile"));
                result.Append(" \"");
                result.Append(this.ddlProfile.Text);
                result.Append("\" ");
            }

            return result.ToString();
        }

        /// <summary>
        /// Argument string for one grid row: the shared string from CollectParams, plus a
        /// resolution for cgm input on the CollectParamsForEcconv path. Sets sNewExtention as a
        /// side effect.
        /// </summary>
        private string CollectParams(DataGridViewRow dRow)
        {
            ParamBase tmp = this.ddlImageTypesOutput.SelectedItem as ParamBase;
            
            string sOut = CollectParams(out this.sNewExtention);
            
            string sIsResolutionValue = dRow.Cells["Resolution"].Value.ToString();
            string typeInput = listImageTypes.Text;
            
            // For CGM input and non-vector output, 
            // if no image dpi was determined add to command "-res <abstractResolutionSliderValue>"
            // else command will contain value "-res <ddlResolution>"
            if (typeInput.Equals("cgm") && !Common.isEcgraphxUsage(listImageTypes.Text, ddlImageTypesOutput.Text))
            {
                // The marker in the row selects the slider value, giving Resolution tag plus "1024
                // " at the slider's default; any other cell value uses the resolution list text,
                // not the row's own number.
                if (sIsResolutionValue.Equals(RESOLUTION_NULL_KEY))
                {
                    sOut += tmp.GetEcconvTagForParam("Resolution") + " " + trackAbstractResolution.Value + " ";
                }
                else
                {
                    sOut += tmp.GetEcconvTagForParam("Resolution") + " " + GetIntValueFromCombobox(this.ddlResolution) + " ";
                }
            }
            
            return sOut;
        }

        /// <summary>
        /// Parses the typed text rather than a selected item, so any integer the user enters is
        /// accepted: "150" gives 150, while "150 dpi" or empty text raises the message below.
        /// </summary>
        private int GetIntValueFromCombobox(System.Windows.Forms.ComboBox ddl)
        {
            
            try
            {
                return int.Parse(ddl.Text);
            }
            catch
            {
                throw new Exception("Please enter integer value to drop down list");
            }
        }

        /// <summary>
        /// Formats one ParamBase as its ecconvTag and Value, each followed by a space, so
        /// successive fragments join cleanly.
        /// </summary>
        private string GetSelectionResult(object Item)
        {
            string sOut = "";
            ParamBase tmp = Item as ParamBase;
            sOut += tmp.ecconvTag + " " + tmp.Value + " ";
            return sOut;
        }

        /// <summary>
        /// Created in the constructor after InitializeComponent, which is why tabControl1_Selected
        /// checks it for null.
        /// </summary>
        private ImageScanner ImageScanner1;

        /// <summary>
        /// Saves a .prm XML job for the selected rows without converting: a Templates root with
        /// from and to type names, and one Image element per selected row with output names, the
        /// full argument string and the input path. Rows go in selection order, and the last
        /// conversion date is left unchanged.
        /// </summary>
        private void btnConvertLater_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "Preset files (Convert) (*.prm)|*.prm";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;

                if(saveFileDialog1.ShowDialog() == DialogResult.OK)
                { 
                    string sOutputFolder = this.txtOutputFolder.Text;
                    this.OutputUseInputDirectories = this.chbOutputUseInputDirectories.Checked;
                    this.OutputIsRecursive = this.chbOutputRecursive.Checked;

                    XmlDocument xDoc = new XmlDocument();
                    xDoc.LoadXml("<Templates></Templates>");
                    Common.SetTextAttribute(xDoc.DocumentElement, "from", listImageTypes.Text);
                    Common.SetTextAttribute(xDoc.DocumentElement, "to", ddlImageTypesOutput.Text);
                    XmlNode root = xDoc.DocumentElement.AppendChild(xDoc.CreateElement("Images"));

                    int CountRows = dataGridView1.SelectedRows.Count;
                    for (int i = 0; i < CountRows; i++)
                    {
                        string sFile = dataGridView1.SelectedRows[i].Cells["FullFileName"].Value.ToString();

                        DataGridViewRow row = dataGridView1.SelectedRows[i];

                        string newOutputFile = "";
                        string oldOutputFile = "";
                        // Same assembly as DoConvert uses, but CollectParams(row) is computed
                        // fresh for each row here.
                        string sParams = Common.GetParams(CollectParams(row), sFile, sOutputFolder, ImageScanner1._sInputDirectory, this.OutputUseInputDirectories, this.OutputIsRecursive, sNewExtention, out newOutputFile, out oldOutputFile);

                        XmlNode image = root.AppendChild(xDoc.CreateElement("Image"));
                        Common.SetTextAttribute(image, "TempOutFilePath", newOutputFile);
                        Common.SetTextAttribute(image, "OriginalOutFilePath", oldOutputFile);
                        Common.SetTextAttribute(image, "params", sParams);
                        Common.SetTextAttribute(image, "InputFileName", sFile);
                    }
                    xDoc.Save(saveFileDialog1.FileName);
                }

            }
            catch (Exception ex)
            {
                Common.ShowError(ex);
            }
        }

        /// <summary>
        /// Saves both folder texts to configuration on close; a failure is shown but does not
        /// cancel closing.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                ECConfigurationManager.INSTANCE.SaveConfigParam("InputFolder", this.txtFolder.Text);
                ECConfigurationManager.INSTANCE.SaveConfigParam("OutputFolder", this.txtOutputFolder.Text);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Shows the argument string for the first selected row only, before Common.GetParams adds
        /// file paths, so it previews the options rather than the full command.
        /// </summary>
        private void viewEcconvParams_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView1.SelectedRows.Count != 0)
                {
                    DataGridViewRow row = dataGridView1.SelectedRows[0];
                    string sParams = CollectParams(row);
                    MessageBox.Show(this, sParams, "Params");
                }
                else
                {
                    MessageBox.Show(this, "Please, select row!", "Params");
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnSelectAllRows_Click(object sender, EventArgs e)
        {
            this.SelectAllRows(this.dataGridView1, true);
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            this.SelectAllRows(this.dataGridView1, false);
        }

        /// <summary>
        /// Enabling the box only unlocks its controls; ImageScanner1.UseAdvancedSettings is taken
        /// from this checkbox when scanning or saving.
        /// </summary>
        private void chbUseAdvancedSettings_CheckedChanged(object sender, EventArgs e)
        {
            this.boxAdvancedInput.Enabled = chbUseAdvancedSettings.Checked;
        }

        /// <summary>
        /// Writes straight to the scanner. The designer sets the initial checked state before
        /// attaching this handler, so only later changes reach ImageScanner1 here.
        /// </summary>
        private void chbRecursiveScan_CheckedChanged(object sender, EventArgs e)
        {
            ImageScanner1.IsRecursiveScan = chbRecursiveScan.Checked;
        }

        /// <summary>
        /// Shows the date-range box for creation or modification filtering and the last-run box for
        /// since-last-run filtering; Ignore hides both, and the last-run label is refreshed
        /// whenever its box appears.
        /// </summary>
        private void ddlDateFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            DateFilterType dateFilterType = this.ddlDateFilterType.SelectedItem as DateFilterType;
            if(dateFilterType != null)
            {
                this.boxDateSelection.Visible = (dateFilterType.Value == enumDateFilterType.CreationDate || dateFilterType.Value == enumDateFilterType.ModificationDate);
                this.boxLastConversionRun.Visible = (dateFilterType.Value == enumDateFilterType.SinceLastConversion);
                if(this.boxLastConversionRun.Visible)
                {
                     lblLastConversionDate.Text = LastConvertionDate.ToString(Common.LastConversionDateFormat, Common.CurrCultureInfo);
                }
            }
        }

        /// <summary>
        /// The output folder controls are disabled while input directories are used for output.
        /// </summary>
        private void chbOutputUseInputDirectories_CheckedChanged(object sender, EventArgs e)
        {
            this.chbOutputRecursive.Enabled = !this.chbOutputUseInputDirectories.Checked;
            this.txtOutputFolder.Enabled = !this.chbOutputUseInputDirectories.Checked;
            this.btnSelectOutputFolder.Enabled = !this.chbOutputUseInputDirectories.Checked;
        }

        /// <summary>
        /// One argument string per selected row, in full-path order; btnConvert_Click fills it and
        /// DoConvert indexes it with the same ordering.
        /// </summary>
        List<String> paramsList = new List<String>();

        /// <summary>
        /// Saves an .ecb XML job with a Templates root typed ScanAndConvert and carrying from and
        /// to names, an InputParams element with the scan filters, and an OutputParams element with
        /// the shared arguments, output options, folder and extension. Nothing is scanned or
        /// converted here.
        /// </summary>
        private void btnScanConvertLater_Click(object sender, EventArgs e)
        {
            try{
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "Preset files (Scan & Convert) (*.ecb)|*.ecb";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Only the shared string is stored; the per-row cgm resolution from
                    // CollectParams(row) is not part of it.
                    sParams = CollectParams(out sNewExtention);

                    string sOutputFolder = this.txtOutputFolder.Text;

                    XmlDocument xDoc = new XmlDocument();
                    xDoc.LoadXml("<Templates></Templates>");
                    Common.SetTextAttribute(xDoc.DocumentElement, "type", "ScanAndConvert");
                    Common.SetTextAttribute(xDoc.DocumentElement, "from", listImageTypes.Text);
                    Common.SetTextAttribute(xDoc.DocumentElement, "to", ddlImageTypesOutput.Text);

                    //Input Params
                    XmlNode root = xDoc.DocumentElement.AppendChild(xDoc.CreateElement("InputParams"));
                    // Copies the same filter settings as btnScan_Click onto ImageScanner1 and
                    // writes them from there; the input directory comes straight from the text
                    // box.
                    ImageScanner1.InputImageType = this.listImageTypes.SelectedItem as ImageTypeInput;

                    ImageScanner1.InputColorMode = this.ddlColorModes.SelectedItem as ParamBase;
                    ImageScanner1.InputColorDepth = this.ddlColorDepths.SelectedItem as ParamBase;
                    ImageScanner1.InputComression = this.ddlComression.SelectedItem as ParamBase;

                    ImageScanner1.MinFileSize = double.Parse(this.txtMinFileSize.Text);
                    ImageScanner1.UseAdvancedSettings = this.chbUseAdvancedSettings.Checked;
                    ImageScanner1.dBefore = this.dateBefore.Value;
                    ImageScanner1.dAfter = this.dateAfter.Value;
                    ImageScanner1.currDateFilterType = this.ddlDateFilterType.SelectedItem as DateFilterType;

                    Common.SetTextAttribute(root, "InputImageType", ImageScanner1.InputImageType.ToString());
                    string colorMode = "";
                    // Each optional filter is written only when its list has a selection, so an
                    // input type with no color modes yields no InputColorMode attribute.
                    if (ImageScanner1.InputColorMode != null)
                    {
                        colorMode = ImageScanner1.InputColorMode.ToString();
                        Common.SetTextAttribute(root, "InputColorMode", colorMode);
                    }
                    string colorDepth = "";
                    if (ImageScanner1.InputColorDepth != null)
                    {
                        colorDepth = ImageScanner1.InputColorDepth.ToString();
                        Common.SetTextAttribute(root, "InputColorDepth", colorDepth);
                    }
                    string comprassion = "";
                    if (ImageScanner1.InputComression != null)
                    {
                        comprassion = ImageScanner1.InputComression.ToString();
                        Common.SetTextAttribute(root, "InputComression", comprassion);
                    }
                    Common.SetTextAttribute(root, "IsRecursiveScan", ImageScanner1.IsRecursiveScan.ToString());
                    Common.SetTextAttribute(root, "InputDirectory", this.txtFolder.Text);
                    Common.SetTextAttribute(root, "UseAdvancedSettings", ImageScanner1.UseAdvancedSettings.ToString());
                    Common.SetTextAttribute(root, "MinFileSize", ImageScanner1.MinFileSize.ToString());
                    // Dates use Common.sDateFormat, not the last-conversion format.
                    Common.SetTextAttribute(root, "dBefore", ImageScanner1.dBefore.ToString(Common.sDateFormat));
                    Common.SetTextAttribute(root, "dAfter", ImageScanner1.dAfter.ToString(Common.sDateFormat));
                    Common.SetTextAttribute(root, "currDateFilterType", ImageScanner1.currDateFilterType.ToString());
                    
                    //Output Params
                    this.OutputUseInputDirectories = this.chbOutputUseInputDirectories.Checked;
                    this.OutputIsRecursive = this.chbOutputRecursive.Checked;
                    XmlNode rootOutput = xDoc.DocumentElement.AppendChild(xDoc.CreateElement("OutputParams"));

                    Common.SetTextAttribute(rootOutput, "EConvParams", sParams);
                    Common.SetTextAttribute(rootOutput, "OutputUseInputDirectories", this.OutputUseInputDirectories.ToString());
                    Common.SetTextAttribute(rootOutput, "OutputIsRecursive", this.OutputIsRecursive.ToString());
                    Common.SetTextAttribute(rootOutput, "OutputFolder", this.txtOutputFolder.Text);
                    Common.SetTextAttribute(rootOutput, "NewExtension", sNewExtention);
                   
                    xDoc.Save(saveFileDialog1.FileName);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
       

        /// <summary>
        /// On any tab change, prunes or restores output types for the input type, then re-evaluates
        /// the cgm resolution controls on the CollectParamsForEcconv path so they reflect the
        /// latest scan's rows.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Skips any call that comes before the constructor creates ImageScanner1.
            if (ImageScanner1 != null)
            {
                changeOutputConversionTypesIfNeed();
                if (!Common.isEcgraphxUsage(listImageTypes.Text, ddlImageTypesOutput.Text))
                {
                    setCGMResolution();
                }
            }

        }

        /// <summary>
        /// Mirrors the slider value in its label; CollectParams(row) reads the slider itself, not
        /// the label.
        /// </summary>
        private void trackAbstractResolution_Scroll(object sender, EventArgs e)
        {
            lblAbstractResolution.Text = trackAbstractResolution.Value.ToString();
        }

        private void ddlQuality_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Keeps output types in line with the input: tif, bmp, png and jpg inputs lose the emf,
        /// svg and cgm outputs, while pdf, emf, svg and cgm inputs get the full list back from the
        /// XML if any of those three is missing. Other inputs leave the list unchanged.
        /// </summary>
        private void changeOutputConversionTypesIfNeed()
        {
             
            string typeInput = listImageTypes.Text;
            if (typeInput.Equals("tif") || typeInput.Equals("bmp") || typeInput.Equals("png") || typeInput.Equals("jpg"))
            {
                // remove EMF and SVG data from output combobox
                if (ddlImageTypesOutput.FindStringExact("emf") != -1)
                {
                    // The index is looked up again at removal time; removing one type shifts the
                    // indexes of those after it.
                    ddlImageTypesOutput.Items.RemoveAt(ddlImageTypesOutput.FindStringExact("emf"));
                }
                if (ddlImageTypesOutput.FindStringExact("svg") != -1)
                {
                    ddlImageTypesOutput.Items.RemoveAt(ddlImageTypesOutput.FindStringExact("svg"));
                }
                if (ddlImageTypesOutput.FindStringExact("cgm") != -1)
                {
                    ddlImageTypesOutput.Items.RemoveAt(ddlImageTypesOutput.FindStringExact("cgm"));
                }

                // If the selected type was removed, nothing is selected; choosing the first entry
                // runs the output handler chain again.
                if (ddlImageTypesOutput.SelectedIndex == -1)
                {
                    ddlImageTypesOutput.SelectedIndex = 0;
                }
            }
            else if (typeInput.Equals("pdf") || typeInput.Equals("emf") || typeInput.Equals("svg") || typeInput.Equals("cgm"))
            {
                // add EMF and SVG data into output combobox
                if (ddlImageTypesOutput.FindStringExact("emf") == -1 ||
                    ddlImageTypesOutput.FindStringExact("svg") == -1 ||
                    ddlImageTypesOutput.FindStringExact("cgm") == -1)
                {
                    // Refilling also resets the color-depth and resolution texts to their defaults
                    // and selects the first output type, so an earlier output choice is lost.
                    ddlImageTypesOutput.Items.Clear();
                    fillOutputTypesComboBox();
                }
            }
	    }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are released only on explicit disposal, not when called from a finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent() {
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblVersion = new System.Windows.Forms.Label();
			this.boxAdvancedInput = new System.Windows.Forms.GroupBox();
			this.boxLastConversionRun = new System.Windows.Forms.GroupBox();
			this.lblLastConversionDate = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.boxDateSelection = new System.Windows.Forms.GroupBox();
			this.dateBefore = new System.Windows.Forms.DateTimePicker();
			this.dateAfter = new System.Windows.Forms.DateTimePicker();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.ddlDateFilterType = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.txtMinFileSize = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.chbRecursiveScan = new System.Windows.Forms.CheckBox();
			this.chbUseAdvancedSettings = new System.Windows.Forms.CheckBox();
			this.btnScan = new System.Windows.Forms.Button();
			this.ddlColorModes = new System.Windows.Forms.ComboBox();
			this.ddlColorDepths = new System.Windows.Forms.ComboBox();
			this.ddlComression = new System.Windows.Forms.ComboBox();
			this.listImageTypes = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnSelectFolder = new System.Windows.Forms.Button();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.btnDeselectAll = new System.Windows.Forms.Button();
			this.btnSelectAllRows = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.trackAbstractResolution = new System.Windows.Forms.TrackBar();
			this.label20 = new System.Windows.Forms.Label();
			this.lblAbstractResolution = new System.Windows.Forms.Label();
			this.chbOutputRecursive = new System.Windows.Forms.CheckBox();
			this.chbOutputUseInputDirectories = new System.Windows.Forms.CheckBox();
			this.ddlColorDepth = new System.Windows.Forms.ComboBox();
			this.ddlResolution = new System.Windows.Forms.ComboBox();
			this.ddlSamplingOutput = new System.Windows.Forms.ComboBox();
			this.ddlQuality = new System.Windows.Forms.ComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.lblResolution = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.ddlErrorDiffusionOutput = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.ddlColorModesOutput = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.ddlCompressionsOutput = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.ddlImageTypesOutput = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.btnScanConvertLater = new System.Windows.Forms.Button();
			this.viewEcconvParams = new System.Windows.Forms.Button();
			this.btnConvertLater = new System.Windows.Forms.Button();
			this.btnConvert = new System.Windows.Forms.Button();
			this.btnSelectOutputFolder = new System.Windows.Forms.Button();
			this.txtOutputFolder = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.ddlProfile = new System.Windows.Forms.ComboBox();
			this.label22 = new System.Windows.Forms.Label();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ImageFileType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColorMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColorDepth = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Compression = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Resolution = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FullFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.folderBrowserDialogOutput = new System.Windows.Forms.FolderBrowserDialog();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.boxAdvancedInput.SuspendLayout();
			this.boxLastConversionRun.SuspendLayout();
			this.boxDateSelection.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackAbstractResolution)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(12, 12);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(720, 744);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(712, 718);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Filter";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblVersion);
			this.groupBox1.Controls.Add(this.boxAdvancedInput);
			this.groupBox1.Controls.Add(this.chbUseAdvancedSettings);
			this.groupBox1.Controls.Add(this.btnScan);
			this.groupBox1.Controls.Add(this.ddlColorModes);
			this.groupBox1.Controls.Add(this.ddlColorDepths);
			this.groupBox1.Controls.Add(this.ddlComression);
			this.groupBox1.Controls.Add(this.listImageTypes);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.btnSelectFolder);
			this.groupBox1.Controls.Add(this.txtFolder);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(6, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(700, 706);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Filter";
			// 
			// lblVersion
			// 
			this.lblVersion.AutoSize = true;
			this.lblVersion.Location = new System.Drawing.Point(625, 627);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(69, 13);
			this.lblVersion.TabIndex = 9;
			this.lblVersion.Text = "Version: 1.02";
			// 
			// boxAdvancedInput
			// 
			this.boxAdvancedInput.Controls.Add(this.boxLastConversionRun);
			this.boxAdvancedInput.Controls.Add(this.boxDateSelection);
			this.boxAdvancedInput.Controls.Add(this.ddlDateFilterType);
			this.boxAdvancedInput.Controls.Add(this.label17);
			this.boxAdvancedInput.Controls.Add(this.txtMinFileSize);
			this.boxAdvancedInput.Controls.Add(this.label16);
			this.boxAdvancedInput.Controls.Add(this.label15);
			this.boxAdvancedInput.Controls.Add(this.chbRecursiveScan);
			this.boxAdvancedInput.Enabled = false;
			this.boxAdvancedInput.Location = new System.Drawing.Point(6, 191);
			this.boxAdvancedInput.Name = "boxAdvancedInput";
			this.boxAdvancedInput.Size = new System.Drawing.Size(552, 194);
			this.boxAdvancedInput.TabIndex = 8;
			this.boxAdvancedInput.TabStop = false;
			this.boxAdvancedInput.Text = "Advanced Settings";
			// 
			// boxLastConversionRun
			// 
			this.boxLastConversionRun.Controls.Add(this.lblLastConversionDate);
			this.boxLastConversionRun.Controls.Add(this.label21);
			this.boxLastConversionRun.Location = new System.Drawing.Point(72, 93);
			this.boxLastConversionRun.Name = "boxLastConversionRun";
			this.boxLastConversionRun.Size = new System.Drawing.Size(474, 53);
			this.boxLastConversionRun.TabIndex = 5;
			this.boxLastConversionRun.TabStop = false;
			this.boxLastConversionRun.Text = "Last Conversion Run";
			this.boxLastConversionRun.Visible = false;
			// 
			// lblLastConversionDate
			// 
			this.lblLastConversionDate.AutoSize = true;
			this.lblLastConversionDate.Location = new System.Drawing.Point(144, 26);
			this.lblLastConversionDate.Name = "lblLastConversionDate";
			this.lblLastConversionDate.Size = new System.Drawing.Size(112, 13);
			this.lblLastConversionDate.TabIndex = 3;
			this.lblLastConversionDate.Text = "Last Conversion Run: ";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(26, 25);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(112, 13);
			this.label21.TabIndex = 3;
			this.label21.Text = "Last Conversion Run: ";
			// 
			// boxDateSelection
			// 
			this.boxDateSelection.Controls.Add(this.dateBefore);
			this.boxDateSelection.Controls.Add(this.dateAfter);
			this.boxDateSelection.Controls.Add(this.label19);
			this.boxDateSelection.Controls.Add(this.label18);
			this.boxDateSelection.Location = new System.Drawing.Point(73, 94);
			this.boxDateSelection.Name = "boxDateSelection";
			this.boxDateSelection.Size = new System.Drawing.Size(456, 53);
			this.boxDateSelection.TabIndex = 5;
			this.boxDateSelection.TabStop = false;
			this.boxDateSelection.Text = "Date Range";
			this.boxDateSelection.Visible = false;
			// 
			// dateBefore
			// 
			this.dateBefore.CustomFormat = "dd\'/\'MM\'/\'yyyy";
			this.dateBefore.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.dateBefore.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateBefore.Location = new System.Drawing.Point(267, 21);
			this.dateBefore.Name = "dateBefore";
			this.dateBefore.Size = new System.Drawing.Size(168, 20);
			this.dateBefore.TabIndex = 4;
			// 
			// dateAfter
			// 
			this.dateAfter.CustomFormat = "dd\'/\'MM\'/\'yyyy";
			this.dateAfter.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateAfter.Location = new System.Drawing.Point(44, 21);
			this.dateAfter.Name = "dateAfter";
			this.dateAfter.Size = new System.Drawing.Size(170, 20);
			this.dateAfter.TabIndex = 4;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(6, 25);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(32, 13);
			this.label19.TabIndex = 3;
			this.label19.Text = "After:";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(220, 25);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(41, 13);
			this.label18.TabIndex = 3;
			this.label18.Text = "Before:";
			// 
			// ddlDateFilterType
			// 
			this.ddlDateFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlDateFilterType.FormattingEnabled = true;
			this.ddlDateFilterType.Location = new System.Drawing.Point(72, 66);
			this.ddlDateFilterType.Name = "ddlDateFilterType";
			this.ddlDateFilterType.Size = new System.Drawing.Size(474, 21);
			this.ddlDateFilterType.TabIndex = 4;
			this.ddlDateFilterType.SelectedIndexChanged += new System.EventHandler(this.ddlDateFilterType_SelectedIndexChanged);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(33, 69);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(33, 13);
			this.label17.TabIndex = 3;
			this.label17.Text = "Date:";
			// 
			// txtMinFileSize
			// 
			this.txtMinFileSize.Location = new System.Drawing.Point(72, 39);
			this.txtMinFileSize.Name = "txtMinFileSize";
			this.txtMinFileSize.Size = new System.Drawing.Size(91, 20);
			this.txtMinFileSize.TabIndex = 2;
			this.txtMinFileSize.Text = "0";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(169, 42);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(174, 13);
			this.label16.TabIndex = 1;
			this.label16.Text = "Mb (file size should be greater than)";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(37, 42);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(30, 13);
			this.label15.TabIndex = 1;
			this.label15.Text = "Size:";
			// 
			// chbRecursiveScan
			// 
			this.chbRecursiveScan.AutoSize = true;
			this.chbRecursiveScan.Checked = true;
			this.chbRecursiveScan.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbRecursiveScan.Location = new System.Drawing.Point(72, 19);
			this.chbRecursiveScan.Name = "chbRecursiveScan";
			this.chbRecursiveScan.Size = new System.Drawing.Size(100, 17);
			this.chbRecursiveScan.TabIndex = 0;
			this.chbRecursiveScan.Text = "Recursive scan";
			this.chbRecursiveScan.UseVisualStyleBackColor = true;
			this.chbRecursiveScan.CheckedChanged += new System.EventHandler(this.chbRecursiveScan_CheckedChanged);
			// 
			// chbUseAdvancedSettings
			// 
			this.chbUseAdvancedSettings.AutoSize = true;
			this.chbUseAdvancedSettings.Location = new System.Drawing.Point(78, 168);
			this.chbUseAdvancedSettings.Name = "chbUseAdvancedSettings";
			this.chbUseAdvancedSettings.Size = new System.Drawing.Size(138, 17);
			this.chbUseAdvancedSettings.TabIndex = 7;
			this.chbUseAdvancedSettings.Text = "Use Advanced Settings";
			this.chbUseAdvancedSettings.UseVisualStyleBackColor = true;
			this.chbUseAdvancedSettings.CheckedChanged += new System.EventHandler(this.chbUseAdvancedSettings_CheckedChanged);
			// 
			// btnScan
			// 
			this.btnScan.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnScan.Location = new System.Drawing.Point(553, 643);
			this.btnScan.Name = "btnScan";
			this.btnScan.Size = new System.Drawing.Size(141, 57);
			this.btnScan.TabIndex = 6;
			this.btnScan.Text = "Scan";
			this.btnScan.UseVisualStyleBackColor = true;
			this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
			// 
			// ddlColorModes
			// 
			this.ddlColorModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlColorModes.FormattingEnabled = true;
			this.ddlColorModes.Location = new System.Drawing.Point(78, 141);
			this.ddlColorModes.Name = "ddlColorModes";
			this.ddlColorModes.Size = new System.Drawing.Size(480, 21);
			this.ddlColorModes.TabIndex = 5;
			// 
			// ddlColorDepths
			// 
			this.ddlColorDepths.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlColorDepths.FormattingEnabled = true;
			this.ddlColorDepths.Location = new System.Drawing.Point(78, 110);
			this.ddlColorDepths.Name = "ddlColorDepths";
			this.ddlColorDepths.Size = new System.Drawing.Size(480, 21);
			this.ddlColorDepths.TabIndex = 5;
			// 
			// ddlComression
			// 
			this.ddlComression.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlComression.FormattingEnabled = true;
			this.ddlComression.Location = new System.Drawing.Point(78, 78);
			this.ddlComression.Name = "ddlComression";
			this.ddlComression.Size = new System.Drawing.Size(480, 21);
			this.ddlComression.TabIndex = 5;
			// 
			// listImageTypes
			// 
			this.listImageTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.listImageTypes.FormattingEnabled = true;
			this.listImageTypes.Location = new System.Drawing.Point(79, 44);
			this.listImageTypes.Name = "listImageTypes";
			this.listImageTypes.Size = new System.Drawing.Size(479, 21);
			this.listImageTypes.TabIndex = 5;
			this.listImageTypes.SelectedIndexChanged += new System.EventHandler(this.listImageTypes_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(9, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Color Mode:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 113);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(66, 13);
			this.label4.TabIndex = 4;
			this.label4.Text = "Color Depth:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 81);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Compression:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Image Type:";
			// 
			// btnSelectFolder
			// 
			this.btnSelectFolder.Location = new System.Drawing.Point(564, 11);
			this.btnSelectFolder.Name = "btnSelectFolder";
			this.btnSelectFolder.Size = new System.Drawing.Size(130, 23);
			this.btnSelectFolder.TabIndex = 3;
			this.btnSelectFolder.Text = "Browse...";
			this.btnSelectFolder.UseVisualStyleBackColor = true;
			this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
			// 
			// txtFolder
			// 
			this.txtFolder.Location = new System.Drawing.Point(79, 13);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.Size = new System.Drawing.Size(479, 20);
			this.txtFolder.TabIndex = 2;
			this.txtFolder.Text = "D:\\TempImages";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(34, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(39, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Folder:";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.btnDeselectAll);
			this.tabPage2.Controls.Add(this.btnSelectAllRows);
			this.tabPage2.Controls.Add(this.groupBox2);
			this.tabPage2.Controls.Add(this.dataGridView1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(712, 718);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "File list";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// btnDeselectAll
			// 
			this.btnDeselectAll.Location = new System.Drawing.Point(87, 6);
			this.btnDeselectAll.Name = "btnDeselectAll";
			this.btnDeselectAll.Size = new System.Drawing.Size(75, 23);
			this.btnDeselectAll.TabIndex = 3;
			this.btnDeselectAll.Text = "Deselect All";
			this.btnDeselectAll.UseVisualStyleBackColor = true;
			this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
			// 
			// btnSelectAllRows
			// 
			this.btnSelectAllRows.Location = new System.Drawing.Point(6, 6);
			this.btnSelectAllRows.Name = "btnSelectAllRows";
			this.btnSelectAllRows.Size = new System.Drawing.Size(75, 23);
			this.btnSelectAllRows.TabIndex = 3;
			this.btnSelectAllRows.Text = "Select All";
			this.btnSelectAllRows.UseVisualStyleBackColor = true;
			this.btnSelectAllRows.Click += new System.EventHandler(this.btnSelectAllRows_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.trackAbstractResolution);
			this.groupBox2.Controls.Add(this.label20);
			this.groupBox2.Controls.Add(this.lblAbstractResolution);
			this.groupBox2.Controls.Add(this.chbOutputRecursive);
			this.groupBox2.Controls.Add(this.chbOutputUseInputDirectories);
			this.groupBox2.Controls.Add(this.ddlColorDepth);
			this.groupBox2.Controls.Add(this.ddlResolution);
			this.groupBox2.Controls.Add(this.ddlProfile);
			this.groupBox2.Controls.Add(this.label22);
			this.groupBox2.Controls.Add(this.ddlSamplingOutput);
			this.groupBox2.Controls.Add(this.ddlQuality);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.lblResolution);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.ddlErrorDiffusionOutput);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.ddlColorModesOutput);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.ddlCompressionsOutput);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.ddlImageTypesOutput);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.btnScanConvertLater);
			this.groupBox2.Controls.Add(this.viewEcconvParams);
			this.groupBox2.Controls.Add(this.btnConvertLater);
			this.groupBox2.Controls.Add(this.btnConvert);
			this.groupBox2.Controls.Add(this.btnSelectOutputFolder);
			this.groupBox2.Controls.Add(this.txtOutputFolder);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Location = new System.Drawing.Point(7, 312);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(699, 400);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Output Filter";
			this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
			// 
			// trackAbstractResolution
			// 
			this.trackAbstractResolution.LargeChange = 3;
			this.trackAbstractResolution.Location = new System.Drawing.Point(100, 298);
			this.trackAbstractResolution.Maximum = 3072;
			this.trackAbstractResolution.Name = "trackAbstractResolution";
			this.trackAbstractResolution.Size = new System.Drawing.Size(330, 45);
			this.trackAbstractResolution.TabIndex = 15;
			this.trackAbstractResolution.TickFrequency = 20;
			this.trackAbstractResolution.Value = 1024;
			this.trackAbstractResolution.Scroll += new System.EventHandler(this.trackAbstractResolution_Scroll);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(16, 306);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(76, 26);
			this.label20.TabIndex = 14;
			this.label20.Text = "Abstract CGM \r\nResolution:";
			// 
			// lblAbstractResolution
			// 
			this.lblAbstractResolution.AutoSize = true;
			this.lblAbstractResolution.Location = new System.Drawing.Point(436, 308);
			this.lblAbstractResolution.Name = "lblAbstractResolution";
			this.lblAbstractResolution.Size = new System.Drawing.Size(31, 13);
			this.lblAbstractResolution.TabIndex = 13;
			this.lblAbstractResolution.Text = "1024";
			// 
			// chbOutputRecursive
			// 
			this.chbOutputRecursive.AutoSize = true;
			this.chbOutputRecursive.Checked = true;
			this.chbOutputRecursive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbOutputRecursive.Location = new System.Drawing.Point(102, 378);
			this.chbOutputRecursive.Name = "chbOutputRecursive";
			this.chbOutputRecursive.Size = new System.Drawing.Size(74, 17);
			this.chbOutputRecursive.TabIndex = 12;
			this.chbOutputRecursive.Text = "Recursive";
			this.chbOutputRecursive.UseVisualStyleBackColor = true;
			// 
			// chbOutputUseInputDirectories
			// 
			this.chbOutputUseInputDirectories.AutoSize = true;
			this.chbOutputUseInputDirectories.Location = new System.Drawing.Point(102, 355);
			this.chbOutputUseInputDirectories.Name = "chbOutputUseInputDirectories";
			this.chbOutputUseInputDirectories.Size = new System.Drawing.Size(125, 17);
			this.chbOutputUseInputDirectories.TabIndex = 12;
			this.chbOutputUseInputDirectories.Text = "Use Input Directories";
			this.chbOutputUseInputDirectories.UseVisualStyleBackColor = true;
			this.chbOutputUseInputDirectories.CheckedChanged += new System.EventHandler(this.chbOutputUseInputDirectories_CheckedChanged);
			// 
			// ddlColorDepth
			// 
			this.ddlColorDepth.FormattingEnabled = true;
			this.ddlColorDepth.Items.AddRange(new object[] {
            "16",
            "64",
            "256"});
			this.ddlColorDepth.Location = new System.Drawing.Point(100, 208);
			this.ddlColorDepth.Name = "ddlColorDepth";
			this.ddlColorDepth.Size = new System.Drawing.Size(361, 21);
			this.ddlColorDepth.TabIndex = 11;
			// 
			// ddlResolution
			// 
			this.ddlResolution.FormattingEnabled = true;
			this.ddlResolution.Items.AddRange(new object[] {
            "100",
            "150",
            "200",
            "300",
            "600"});
			this.ddlResolution.Location = new System.Drawing.Point(100, 238);
			this.ddlResolution.Name = "ddlResolution";
			this.ddlResolution.Size = new System.Drawing.Size(361, 21);
			this.ddlResolution.TabIndex = 10;
			// 
			// ddlProfile
			// 
			this.ddlProfile.FormattingEnabled = true;
			this.ddlProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlProfile.Location = new System.Drawing.Point(100, 268);
			this.ddlProfile.Name = "ddlProfile";
			this.ddlProfile.Size = new System.Drawing.Size(361, 21);
			this.ddlProfile.TabIndex = 10;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(55, 271);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(39, 13);
			this.label22.TabIndex = 8;
			this.label22.Text = "Profile:";
			// 
			// ddlSamplingOutput
			// 
			this.ddlSamplingOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlSamplingOutput.FormattingEnabled = true;
			this.ddlSamplingOutput.Location = new System.Drawing.Point(100, 177);
			this.ddlSamplingOutput.Name = "ddlSamplingOutput";
			this.ddlSamplingOutput.Size = new System.Drawing.Size(361, 21);
			this.ddlSamplingOutput.TabIndex = 9;
			// 
			// ddlQuality
			// 
			this.ddlQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlQuality.FormattingEnabled = true;
			this.ddlQuality.Location = new System.Drawing.Point(100, 150);
			this.ddlQuality.Name = "ddlQuality";
			this.ddlQuality.Size = new System.Drawing.Size(361, 21);
			this.ddlQuality.TabIndex = 9;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(34, 243);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(60, 13);
			this.label14.TabIndex = 8;
			this.label14.Text = "Resolution:";
			// 
			// lblResolution
			// 
			this.lblResolution.AutoSize = true;
			this.lblResolution.Location = new System.Drawing.Point(436, 243);
			this.lblResolution.Name = "lblResolution";
			this.lblResolution.Size = new System.Drawing.Size(25, 13);
			this.lblResolution.TabIndex = 8;
			this.lblResolution.Text = "100";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(30, 211);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(66, 13);
			this.label13.TabIndex = 8;
			this.label13.Text = "Color Depth:";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(39, 180);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(53, 13);
			this.label12.TabIndex = 8;
			this.label12.Text = "Sampling:";
			// 
			// ddlErrorDiffusionOutput
			// 
			this.ddlErrorDiffusionOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlErrorDiffusionOutput.FormattingEnabled = true;
			this.ddlErrorDiffusionOutput.Location = new System.Drawing.Point(100, 123);
			this.ddlErrorDiffusionOutput.Name = "ddlErrorDiffusionOutput";
			this.ddlErrorDiffusionOutput.Size = new System.Drawing.Size(361, 21);
			this.ddlErrorDiffusionOutput.TabIndex = 9;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(50, 153);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(42, 13);
			this.label11.TabIndex = 8;
			this.label11.Text = "Quality:";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(21, 126);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(73, 13);
			this.label10.TabIndex = 8;
			this.label10.Text = "Error Difusion:";
			// 
			// ddlColorModesOutput
			// 
			this.ddlColorModesOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlColorModesOutput.FormattingEnabled = true;
			this.ddlColorModesOutput.Location = new System.Drawing.Point(100, 96);
			this.ddlColorModesOutput.Name = "ddlColorModesOutput";
			this.ddlColorModesOutput.Size = new System.Drawing.Size(361, 21);
			this.ddlColorModesOutput.TabIndex = 9;
			this.ddlColorModesOutput.SelectedIndexChanged += new System.EventHandler(this.ddlColorModesOutput_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(28, 99);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 13);
			this.label9.TabIndex = 8;
			this.label9.Text = "Color Mode:";
			// 
			// ddlCompressionsOutput
			// 
			this.ddlCompressionsOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlCompressionsOutput.FormattingEnabled = true;
			this.ddlCompressionsOutput.Location = new System.Drawing.Point(100, 69);
			this.ddlCompressionsOutput.Name = "ddlCompressionsOutput";
			this.ddlCompressionsOutput.Size = new System.Drawing.Size(361, 21);
			this.ddlCompressionsOutput.TabIndex = 9;
			this.ddlCompressionsOutput.SelectedIndexChanged += new System.EventHandler(this.ddlCompressionsOutput_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(24, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(70, 13);
			this.label8.TabIndex = 8;
			this.label8.Text = "Compression:";
			// 
			// ddlImageTypesOutput
			// 
			this.ddlImageTypesOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlImageTypesOutput.FormattingEnabled = true;
			this.ddlImageTypesOutput.Location = new System.Drawing.Point(100, 42);
			this.ddlImageTypesOutput.Name = "ddlImageTypesOutput";
			this.ddlImageTypesOutput.Size = new System.Drawing.Size(361, 21);
			this.ddlImageTypesOutput.TabIndex = 9;
			this.ddlImageTypesOutput.SelectedIndexChanged += new System.EventHandler(this.ddlImageTypesOutput_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(28, 45);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(66, 13);
			this.label7.TabIndex = 8;
			this.label7.Text = "Image Type:";
			// 
			// btnScanConvertLater
			// 
			this.btnScanConvertLater.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnScanConvertLater.Location = new System.Drawing.Point(486, 162);
			this.btnScanConvertLater.Name = "btnScanConvertLater";
			this.btnScanConvertLater.Size = new System.Drawing.Size(197, 57);
			this.btnScanConvertLater.TabIndex = 7;
			this.btnScanConvertLater.Text = "Scan and Convert Later";
			this.btnScanConvertLater.UseVisualStyleBackColor = true;
			this.btnScanConvertLater.Click += new System.EventHandler(this.btnScanConvertLater_Click);
			// 
			// viewEcconvParams
			// 
			this.viewEcconvParams.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.viewEcconvParams.Location = new System.Drawing.Point(486, 99);
			this.viewEcconvParams.Name = "viewEcconvParams";
			this.viewEcconvParams.Size = new System.Drawing.Size(197, 57);
			this.viewEcconvParams.TabIndex = 7;
			this.viewEcconvParams.Text = "View Convert Params";
			this.viewEcconvParams.UseVisualStyleBackColor = true;
			this.viewEcconvParams.Click += new System.EventHandler(this.viewEcconvParams_Click);
			// 
			// btnConvertLater
			// 
			this.btnConvertLater.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnConvertLater.Location = new System.Drawing.Point(486, 225);
			this.btnConvertLater.Name = "btnConvertLater";
			this.btnConvertLater.Size = new System.Drawing.Size(197, 57);
			this.btnConvertLater.TabIndex = 7;
			this.btnConvertLater.Text = "Convert Later";
			this.btnConvertLater.UseVisualStyleBackColor = true;
			this.btnConvertLater.Click += new System.EventHandler(this.btnConvertLater_Click);
			// 
			// btnConvert
			// 
			this.btnConvert.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnConvert.Location = new System.Drawing.Point(486, 288);
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.Size = new System.Drawing.Size(197, 57);
			this.btnConvert.TabIndex = 7;
			this.btnConvert.Text = "Convert Now";
			this.btnConvert.UseVisualStyleBackColor = true;
			this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
			// 
			// btnSelectOutputFolder
			// 
			this.btnSelectOutputFolder.Location = new System.Drawing.Point(563, 10);
			this.btnSelectOutputFolder.Name = "btnSelectOutputFolder";
			this.btnSelectOutputFolder.Size = new System.Drawing.Size(130, 23);
			this.btnSelectOutputFolder.TabIndex = 6;
			this.btnSelectOutputFolder.Text = "Browse...";
			this.btnSelectOutputFolder.UseVisualStyleBackColor = true;
			this.btnSelectOutputFolder.Click += new System.EventHandler(this.btnSelectOutputFolder_Click);
			// 
			// txtOutputFolder
			// 
			this.txtOutputFolder.Location = new System.Drawing.Point(100, 13);
			this.txtOutputFolder.Name = "txtOutputFolder";
			this.txtOutputFolder.Size = new System.Drawing.Size(457, 20);
			this.txtOutputFolder.TabIndex = 5;
			this.txtOutputFolder.Text = "D:\\TempImages";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(55, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(39, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "Folder:";
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FileName,
            this.ImageFileType,
            this.ColorMode,
            this.ColorDepth,
            this.Compression,
            this.Resolution,
            this.FullFileName});
			this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dataGridView1.Location = new System.Drawing.Point(6, 35);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.Size = new System.Drawing.Size(700, 271);
			this.dataGridView1.TabIndex = 1;
			// 
			// FileName
			// 
			this.FileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.FileName.HeaderText = "File Name";
			this.FileName.Name = "FileName";
			// 
			// ImageFileType
			// 
			this.ImageFileType.HeaderText = "Image File Type";
			this.ImageFileType.Name = "ImageFileType";
			this.ImageFileType.Width = 120;
			// 
			// ColorMode
			// 
			this.ColorMode.HeaderText = "Color Mode";
			this.ColorMode.Name = "ColorMode";
			// 
			// ColorDepth
			// 
			this.ColorDepth.HeaderText = "Bits Per Pixel";
			this.ColorDepth.Name = "ColorDepth";
			// 
			// Compression
			// 
			this.Compression.HeaderText = "Compression Type";
			this.Compression.Name = "Compression";
			this.Compression.Width = 150;
			// 
			// Resolution
			// 
			this.Resolution.HeaderText = "Resolution";
			this.Resolution.Name = "Resolution";
			this.Resolution.ReadOnly = true;
			// 
			// FullFileName
			// 
			this.FullFileName.HeaderText = "Column1";
			this.FullFileName.Name = "FullFileName";
			this.FullFileName.Visible = false;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(744, 766);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "ECBatch";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.boxAdvancedInput.ResumeLayout(false);
			this.boxAdvancedInput.PerformLayout();
			this.boxLastConversionRun.ResumeLayout(false);
			this.boxLastConversionRun.PerformLayout();
			this.boxDateSelection.ResumeLayout(false);
			this.boxDateSelection.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackAbstractResolution)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);

		}

#endregion
    }
}
