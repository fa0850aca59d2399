/*
 * Shows help in a fixed 962 by 962-wide window: the constructor builds one WebBrowser that fills
 * the form, and SetHelpFilePath then tells it what to load. Callers create the form, call
 * SetHelpFilePath, show it and dispose it afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PMNumDataPrep
{
    public class CFrmHelp : Form
    {
        private WebBrowser objWebBrowser;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Constructor
        /// </summary>
        public CFrmHelp()
        {
            // An OutOfMemoryException goes to the program-termination signal rather than being
            // shown as an ordinary error, while any other exception is only reported, leaving the
            // form partly built.
            try
            {
                InitializeComponent();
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
        /// This function set the hlp file path to the Web Browser control 
        /// to naviagate from within this windo
        /// </summary>
        /// <param name="strHelpPath"></param>
        public void SetHelpFilePath(string strHelpPath)
        {
            try
            {
                // Navigation errors are reported through CExceptionHandler instead of reaching the
                // caller, so the caller gets no exception and still goes on to show the form.
                objWebBrowser.Navigate(strHelpPath);
            }
            catch (Exception ex)
            {
                CExceptionHandler.ShowErrors(ex);
            }
        }

        private void InitializeComponent()
        {
            this.objWebBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();

            this.objWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.objWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.objWebBrowser.Name = "objWebBrowser";
            this.objWebBrowser.Size = new System.Drawing.Size(962, 712);
            this.objWebBrowser.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(962, 712);
            this.Controls.Add(this.objWebBrowser);
            this.Name = "CFrmHelp";
            this.ShowIcon = false;
            this.Text = "PanMesh Data Prep help";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
