/*
 * Shows a fixed-size yes/no prompt whose message text comes from the caller. Clicking either
 * button sets DialogResult to Yes or No and closes the form, so a caller showing it modally reads
 * the answer from DialogResult. On load, each direct child control gets its font replaced. When
 * the thread's culture differs from en-US, control texts and the caption are reloaded through
 * CUnitConversion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Reflection;

namespace PMNumDataPrep
{
    /// <summary>
    /// Class used to ask user yes/no prompts when needed
    /// </summary>
    public class CFrmAskUser : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BTYes;
        private System.Windows.Forms.Button BTNo;
        private System.ComponentModel.Container components = null;

        public CFrmAskUser(String Msg)
        {
            InitializeComponent();

            // label1 is created in InitializeComponent, so the message can only be assigned after
            // that call.
            label1.Text = Msg;

        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here it stays null and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFrmAskUser));
            this.label1 = new System.Windows.Forms.Label();
            this.BTYes = new System.Windows.Forms.Button();
            this.BTNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.MaximumSize = new System.Drawing.Size(100, 17);
            this.label1.MinimumSize = new System.Drawing.Size(100, 17);
            this.label1.Name = "label1";
            // 
            // BTYes
            // 
            resources.ApplyResources(this.BTYes, "BTYes");
            this.BTYes.MaximumSize = new System.Drawing.Size(87, 27);
            this.BTYes.MinimumSize = new System.Drawing.Size(87, 27);
            this.BTYes.Name = "BTYes";
            this.BTYes.UseVisualStyleBackColor = true;
            this.BTYes.Click += new System.EventHandler(this.BTYes_Click);
            // 
            // BTNo
            // 
            resources.ApplyResources(this.BTNo, "BTNo");
            this.BTNo.MaximumSize = new System.Drawing.Size(87, 27);
            this.BTNo.MinimumSize = new System.Drawing.Size(87, 27);
            this.BTNo.Name = "BTNo";
            this.BTNo.UseVisualStyleBackColor = true;
            this.BTNo.Click += new System.EventHandler(this.BTNo_Click);
            // 
            // CFrmAskUser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.BTNo);
            this.Controls.Add(this.BTYes);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmAskUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CFrmAskUser_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Handles Yes button click event
        /// </summary>
        private void BTYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// Handles No button click event
        /// </summary>
        private void BTNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void CFrmAskUser_Load(object sender, EventArgs e)
        {
            // Only direct children of the form are visited; nested controls would keep their
            // resource fonts.
            foreach (Control ctl in Controls)
            {
                ctl.Font = new System.Drawing.Font("Calibri", 11);
            }

            CultureInfo enCulture = new System.Globalization.CultureInfo("en-US");
            // Display names are compared rather than culture codes; under fr-FR, for example, the
            // names differ and localized strings are loaded.
            if (String.Compare(Thread.CurrentThread.CurrentCulture.DisplayName, enCulture.DisplayName) != 0)
            {
                IEnumerator ControlsEnumerator;
                ControlsEnumerator = this.Controls.GetEnumerator();
                Control tempControl = null;
                while (ControlsEnumerator.MoveNext())
                {
                    tempControl = (Control)ControlsEnumerator.Current;
                    // Each control's localized text is looked up under the form name "CFrmAskUser"
                    // in this assembly.
                    CUnitConversion.LoadResourceString(tempControl, "CFrmAskUser", System.Reflection.Assembly.GetExecutingAssembly());
                }

                // The caption is replaced only when a non-empty localized string exists, so a
                // missing entry keeps the current title.
                if (!String.IsNullOrEmpty(CUnitConversion.szLoadString("CFrmAskUser.Text", "CFrmAskUser", System.Reflection.Assembly.GetExecutingAssembly())))
                    this.Text = CUnitConversion.szLoadString("CFrmAskUser.Text", "CFrmAskUser", System.Reflection.Assembly.GetExecutingAssembly());
            }
        }
    }
}
