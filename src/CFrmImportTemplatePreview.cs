/*
 * Lets the user pick a template (.ptl) file and previews its reservoir shape before import. In
 * standard mode it lists the sub-folders of the run-time StdTemplates folder and the .ptl files in
 * the chosen one. In user mode it opens a file dialog at load and lists the .ptl files beside the
 * chosen file. Selecting a file stores its full path in objCFileManager.strTemplateFileName and
 * invalidates the preview panel, whose Paint handler reads the template into the shared
 * C2DCalculation, CReservoirData and PMResData objects and draws it. Import closes with OK without
 * reading anything itself, while Cancel first clears and reinitialises the reservoir.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Reflection;


namespace PMNumDataPrep
{
    /// <summary>
    /// CFrmImportTemplatePreview, this form shows the list of tempalte files in the preset and
    /// user directory, and also the preview of the selected template file
    /// </summary>
    public partial class CFrmImportTemplatePreview : Form
    {

        #region ConstructorDesctructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objC2DCalculation"></param>
        /// <param name="PMData"></param>
        /// <param name="RTData"></param>
        /// <param name="iSelectedTemplateView"></param>
        public CFrmImportTemplatePreview(C2DCalculation objC2DCalculation, PMResData PMData, CReservoirData RTData, int iSelectedTemplateView)
        {
            try
            {
                // The CFileManager is built over the same calculation and data objects the caller
                // passed, so templates it reads land in those shared objects. The template name
                // starts empty so Paint draws nothing until a file is selected.
                InitializeComponent();

                this.iSelectedTemplateView = iSelectedTemplateView;
                this.objC2DCalculation = objC2DCalculation;
                this.PMData = PMData;
                this.RTData = RTData;
                objCFileManager = new CFileManager(objC2DCalculation, RTData, PMData);
                objCFileManager.strTemplateFileName = "";
            }
            catch (OutOfMemoryException a)
            {
                PerformGlobalSignaling.OnProgramTerminatingEvent(a, '0');
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }
        }

        #endregion ConstructorDesctructor

        /// <summary>
        /// Most layout and text come from the form's resources through ApplyResources. The handlers
        /// that drive the preview (list selection, panel Paint and Load) are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFrmImportTemplatePreview));
            this.btnImport = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lstTemplateDirectory = new System.Windows.Forms.ListBox();
            this.lstTemplateFile = new System.Windows.Forms.ListBox();
            this.PanelReservoirPreview = new System.Windows.Forms.Panel();
            this.lblSelectTempalteFolder = new System.Windows.Forms.Label();
            this.lblSelectTempalteFile = new System.Windows.Forms.Label();
            this.picBoxReservoirPanel = new System.Windows.Forms.Panel();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.objOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();

            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnImport.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);

            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnHelp.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnCancel.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.lstTemplateDirectory.FormattingEnabled = true;
            resources.ApplyResources(this.lstTemplateDirectory, "lstTemplateDirectory");
            this.lstTemplateDirectory.MaximumSize = new System.Drawing.Size(273, 106);
            this.lstTemplateDirectory.MinimumSize = new System.Drawing.Size(273, 106);
            this.lstTemplateDirectory.Name = "lstTemplateDirectory";
            this.lstTemplateDirectory.SelectedIndexChanged += new System.EventHandler(this.lstTemplateDirectory_SelectedIndexChanged);

            this.lstTemplateFile.FormattingEnabled = true;
            resources.ApplyResources(this.lstTemplateFile, "lstTemplateFile");
            this.lstTemplateFile.MaximumSize = new System.Drawing.Size(272, 106);
            this.lstTemplateFile.MinimumSize = new System.Drawing.Size(272, 106);
            this.lstTemplateFile.Name = "lstTemplateFile";
            this.lstTemplateFile.SelectedIndexChanged += new System.EventHandler(this.lstTemplateFile_SelectedIndexChanged);

            resources.ApplyResources(this.PanelReservoirPreview, "PanelReservoirPreview");
            this.PanelReservoirPreview.Name = "PanelReservoirPreview";

            resources.ApplyResources(this.lblSelectTempalteFolder, "lblSelectTempalteFolder");
            this.lblSelectTempalteFolder.MaximumSize = new System.Drawing.Size(220, 17);
            this.lblSelectTempalteFolder.MinimumSize = new System.Drawing.Size(220, 17);
            this.lblSelectTempalteFolder.Name = "lblSelectTempalteFolder";

            resources.ApplyResources(this.lblSelectTempalteFile, "lblSelectTempalteFile");
            this.lblSelectTempalteFile.MaximumSize = new System.Drawing.Size(220, 17);
            this.lblSelectTempalteFile.MinimumSize = new System.Drawing.Size(220, 17);
            this.lblSelectTempalteFile.Name = "lblSelectTempalteFile";

            this.picBoxReservoirPanel.BackColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.picBoxReservoirPanel, "picBoxReservoirPanel");
            this.picBoxReservoirPanel.MaximumSize = new System.Drawing.Size(553, 236);
            this.picBoxReservoirPanel.MinimumSize = new System.Drawing.Size(553, 236);
            this.picBoxReservoirPanel.Name = "picBoxReservoirPanel";
            this.picBoxReservoirPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.picBoxReservoirPanel_Paint);

            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.MaximumSize = new System.Drawing.Size(87, 27);
            this.btnBrowse.MinimumSize = new System.Drawing.Size(87, 27);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);

            this.objOpenFileDialog.FileName = "openFileDialog1";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.picBoxReservoirPanel);
            this.Controls.Add(this.lblSelectTempalteFile);
            this.Controls.Add(this.lblSelectTempalteFolder);
            this.Controls.Add(this.PanelReservoirPreview);
            this.Controls.Add(this.lstTemplateFile);
            this.Controls.Add(this.lstTemplateDirectory);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnImport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmImportTemplatePreview";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CFrmImportTemplatePreview_Load);
            this.ResumeLayout(false);
        }


        #region Private Methods

        /// <summary>
        /// ImportTemplate, this function import template from the file to project.
        /// </summary>
        /// <param name="file"></param>
        private void ImportTemplate(string file)
        {
            // InitUTMSystem is called before every read, and this runs on every repaint of the
            // preview.
            objC2DCalculation.InitUTMSystem();
            objCFileManager.ReadTemplateFile(file, 2);
        }

        /// <summary>
        /// PopulateTemplateFile, this function, populates the names of the template file in
        /// the list box
        /// </summary>
        /// <param name="strFolderName"></param>
        private void PopulateTemplateFile(string strFolderName)
        {
            FileInfo objFileInformation;
            FileInfo[] fiFileInformation;
            string strFileName;
            DirectoryInfo objDirInformation;
            try
            {
                objDirInformation = null;
                strFileName = null;
                fiFileInformation = null;
                objFileInformation = null;
                lstTemplateFile.Items.Clear();

                // strFolderPath ends with a separator, so appending a folder name gives that
                // sub-folder. For example, StdTemplates plus separator, then A, lists the folder A
                // inside it. In user mode the empty name leaves the browsed file's own folder.
                objDirInformation = new DirectoryInfo(strFolderPath + strFolderName);
                strFileName = "";
                // Only a file picked through the dialog can be preselected; in standard mode
                // FileName is cleared at load, so the first file is taken instead.
                if (objOpenFileDialog.FileName != "")
                {
                    strFileName = new FileInfo(objOpenFileDialog.FileName).Name;
                }
                fiFileInformation = objDirInformation.GetFiles("*.ptl");
                for (int i = 0; i < fiFileInformation.Length; i++)
                {
                    objFileInformation = fiFileInformation[i];
                    lstTemplateFile.Items.Add(objFileInformation.Name);
                    // A match by plain name sets SelectedIndex, which raises
                    // lstTemplateFile_SelectedIndexChanged and so sets the template path and
                    // repaints the preview.
                    if (strFileName == objFileInformation.Name)
                    {
                        lstTemplateFile.SelectedIndex = lstTemplateFile.Items.Count - 1;
                    }
                }
                // With no match the first file is chosen, so a non-empty folder always gives a
                // current template. An empty folder leaves the list empty and the previous
                // template name unchanged.
                if (lstTemplateFile.Items.Count > 0 && lstTemplateFile.SelectedIndex == -1)
                {
                    lstTemplateFile.SelectedIndex = 0;
                }
            }
            catch (OutOfMemoryException a)
            {
                PerformGlobalSignaling.OnProgramTerminatingEvent(a, '0');
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }
            finally
            {
                objDirInformation = null;
                strFileName = null;
                fiFileInformation = null;
                objFileInformation = null;
            }
        }

        /// <summary>
        /// DisplayTemplatePreview, this function displays the preview of the selected
        /// tempalte file in the list
        /// </summary>
        private void DisplayTemplatePreview()
        {
            IntPtr bmpScreenHandle;
            Rectangle rScreen;
            Rectangle rRedraw;
            // The previous bUsingDirectDraw is saved for restoring after drawing. Preview mode is
            // switched on and direct drawing off before anything is read or drawn.
            bool bPreviewOldFlag = RTData.bUsingDirectDraw;
            RTData.bTemplatePreview = true;
            RTData.bUsingDirectDraw = false;

            PMData.ResGeometry.bDrawn = true;

            objC2DCalculation.UpdateAxisShift();
            // The template is read from disk on every call, so each repaint of the panel reloads
            // the file.
            ImportTemplate(objCFileManager.strTemplateFileName);

            // The calculation's screen rectangle becomes the panel's bounds, which are fixed at
            // 553 by 236 by the panel's minimum and maximum size, so the zoom and drawing fit that
            // panel.
            rScreen = picBoxReservoirPanel.Bounds;

            objC2DCalculation.rScreen = rScreen;
            bmpScreenHandle = picBoxReservoirPanel.Handle;
            // Drawing goes to the panel's window handle: clear first, then fit the zoom to the
            // loaded shape, then draw.
            objC2DCalculation.ClearScreen(bmpScreenHandle);
            objC2DCalculation.ZoomExtents();
            objC2DCalculation.SetZoomWindow();
            bmpScreenHandle = picBoxReservoirPanel.Handle;
            objC2DCalculation.DrawReservoirShape(bmpScreenHandle);
          
            // After drawing, the flags are put back: preview mode off, sub-layer reset to 0, and
            // bUsingDirectDraw returned to the value saved on entry.
            RTData.bUsingDirectDraw = true;
            RTData.bTemplatePreview = false;
            RTData.iCurrentSubLayer = 0;
            RTData.bUsingDirectDraw = bPreviewOldFlag;
            
            // After the flags are restored, the zoom is fitted again and a 1 by 1 rectangle of the
            // calculation's ReservoirPanel is invalidated, asking that panel for a small repaint.
            objC2DCalculation.ZoomExtents();
            rRedraw = new Rectangle(1, 1, 1, 1);
            objC2DCalculation.ReservoirPanel.Invalidate(rRedraw);
        }

        /// <summary>
        /// SetTemlpateFolder, this function, position the defult ste to the Pan template folder
        /// </summary>
        private void SetTemplateFolder()
        {
            int i;
            DirectoryInfo folder;
            DirectoryInfo[] directories;
            DirectoryInfo directory;
            try
            {
                directories = null;
                directory = null;
                folder = null;
                // In standard mode, each sub-folder of strFolderPath is listed and the first is
                // selected. That selection raises lstTemplateDirectory_SelectedIndexChanged and
                // fills the file list. A missing folder shows a localised error and leaves the
                // folder list empty.
                if ((int)PM_USER_TYPE.STANDARD == iSelectedTemplateView)
                {
                    folder = new DirectoryInfo(strFolderPath);
                    lstTemplateDirectory.Items.Clear();
                    if (!folder.Exists)
                    {
                        MessageBox.Show(RTData.resManager.GetString("ST_ERROR_TEMP1"), RTData.resManager.GetString("ST_ERROR_TEMP2"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                    else
                    {
                        directories = folder.GetDirectories();
                        for (i = 0; i < directories.Length; i++)
                        {
                            directory = directories[i];
                            lstTemplateDirectory.Items.Add(directory.Name);
                        }
                        if (lstTemplateDirectory.Items.Count > 0)
                        {
                            lstTemplateDirectory.SelectedIndex = 0;
                        }
                    }
                }
                else if ((int)PM_USER_TYPE.USER == iSelectedTemplateView)
                {
                    // User mode has no folder list, so the files are read straight from
                    // strFolderPath, which is the browsed file's folder.
                    PopulateTemplateFile("");
                }

            }
            catch (OutOfMemoryException a)
            {
                PerformGlobalSignaling.OnProgramTerminatingEvent(a, '0');
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }
        }

        /// <summary>
        /// ShowHelp to display help file for user
        /// </summary>
        /// <param name="strHelpPath"></param>
        private void ShowHelp(string strHelpPath)
        {
            CFrmHelp objFrmHelp = null;

            // The help window is shown modally and disposed once ShowDialog returns.
            objFrmHelp = new CFrmHelp();
            objFrmHelp.SetHelpFilePath(strHelpPath);
            objFrmHelp.ShowDialog();
            objFrmHelp.Dispose();
        }
        #endregion Private Methods


        #region Private Events

        private void CFrmImportTemplatePreview_Load(object sender, EventArgs e)
        {
            System.Collections.IEnumerator objEnumerator;
            // Fonts are set only on the form's direct children.
            foreach (Control control in Controls)
                control.Font = new System.Drawing.Font("Calibri", 11);
            CultureInfo en = new CultureInfo("en-US");

            // Localisation runs only when the current culture's display name differs from en-US.
            // It loads each top-level control's strings, and the title too if a non-empty one
            // exists.
            if (string.Compare(Thread.CurrentThread.CurrentCulture.DisplayName, en.DisplayName) != 0)
            {
                //// Localization
                objEnumerator = this.Controls.GetEnumerator();
                while (objEnumerator.MoveNext())
                {
                    Control c = (Control)objEnumerator.Current;
                    CUnitConversion.LoadResourceString(c, "CFrmImportTemplatePreview", Assembly.GetExecutingAssembly());
                }

                if (!string.IsNullOrEmpty(CUnitConversion.szLoadString("CFrmImportTemplatePreview.Text", "CFrmImportTemplatePreview", System.Reflection.Assembly.GetExecutingAssembly())))
                { this.Text = CUnitConversion.szLoadString("CFrmImportTemplatePreview.Text", "CFrmImportTemplatePreview", System.Reflection.Assembly.GetExecutingAssembly()); }
            }
            // FileName is cleared so that PopulateTemplateFile does not preselect a leftover name.
            objOpenFileDialog.FileName = "";
            if ((int)PM_USER_TYPE.STANDARD == iSelectedTemplateView)
            {
                btnBrowse.Visible = false;
                btnHelp.Visible = true;
                lstTemplateDirectory.Visible = true;

                // The trailing separator lets folder and file names be appended directly. The
                // title assigned after this replaces any localised one.
                strFolderPath = objC2DCalculation.GetRunTimeFolder() + "StdTemplates" + Path.DirectorySeparatorChar;
                SetTemplateFolder();
                this.Text = "Import Standard Template";
            }
            else if ((int)PM_USER_TYPE.USER == iSelectedTemplateView)
            {
                // User mode hides the folder list and its labels, widens the file list to 554 by
                // 121, then opens the file dialog at once from Load.
                lblSelectTempalteFile.Visible = false;
                lblSelectTempalteFolder.Visible = false;
                lstTemplateDirectory.Visible = false;
                lblSelectTempalteFolder.Text = "Select a template";

                lstTemplateFile.Name = "lstTemplateFile";
                lstTemplateFile.Size = new System.Drawing.Size(554, 121);

                btnBrowse.Visible = true;
                btnHelp.Visible = false;
                this.Text = "Import User Template";
                // If the user cancels the dialog, btnBrowse_Click sets DialogResult to Cancel,
                // which closes a modally shown form.
                btnBrowse_Click(null, null);
            }
        }

        /// <summary>
        /// This function sets the selction of the template in the list as Current
        /// template for the project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstTemplateFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strTemplateFilePathName = null;
            try
            {

                //////check condition to avoid exiting code
                if (lstTemplateFile.SelectedIndex != -1)
                {

                    if ((int)PM_USER_TYPE.STANDARD == iSelectedTemplateView)
                    {
                        // For example, folder A and file b.ptl give strFolderPath + A + separator
                        // + b.ptl.
                        strTemplateFilePathName = lstTemplateDirectory.Items[lstTemplateDirectory.SelectedIndex].ToString() + Path.DirectorySeparatorChar + lstTemplateFile.Items[lstTemplateFile.SelectedIndex].ToString();
                    }
                    else if ((int)PM_USER_TYPE.USER == iSelectedTemplateView)
                    {
                        // The file name alone is enough here, since strFolderPath is already the
                        // browsed folder.
                        strTemplateFilePathName = lstTemplateFile.Items[lstTemplateFile.SelectedIndex].ToString();
                    }
                    strTemplateFilePathName = strFolderPath + strTemplateFilePathName;
                    objCFileManager.strTemplateFileName = strTemplateFilePathName;
                    // Invalidating the panel makes its Paint handler load and draw the newly
                    // chosen template.
                    picBoxReservoirPanel.Invalidate();
                }
            }
            catch (OutOfMemoryException a)
            {
                PerformGlobalSignaling.OnProgramTerminatingEvent(a, '0');
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }
            finally
            {
                strTemplateFilePathName = null;
            }

        }

        /// <summary>
        /// This function populates the template file in list view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstTemplateDirectory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstTemplateDirectory.SelectedIndex != -1)
                {
                    // Changing folder rebuilds the file list, which in turn picks a file and
                    // triggers the preview.
                    PopulateTemplateFile(lstTemplateDirectory.Items[lstTemplateDirectory.SelectedIndex].ToString());
                }
            }
            catch (OutOfMemoryException a)
            {
                PerformGlobalSignaling.OnProgramTerminatingEvent(a, '0');
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }

        }


        private void picBoxReservoirPanel_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn until a template path is set. Each paint event runs the preview
            // twice, re-reading the file each time.
            if (objCFileManager.strTemplateFileName != null && objCFileManager.strTemplateFileName != "")
            {
                DisplayTemplatePreview();
                DisplayTemplatePreview();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The previews read templates into the shared calculation objects, so Cancel clears
            // and reinitialises the reservoir, resets its scale and repaints before closing.
            objC2DCalculation.ClearReservoir(true);
            objC2DCalculation.InitialiseReservoir();
            objC2DCalculation.ResetReservoirScale();
            objC2DCalculation.DoPaint();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // Import reads nothing itself; whatever the preview last read stays in the shared
            // objects for the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The path is rebuilt on each click from the run-time folder; the button is visible
            // only in standard mode.
            strHelpFilePath = Path.Combine(objC2DCalculation.GetRunTimeFolder(), "help", "pansys.chm");
            ShowHelp(strHelpFilePath);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // FileName is cleared before the dialog is shown so that a stale name is never taken
            // as chosen, and only .ptl files are offered.
            objOpenFileDialog.FileName = "";
            objOpenFileDialog.Filter = "Pan Template Library (*.ptl)|*.ptl";
            objOpenFileDialog.FilterIndex = 1;
            DialogResult eRetValue;
            eRetValue = objOpenFileDialog.ShowDialog();
            if (eRetValue == DialogResult.OK)
            {
                // The chosen file's folder, with a trailing separator, becomes strFolderPath. Its
                // .ptl files are then listed, with the chosen one preselected by name.
                FileInfo objFileInfo = new FileInfo(objOpenFileDialog.FileName);
                strFolderPath = objFileInfo.DirectoryName + Path.DirectorySeparatorChar;
                SetTemplateFolder();
            }
            else if (eRetValue == DialogResult.Cancel)
            {
                // Clearing the template and folder makes Paint draw nothing, and the form is
                // marked as cancelled.
                objCFileManager.strTemplateFileName = "";
                strFolderPath = "";
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                // Any other result clears the same state but leaves DialogResult unchanged.
                objCFileManager.strTemplateFileName = "";
                strFolderPath = "";
            }

        }


        #region Windows Designer objects
        private Button btnBrowse;
        private Panel picBoxReservoirPanel;
        private Button btnImport;
        private Button btnHelp;
        private Button btnCancel;
        private ListBox lstTemplateDirectory;
        private ListBox lstTemplateFile;
        private Panel PanelReservoirPreview;
        private Label lblSelectTempalteFolder;
        private Label lblSelectTempalteFile;
        private OpenFileDialog objOpenFileDialog;
        private System.ComponentModel.Container components;
        #endregion Windows Designer objects

        #endregion Private Events

        /// <summary>
        /// On form close, release resources
        /// </summary>
        /// <param name="bDisposing"></param>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(bDisposing);
            }
        }
        private CReservoirData RTData;
        private C2DCalculation objC2DCalculation;
        private CFileManager objCFileManager;
        /// <summary>
        /// This is the folder that list entries are appended to. When set it ends with a separator,
        /// and it is empty after a cancelled browse.
        /// </summary>
        private string strFolderPath;
        private PMResData PMData;
        private string strHelpFilePath;
        /// <summary>
        /// This is compared with the PM_USER_TYPE values; any other value makes Load do only the
        /// font and localisation steps.
        /// </summary>
        public int iSelectedTemplateView;
    }
}
