/*
 * Starts the application by running LoginScreen as its main form on a single-threaded apartment
 * thread.
 */
using System;
using System.Windows.Forms;

namespace BulkDelete
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new LoginScreen());
        }
    }
}
