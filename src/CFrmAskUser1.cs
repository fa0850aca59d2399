/*
 * A fixed-size dialog with a help button and no minimize box, maximize box, icon or taskbar entry,
 * whose layout comes from its resource file. On load it sets an 11-point Calibri font on each
 * control in its Controls collection. When the thread culture's display name differs from that of
 * en-US, it also replaces control texts and the caption with localized strings fetched through
 * CUnitConversion.
 */
namespace PMNumDataPrep
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    public class CFrmAskUser1 : Form
    {
        private System.ComponentModel.Container components;
        public CFrmAskUser1()
        {
            try
            {
                InitializeComponent();
            }
            catch
            {
                // If InitializeComponent throws, the partly built form is disposed before the
                // exception is rethrown, so its resources are not left behind.
                base.Dispose(true);
                throw;
            }
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = null;
            resources = new System.ComponentModel.ComponentResourceManager(typeof(CFrmAskUser1));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFrmAskUser1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CFrmAskUser1_Load);
            this.ResumeLayout(false);
        }
        private void CFrmAskUser1_Load(object sender, EventArgs e)
        {
            IEnumerator en = null;
            System.Globalization.CultureInfo cultureEn = null;
            Control control;
            System.Globalization.CultureInfo currCulture = null;
            en = this.Controls.GetEnumerator();
            while (en.MoveNext())
            {
                control = (Control)en.Current;
                control.Font = new Font("Calibri", 11);
            }
            cultureEn = new System.Globalization.CultureInfo("en-US");
            currCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            if (string.Compare(currCulture.DisplayName, cultureEn.DisplayName) != 0)
            {
                en = this.Controls.GetEnumerator();
                while (en.MoveNext())
                {
                    control = (Control)en.Current;
                    CUnitConversion.LoadResourceString(control, this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                }
                // The caption is replaced only when a non-empty string is found under the key
                // "<type name>.Text", so the caption from the resource file stays otherwise; the
                // same lookup runs a second time to assign it.
                if (!string.IsNullOrEmpty(CUnitConversion.szLoadString(this.GetType().Name + ".Text", this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly())))
                {
                    this.Text = CUnitConversion.szLoadString(this.GetType().Name + ".Text", this.GetType().Name, System.Reflection.Assembly.GetExecutingAssembly());
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
