using System.Windows.Forms;
using DescargaMasiva;
using static FormTests.Ui;

namespace FormTests
{
    // The DownloadCFDI form (src/DescargaMasiva) against the SAT stand-in, account XYZ010101AB1.
    public static class DescargaMasivaTests
    {
        const string Rfc = "XYZ010101AB1";

        static DownloadCFDI Open(string folder, string ciec)
        {
            var form = new DownloadCFDI();
            form.Show();
            WebBrowser captcha = Find<WebBrowser>(form, "webBrowser1");
            PumpUntil(() => captcha.Document != null, 30, "the captcha");
            Find<ComboBox>(form, "cmbAccount").SelectedItem = Rfc;
            Find<TextBox>(form, "txtPassword").Text = ciec;
            Find<TextBox>(form, "txtCaptcha").Text = "ABC123";
            Find<ComboBox>(form, "cmbYear").SelectedItem = 2025;
            Find<Label>(form, "lblDownloadPath").Text = folder;
            return form;
        }

        public static void ReceivedByMonthSavesEachCfdiOfTheMonthsByDateAndByEmisor()
        {
            string folder = NewFolder();
            using (DownloadCFDI form = Open(folder, "ClaveXYZ1"))
            {
                Find<ComboBox>(form, "MesIni_txt").SelectedItem = "3";
                Find<ComboBox>(form, "MesFin_txt").SelectedItem = "4";
                string log = Download(form, 600);
                Assert(log.Contains("Autentificado correctamente"), "the log to show the login: " + log);
            }
            AssertFiles(folder,
                Rfc + "/Received/2025/03/10/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0001-4000-8000-000000000001.xml",
                Rfc + "/Received/2025/03/11/BBB020202BB2_XYZ010101AB1_6A1B2C3D-0002-4000-8000-000000000002.xml",
                Rfc + "/Received/2025/04/05/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0003-4000-8000-000000000003.xml",
                Rfc + "/Received/AAA010101AAA/2025/03/10/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0001-4000-8000-000000000001.xml",
                Rfc + "/Received/BBB020202BB2/2025/03/11/BBB020202BB2_XYZ010101AB1_6A1B2C3D-0002-4000-8000-000000000002.xml",
                Rfc + "/Received/AAA010101AAA/2025/04/05/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0003-4000-8000-000000000003.xml");
        }
    }
}
