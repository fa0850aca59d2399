using System;
using System.Windows.Forms;

namespace PMNumDataPrep
{
    /// <summary>
    /// Raised when an error leaves the program unable to go on (out of memory)
    /// </summary>
    public static class PerformGlobalSignaling
    {
        public static void OnProgramTerminatingEvent(Exception ex, char cSignal)
        {
            CExceptionHandler.ShowErrors(ex);
            // Exit returns here, and the forms close and the message loops end afterward.
            Application.Exit();
        }
    }
}
