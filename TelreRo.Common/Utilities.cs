using System.Windows.Forms;

namespace TelreRo.Common
{
    public sealed class Utilities
    {
        private Utilities() { }

        /// <summary>
        /// Closes every window and ends the application's message loops.
        /// </summary>
        public static void ExitApplication()
        {
            Application.Exit();
        }
    }
}
