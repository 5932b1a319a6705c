/*
 * Starts the application's message loop on an lConnection form.
 */
using System;
using System.Windows.Forms;

namespace LR_USB
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new lConnection());
        }
    }
}
