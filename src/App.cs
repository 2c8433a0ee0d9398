using System;
using System.Windows;

namespace Shisen
{
    /// <summary>
    /// The start: MainWindow has no XAML, so it is created here and run as the main window.
    /// </summary>
    public static class App
    {
        [STAThread]
        public static void Main()
        {
            new Application().Run(new MainWindow());
        }
    }
}
