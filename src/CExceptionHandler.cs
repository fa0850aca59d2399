using System;
using System.Windows.Forms;

namespace PMNumDataPrep
{
    /// <summary>
    /// Shows the user an error caught in a dialog
    /// </summary>
    public static class CExceptionHandler
    {
        /// <summary>
        /// Only the message is shown; the stack trace and any inner exception are dropped.
        /// </summary>
        public static void ShowErrors(Exception ex)
        {
            MessageBox.Show(ex.Message, "PanMesh Data Prep", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
