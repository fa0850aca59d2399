/*
 * Offers a choice between the standard and the user template. OK stores the choice as a
 * PM_USER_TYPE value in iSelectedTemplateView and resets the shared CReservoirData view settings
 * to fixed defaults; Cancel changes neither of them. On load the form switches to Calibri 11 and,
 * outside en-US, replaces control texts and the title with localized strings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;


namespace PMNumDataPrep
{
 /// <summary>
 /// Summary description for CFrmImportTemplate.
 /// </summary>
 public class CFrmImportTemplate : System.Windows.Forms.Form
 {
    /// <summary>
    /// Written only by btnOK_Click; after Cancel it keeps its previous value.
    /// </summary>
    public int iSelectedTemplateView;

    private CReservoirData RTData = null;     
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.RadioButton rbImportUserTemplate;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton rbImportStandardTemplate;

    private System.ComponentModel.Container components = null;

    private void InitializeComponent()
     {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFrmImportTemplate));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.rbImportUserTemplate = new System.Windows.Forms.RadioButton();
      this.rbImportStandardTemplate = new System.Windows.Forms.RadioButton();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.rbImportUserTemplate);
      this.groupBox1.Controls.Add(this.rbImportStandardTemplate);
      this.groupBox1.MaximumSize = new System.Drawing.Size(421, 67);
      this.groupBox1.MinimumSize = new System.Drawing.Size(421, 67);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      resources.ApplyResources(this.rbImportUserTemplate, "rbImportUserTemplate");
      this.rbImportUserTemplate.Name = "rbImportUserTemplate";
      this.rbImportUserTemplate.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.rbImportStandardTemplate, "rbImportStandardTemplate");
      this.rbImportStandardTemplate.Checked = true;
      this.rbImportStandardTemplate.Name = "rbImportStandardTemplate";
      this.rbImportStandardTemplate.TabStop = true;
      this.rbImportStandardTemplate.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.MaximumSize = new System.Drawing.Size(87, 27);
      this.btnOK.MinimumSize = new System.Drawing.Size(87, 27);
      this.btnOK.Name = "btnOK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.MaximumSize = new System.Drawing.Size(87, 27);
      this.btnCancel.MinimumSize = new System.Drawing.Size(87, 27);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CFrmImportTemplate";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.CFrmImportTemplate_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

     }

    public CFrmImportTemplate(CReservoirData RTData)
     {
      InitializeComponent();
      this.RTData = RTData;      
     }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
     {
      if (disposing)
       {
        if (components != null) 
         {
          components.Dispose();
         }
       }
      base.Dispose(disposing);
     }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
        Close ();
    }

    /// <summary>
    /// The two radio buttons share groupBox1, so at most one is checked, and the standard one
    /// starts checked.
    /// </summary>
    private void btnOK_Click(object sender, System.EventArgs e)
     {
      if (this.rbImportStandardTemplate.Checked)
      {
          iSelectedTemplateView = (int)PM_USER_TYPE.STANDARD;
      }
      else if (this.rbImportUserTemplate.Checked)
      {
          iSelectedTemplateView = (int)PM_USER_TYPE.USER;
      }

      //
      // reset it to the viewpoint xyz to (45,0,0)
      //
      RTData.dViewHeight = 0;
      // Besides the angle, height, zoom and pan are zeroed, well zoom goes to 1, and the GL view
      // type and hidden-line removal are reset, whichever template was picked.
      RTData.dViewZoom = 0;
      RTData.dWellZoom = 1;
      RTData.dViewAngle.x = 45;
      RTData.dViewAngle.z = 0;
      RTData.dViewAngle.y = 0;
      RTData.dPanUpDown = 0;
      RTData.dPanRightLeft = 0;
      RTData.iCsGLViewType = 0;
      RTData.bCsGLHiddenLineRemoval = false;

      Close ();
     }

    private void CFrmImportTemplate_Load(object sender, System.EventArgs e)
    {
        //
        //  set the dialog window's font to Calibri size 11
        //
        foreach (Control ctrl in this.Controls)
        {
            // Only direct children get the font; the radio buttons inherit it from groupBox1
            // because Font is an ambient property.
            ctrl.Font = new System.Drawing.Font("Calibri", 11);
        }

        CultureInfo cinfo = new CultureInfo("en-US");
        if (string.Compare(Thread.CurrentThread.CurrentCulture.DisplayName, cinfo.DisplayName) != 0)
        {
            foreach (Control ctrl in this.Controls)
            {
                CUnitConversion.LoadResourceString(ctrl, "CFrmImportTemplate", System.Reflection.Assembly.GetExecutingAssembly());
            }

            // A missing or empty localized title keeps the designer caption.
            if (!string.IsNullOrEmpty(CUnitConversion.szLoadString("CFrmImportTemplate.Text", "CFrmImportTemplate", System.Reflection.Assembly.GetExecutingAssembly())))
            {
                this.Text = CUnitConversion.szLoadString("CFrmImportTemplate.Text", "CFrmImportTemplate", System.Reflection.Assembly.GetExecutingAssembly());
            }
        }
    }
  }
}
