using System;
using System.Windows.Forms;

namespace DescargaMasiva
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new frmDownloadCfdi());
        }
    }
}
