/*
 * Starts the application on an STA thread with visual styles and GDI-based default text rendering,
 * then runs the YongHuXinXi_Search form until it closes.
 */
using System;
using System.Windows.Forms;

namespace belrera_winform_dll
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new YongHuXinXi_Search());
        }
    }
}
