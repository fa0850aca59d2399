/*
 * Disposes the main form's component container, when there is one, on explicit disposal, and
 * passes both paths on to the base Form; the finally block makes base disposal run even if the
 * container throws.
 */
namespace PMNumDataPrep
{
    using System.Windows.Forms;
    using PanSysData;
    public partial class CFrmMain : Form
    {
        protected override void  Dispose(bool disposing)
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
