/*
 * Lets the user type new extents for the reservoir model: maximum X and Y dimension and thickness
 * at the wellbore. It rescales the model in C2DCalculation by the ratio of the new value to the
 * current one. Load localizes the form and calls RetrieveValues, which fills the boxes from the
 * model and then clears the three change flags that the TextChanged handlers set. OK acts only on
 * flagged fields, scaling X, then Y, then thickness. If anything was scaled it saves the model,
 * zooms to extents, repaints and refreshes the node/layer form when one was given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Resources;
using PMNumDataPrep;

namespace PMNumDataPrep
{
 public class CFrmModelScale : System.Windows.Forms.Form
 {
    /// <summary>
    /// Must be non-null before the form loads, since RetrieveValues and the OK handler read from
    /// it.
    /// </summary>
    public C2DCalculation objC2DCalculation = null;
    public CFrmNodeLayerConfig objCFrmNodeLayerConfig = null;

    /// <summary>
    /// Set by the matching TextChanged handler on any edit, even one that restores the original
    /// text; cleared by RetrieveValues.
    /// </summary>
    public bool bXChanged;
    public bool bYChanged;   
    public bool bThicknessChanged;
    
    #region private variable
    private System.Windows.Forms.Button btn_OK;
    private System.Windows.Forms.Button btn_Cancel;

    private System.Windows.Forms.TextBox txtMax_X;
    private System.Windows.Forms.TextBox txtMax_Y;
    private System.Windows.Forms.TextBox txtMax_Thickness;

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label lbScaleUnitThickness;
    private System.Windows.Forms.Label lbScaleUnitY;
    private System.Windows.Forms.Label lbScaleUnitX;
      
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    #endregion

    public CFrmModelScale(C2DCalculation objC2DCalculation, CFrmNodeLayerConfig objCFrmNodeLayerConfig)
     {
      InitializeComponent();
      this.objC2DCalculation = objC2DCalculation;      
      this.objCFrmNodeLayerConfig = objCFrmNodeLayerConfig;
      
      bXChanged = false;
      bYChanged = false;    
      bThicknessChanged = false;
     }

    /// <summary>
    /// Leaves objC2DCalculation and objCFrmNodeLayerConfig null, so they have to be assigned
    /// through the public fields before the form is loaded.
    /// </summary>
    public CFrmModelScale()
    {
        InitializeComponent();      

        bXChanged = false;
        bYChanged = false;
        bThicknessChanged = false;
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

      #region Windows Form Designer generated code
      /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
     {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFrmModelScale));
      this.btn_OK = new System.Windows.Forms.Button();
      this.btn_Cancel = new System.Windows.Forms.Button();
      this.txtMax_X = new System.Windows.Forms.TextBox();
      this.txtMax_Y = new System.Windows.Forms.TextBox();
      this.txtMax_Thickness = new System.Windows.Forms.TextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lbScaleUnitThickness = new System.Windows.Forms.Label();
      this.lbScaleUnitY = new System.Windows.Forms.Label();
      this.lbScaleUnitX = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      resources.ApplyResources(label1, "label1");
      label1.MaximumSize = new System.Drawing.Size(150, 17);
      label1.MinimumSize = new System.Drawing.Size(150, 17);
      label1.Name = "label1";
      label1.Click += new System.EventHandler(this.label1_Click);
      resources.ApplyResources(label2, "label2");
      label2.MaximumSize = new System.Drawing.Size(150, 17);
      label2.MinimumSize = new System.Drawing.Size(150, 17);
      label2.Name = "label2";
      resources.ApplyResources(label3, "label3");
      label3.MaximumSize = new System.Drawing.Size(150, 17);
      label3.MinimumSize = new System.Drawing.Size(150, 17);
      label3.Name = "label3";
      resources.ApplyResources(this.btn_OK, "btn_OK");
      this.btn_OK.MaximumSize = new System.Drawing.Size(87, 27);
      this.btn_OK.MinimumSize = new System.Drawing.Size(87, 27);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.UseVisualStyleBackColor = true;
      this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
      resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
      this.btn_Cancel.MaximumSize = new System.Drawing.Size(87, 27);
      this.btn_Cancel.MinimumSize = new System.Drawing.Size(87, 27);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.UseVisualStyleBackColor = true;
      this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
      resources.ApplyResources(this.txtMax_X, "txtMax_X");
      this.txtMax_X.Name = "txtMax_X";
      this.txtMax_X.TextChanged += new System.EventHandler(this.txtMax_X_TextChanged);
      resources.ApplyResources(this.txtMax_Y, "txtMax_Y");
      this.txtMax_Y.Name = "txtMax_Y";
      this.txtMax_Y.TextChanged += new System.EventHandler(this.txtMax_Y_TextChanged);
      resources.ApplyResources(this.txtMax_Thickness, "txtMax_Thickness");
      this.txtMax_Thickness.Name = "txtMax_Thickness";
      this.txtMax_Thickness.TextChanged += new System.EventHandler(this.txtMax_Thickness_TextChanged);
      this.groupBox1.Controls.Add(this.lbScaleUnitThickness);
      this.groupBox1.Controls.Add(this.lbScaleUnitY);
      this.groupBox1.Controls.Add(this.lbScaleUnitX);
      this.groupBox1.Controls.Add(label3);
      this.groupBox1.Controls.Add(label2);
      this.groupBox1.Controls.Add(label1);
      this.groupBox1.Controls.Add(this.txtMax_Thickness);
      this.groupBox1.Controls.Add(this.txtMax_Y);
      this.groupBox1.Controls.Add(this.txtMax_X);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      resources.ApplyResources(this.lbScaleUnitThickness, "lbScaleUnitThickness");
      this.lbScaleUnitThickness.MaximumSize = new System.Drawing.Size(35, 17);
      this.lbScaleUnitThickness.MinimumSize = new System.Drawing.Size(35, 17);
      this.lbScaleUnitThickness.Name = "lbScaleUnitThickness";
      resources.ApplyResources(this.lbScaleUnitY, "lbScaleUnitY");
      this.lbScaleUnitY.MaximumSize = new System.Drawing.Size(35, 17);
      this.lbScaleUnitY.MinimumSize = new System.Drawing.Size(35, 17);
      this.lbScaleUnitY.Name = "lbScaleUnitY";
      resources.ApplyResources(this.lbScaleUnitX, "lbScaleUnitX");
      this.lbScaleUnitX.MaximumSize = new System.Drawing.Size(35, 17);
      this.lbScaleUnitX.MinimumSize = new System.Drawing.Size(35, 17);
      this.lbScaleUnitX.Name = "lbScaleUnitX";
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.btn_Cancel);
      this.Controls.Add(this.btn_OK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CFrmModelScale";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Load += new System.EventHandler(this.CFrmModelScale_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

     }
    #endregion

    private void txt_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
     {
      if (e.KeyCode == System.Windows.Forms.Keys.Return)  
       {
        btn_OK.PerformClick();
       }
     }

    // Okay button - validate and store input values
    private void btn_OK_Click(object sender, System.EventArgs e)
     {

        double dScaleFactor;
        bool bDoUpdate = false;
        double dCurrentValue, dInputValue;
        ResourceManager temprm = null;

        // Example: a current X extent of 1000 and a typed 1500 give a factor of 1.5, applied
        // around the well. A zero or negative value on either side is skipped without a message,
        // which also avoids dividing by zero.
        if (bXChanged)
        {
            dInputValue = CUnitConversion.fGetDialogValue(txtMax_X, (int)PM_PARAMETER.DISTANCE);
            dCurrentValue = objC2DCalculation.GetMaxReservoirXDimension();

            if ((dInputValue > 0) && (dCurrentValue > 0))
            {
                dScaleFactor = dInputValue / dCurrentValue;
                objC2DCalculation.ScaleReservoirXDimensionAroundWell(dScaleFactor);
                bDoUpdate = true;
            }
        }

        if (bYChanged)
        {
            dInputValue = CUnitConversion.fGetDialogValue(txtMax_Y, (int)PM_PARAMETER.DISTANCE);
            dCurrentValue = objC2DCalculation.GetMaxReservoirYDimension();

            if ((dInputValue > 0) && (dCurrentValue > 0))
            {
                dScaleFactor = dInputValue / dCurrentValue;
                objC2DCalculation.ScaleReservoirYDimensionAroundWell (dScaleFactor);
                bDoUpdate = true;
            }
        }
        // Thickness is checked against the node selection at OK time. Unless the selected-node
        // count equals PM_SELECTED_NODES.TRIANGLE, the ST_NO_SCALE_THICKNESS message is shown and
        // thickness is not scaled, while X and Y changes above still apply.
        if (bThicknessChanged )
        {
            if (objC2DCalculation.GetNumberOfSelectedNodes() != (int) PM_SELECTED_NODES.TRIANGLE )
            {
                temprm = new ResourceManager("PMNumDataPrep.WinFormStrings", System.Reflection.Assembly.GetExecutingAssembly());
                MessageBox.Show(temprm.GetString ("ST_NO_SCALE_THICKNESS"));
            }
            else
            {
                dInputValue = CUnitConversion.fGetDialogValue(txtMax_Thickness, (int)PM_PARAMETER.DISTANCE);
                dCurrentValue = objC2DCalculation.DetermineThicknessAtWellbore();

                if ((dInputValue > 0) && (dCurrentValue > 0))
                {
                    dScaleFactor = dInputValue / dCurrentValue;
                    objC2DCalculation.ScaleReservoirThickness(dScaleFactor);
                    bDoUpdate = true;
                }                
            }
        }

        // Save, zoom and repaint run once after all scaling, not once per dimension.
        if (bDoUpdate)
        {
            objC2DCalculation.SaveCurrentModel();
            objC2DCalculation.ZoomExtents();
            objC2DCalculation.DoPaint();            
      
            // Null when the parameterless constructor was used or the caller passed none.
            if (objCFrmNodeLayerConfig != null)
            {
                objCFrmNodeLayerConfig.Update(true, 0, 0);
            }
        }

        this.Close ();
     }

    void btn_Cancel_Click(object sender, System.EventArgs e)
     {
      Close ();
     }

    /// <summary>
    /// Each DisplayParameterValue call writes the box text and unit label, which fires TextChanged,
    /// so the flags are cleared last. Clearing them earlier would make OK rescale dimensions the
    /// user never touched.
    /// </summary>
    public void RetrieveValues()
     {
      CUnitConversion.DisplayParameterValue((int)PM_PARAMETER.DISTANCE, txtMax_X, lbScaleUnitX, objC2DCalculation.GetMaxReservoirXDimension());
      CUnitConversion.DisplayParameterValue((int)PM_PARAMETER.DISTANCE, txtMax_Y, lbScaleUnitY, objC2DCalculation.GetMaxReservoirYDimension());

      if ( objC2DCalculation.GetNumberOfSelectedNodes() != (int)PM_SELECTED_NODES.TRIANGLE )
      {
          // Setting this text raises TextChanged too; the box is disabled so it cannot be edited,
          // and the flag reset below removes the change mark.
          txtMax_Thickness.Text = "Unknown";
          txtMax_Thickness.Enabled = false;
      }
      else
      {
          CUnitConversion.DisplayParameterValue((int)PM_PARAMETER.DISTANCE, txtMax_Thickness,lbScaleUnitThickness , objC2DCalculation.DetermineThicknessAtWellbore());
          txtMax_Thickness.Enabled = true;
      }

      this.bXChanged = false;
      this.bYChanged = false;
      this.bThicknessChanged = false;
     }

    private void CFrmModelScale_Load(object sender, System.EventArgs e)
    {
        //
        //  set the dialog window's font to Calibri size 11
        //
        foreach (Control ctrl in this.Controls)
        {
            ctrl.Font = new System.Drawing.Font("Calibri", 11);
        }

        CultureInfo cinfo = new CultureInfo("en-US");
        if (string.Compare(Thread.CurrentThread.CurrentCulture.DisplayName, cinfo.DisplayName) != 0)
        {
            foreach (Control ctrl in this.Controls)
            {
                CUnitConversion.LoadResourceString(ctrl, "CFrmModelScale", System.Reflection.Assembly.GetExecutingAssembly());
            }

            if (!string.IsNullOrEmpty(CUnitConversion.szLoadString("CFrmModelScale.Text", "CFrmModelScale", System.Reflection.Assembly.GetExecutingAssembly())))
            {
                this.Text = CUnitConversion.szLoadString("CFrmModelScale.Text", "CFrmModelScale", System.Reflection.Assembly.GetExecutingAssembly());
            }
        }

        // Runs after localization so the model values are written last and the change flags start
        // cleared.
        RetrieveValues();
    }

    private void txtMax_X_TextChanged(object sender, System.EventArgs e)
    {
        bXChanged = true;
    }

    private void txtMax_Y_TextChanged(object sender, System.EventArgs e)
    {
        bYChanged = true;
    }

    private void txtMax_Thickness_TextChanged(object sender, System.EventArgs e)
    {
        bThicknessChanged = true;
    }

    private void label1_Click(object sender, EventArgs e)
    {

    }
 }
}
