/*
 * Tests the frmDownloadCfdi form with the same helpers and cases as the DownloadCFDI tests,
 * against a different account. Open fills only the CIEC, the year and the download folder: unlike
 * the other form, it neither selects an account, types a captcha nor waits for a browser document.
 * Expected files follow the same layout: received CFDIs are saved by date and again under the
 * emisor's RFC, and sent CFDIs only under Sended by date.
 */
using System.Windows.Forms;
using DescargaMasiva;
using static FormTests.Ui;

namespace FormTests
{
    // The frmDownloadCfdi form (src/Descarga_Masiva_CFDi_v4.0) against the SAT stand-in, account AAA010101AAA.
    public static class DescargaMasivaV4Tests
    {
        const string Rfc = "AAA010101AAA";
        const string Ciec = "ClaveAAA1";

        /// <summary>
        /// The form is shown first so its controls exist, then filled; the RFC in the expected
        /// paths and log comes from the form, not from a field set here.
        /// </summary>
        static frmDownloadCfdi Open(string folder, string ciec)
        {
            var form = new frmDownloadCfdi();
            form.Show();
            Find<TextBox>(form, "txtPassword").Text = ciec;
            Find<ComboBox>(form, "cmbYear").SelectedItem = 2025;
            Find<Label>(form, "lblDownloadPath").Text = folder;
            return form;
        }

        public static void ReceivedByMonthSavesEachCfdiOfTheMonthsByDateAndByEmisor()
        {
            string folder = NewFolder();
            // The timeout is 60 seconds instead of Run's default of 900.
            string log = Run(Open(folder, Ciec), true, Monthly(3, 4), 60);
            Assert(log.Contains("Usuario AAA010101AAA Autentificado correctamente."), "the log to show the login: " + log);
            AssertFiles(folder,
                Rfc + "/Received/2025/03/10/XYZ010101AB1_AAA010101AAA_6A1B2C3D-0005-4000-8000-000000000005.xml",
                Rfc + "/Received/2025/03/11/CCC030303CC3_AAA010101AAA_6A1B2C3D-0008-4000-8000-000000000008.xml",
                Rfc + "/Received/2025/04/18/BBB020202BB2_AAA010101AAA_6A1B2C3D-0009-4000-8000-000000000009.xml",
                Rfc + "/Received/XYZ010101AB1/2025/03/10/XYZ010101AB1_AAA010101AAA_6A1B2C3D-0005-4000-8000-000000000005.xml",
                Rfc + "/Received/CCC030303CC3/2025/03/11/CCC030303CC3_AAA010101AAA_6A1B2C3D-0008-4000-8000-000000000008.xml",
                Rfc + "/Received/BBB020202BB2/2025/04/18/BBB020202BB2_AAA010101AAA_6A1B2C3D-0009-4000-8000-000000000009.xml");
        }

        public static void ReceivedByDaySavesOnlyThoseDays()
        {
            string folder = NewFolder();
            // Of the received CFDIs of March, only the one of the 11th falls in days 11 to 12, so
            // one CFDI and its copy under the emisor are expected.
            Run(Open(folder, Ciec), true, Daily(3, 11, 12));
            AssertFiles(folder,
                Rfc + "/Received/2025/03/11/CCC030303CC3_AAA010101AAA_6A1B2C3D-0008-4000-8000-000000000008.xml",
                Rfc + "/Received/CCC030303CC3/2025/03/11/CCC030303CC3_AAA010101AAA_6A1B2C3D-0008-4000-8000-000000000008.xml");
        }

        public static void SentByMonthSavesUnderSended()
        {
            string folder = NewFolder();
            // March and April give three sent CFDIs, two in March and one in April, each saved
            // once.
            Run(Open(folder, Ciec), false, Monthly(3, 4));
            AssertFiles(folder,
                Rfc + "/Sended/2025/03/10/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0001-4000-8000-000000000001.xml",
                Rfc + "/Sended/2025/03/13/AAA010101AAA_BBB020202BB2_6A1B2C3D-0010-4000-8000-000000000010.xml",
                Rfc + "/Sended/2025/04/05/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0003-4000-8000-000000000003.xml");
        }

        // April has no day 31: the days end with the month.
        public static void SentByDaySavesOnlyThoseDays()
        {
            string folder = NewFolder();
            // Only the April 5 CFDI falls in the range.
            Run(Open(folder, Ciec), false, Daily(4, 5, 31));
            AssertFiles(folder,
                Rfc + "/Sended/2025/04/05/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0003-4000-8000-000000000003.xml");
        }

        public static void EmptyCiecAsksForItAndDownloadsNothing()
        {
            // A lone space must be taken as no CIEC at all.
            AssertStopsWith(Open, " ", Monthly(3, 4), "Debe de proporcionar la contraseña CIEC.");
        }

        // The right CIEC with reserved characters after it: the login must not cut it.
        public static void WrongCiecIsReported()
        {
            AssertStopsWith(Open, Ciec + "&2", Monthly(3, 4), "Clave CIEC incorrecta, favor de verificar RFC y Clave.");
        }

        public static void MonthlyWithoutMonthsAsksForThem()
        {
            // No period is chosen, so the form must ask for the months instead of downloading.
            AssertStopsWith(Open, Ciec, form => { }, "Debe de seleccionar el mes inicial y final.");
        }

        public static void SecondDownloadKeepsTheFiles()
        {
            string folder = NewFolder();
            // The helper does not choose received or sent; the count of 4 matches the two received
            // CFDIs of March above, each saved twice.
            AssertSecondDownloadKeepsTheFiles(Open(folder, Ciec), folder, Monthly(3, 3), 4);
        }

        public static void BrowseSetsTheDownloadPath()
        {
            // The form is created without Open, so no CIEC or folder is set before browsing.
            AssertBrowseSetsTheDownloadPath(new frmDownloadCfdi());
        }
    }
}
