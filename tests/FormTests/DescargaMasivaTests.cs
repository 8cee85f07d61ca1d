/*
 * Drives the DownloadCFDI form only through its controls, found by name. Open shows the form,
 * waits for the captcha browser, and fills the account, CIEC, captcha text, year and download
 * folder. Each test then uses the helpers in Runner.cs to choose received or sent CFDIs and a
 * period, press DESCARGAR, and check either the XML files written or the message that stopped the
 * download. The expected paths show that each received CFDI is saved twice, once by date and once
 * under its emisor's RFC and then by date, while sent ones go under Sended by date only.
 */
using System.Linq;
using System.Windows.Forms;
using DescargaMasiva;
using static FormTests.Ui;

namespace FormTests
{
    // The DownloadCFDI form (src/DescargaMasiva) against the SAT stand-in, account XYZ010101AB1.
    public static class DescargaMasivaTests
    {
        const string Rfc = "XYZ010101AB1";
        const string Ciec = "ClaveXYZ1";

        /// <summary>
        /// The form is shown before the fields are filled, and the fill waits up to 30 seconds for
        /// the captcha WebBrowser to have a Document; a timeout there fails the test before any
        /// field is set.
        /// </summary>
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

        /// <summary>
        /// March and April hold three received CFDIs, and each appears twice, so six files are
        /// expected; the relative paths start with the RFC because NewFolder's path ends in a
        /// separator.
        /// </summary>
        public static void ReceivedByMonthSavesEachCfdiOfTheMonthsByDateAndByEmisor()
        {
            string folder = NewFolder();
            string log = Run(Open(folder, Ciec), true, Monthly(3, 4));
            Assert(log.Contains("Usuario XYZ010101AB1 Autentificado correctamente."), "the log to show the login: " + log);
            AssertFiles(folder,
                Rfc + "/Received/2025/03/10/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0001-4000-8000-000000000001.xml",
                Rfc + "/Received/2025/03/11/BBB020202BB2_XYZ010101AB1_6A1B2C3D-0002-4000-8000-000000000002.xml",
                Rfc + "/Received/2025/04/05/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0003-4000-8000-000000000003.xml",
                Rfc + "/Received/AAA010101AAA/2025/03/10/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0001-4000-8000-000000000001.xml",
                Rfc + "/Received/BBB020202BB2/2025/03/11/BBB020202BB2_XYZ010101AB1_6A1B2C3D-0002-4000-8000-000000000002.xml",
                Rfc + "/Received/AAA010101AAA/2025/04/05/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0003-4000-8000-000000000003.xml");
        }

        /// <summary>
        /// Days 10 to 11 of March keep the first two CFDIs and drop the April 5 one that the
        /// monthly test above also saves.
        /// </summary>
        public static void ReceivedByDaySavesOnlyThoseDays()
        {
            string folder = NewFolder();
            Run(Open(folder, Ciec), true, Daily(3, 10, 11));
            AssertFiles(folder,
                Rfc + "/Received/2025/03/10/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0001-4000-8000-000000000001.xml",
                Rfc + "/Received/2025/03/11/BBB020202BB2_XYZ010101AB1_6A1B2C3D-0002-4000-8000-000000000002.xml",
                Rfc + "/Received/AAA010101AAA/2025/03/10/AAA010101AAA_XYZ010101AB1_6A1B2C3D-0001-4000-8000-000000000001.xml",
                Rfc + "/Received/BBB020202BB2/2025/03/11/BBB020202BB2_XYZ010101AB1_6A1B2C3D-0002-4000-8000-000000000002.xml");
        }

        /// <summary>
        /// Sent CFDIs are expected only by date, with no second copy under the receptor's RFC.
        /// </summary>
        public static void SentByMonthSavesUnderSended()
        {
            string folder = NewFolder();
            Run(Open(folder, Ciec), false, Monthly(3, 3));
            AssertFiles(folder,
                Rfc + "/Sended/2025/03/10/XYZ010101AB1_AAA010101AAA_6A1B2C3D-0005-4000-8000-000000000005.xml",
                Rfc + "/Sended/2025/03/12/XYZ010101AB1_CCC030303CC3_6A1B2C3D-0006-4000-8000-000000000006.xml");
        }

        public static void SentByDaySavesOnlyThatDay()
        {
            string folder = NewFolder();
            Run(Open(folder, Ciec), false, Daily(3, 12, 12));
            AssertFiles(folder,
                Rfc + "/Sended/2025/03/12/XYZ010101AB1_CCC030303CC3_6A1B2C3D-0006-4000-8000-000000000006.xml");
        }

        /// <summary>
        /// A CIEC of a single space must count as empty, and no XML file may be written.
        /// </summary>
        public static void EmptyCiecAsksForItAndDownloadsNothing()
        {
            AssertStopsWith(Open, " ", Monthly(3, 4), "Debe de proporcionar la contraseña CIEC.");
        }

        // The right CIEC with reserved characters after it: the login must not cut it.
        public static void WrongCiecIsReported()
        {
            AssertStopsWith(Open, Ciec + "&2", Monthly(3, 4), "Clave CIEC incorrecta, favor de verificar RFC y Clave.");
        }

        public static void MonthlyWithoutMonthsAsksForThem()
        {
            // The empty period action leaves the month and day choices as the form sets them, so
            // no start or end month is chosen.
            AssertStopsWith(Open, Ciec, form => { }, "Debe de seleccionar el mes inicial y final.");
        }

        public static void SecondDownloadKeepsTheFiles()
        {
            string folder = NewFolder();
            // April 5 has one received CFDI, saved by date and by emisor, which gives the count of
            // 2.
            AssertSecondDownloadKeepsTheFiles(Open(folder, Ciec), folder, Daily(4, 5, 5), 2);
        }

        public static void BrowseSetsTheDownloadPath()
        {
            // Passed unshown; the helper shows the form itself.
            AssertBrowseSetsTheDownloadPath(new DownloadCFDI());
        }

        public static void CleanEmptiesTheFieldsAndCloseClosesTheForm()
        {
            // With an empty CIEC, DESCARGAR stops on a "Debe de" message, so the log and the other
            // fields hold text for the clean button to clear.
            DownloadCFDI form = Open(NewFolder(), "");
            Download(form, 30);
            Find<Button>(form, "btnClean").PerformClick();
            // The year is a DropDownList: setting its Text to "" keeps the chosen year, as the code has it.
            string[] fields = { "cmbAccount", "txtPassword", "txtCaptcha", "lblDownloadPath", "MesIni_txt", "MesFin_txt", "lblStatus", "txtLog" };
            // The Text of each control is read through the base Control type, so a label, a combo
            // and text boxes are checked alike; lblStatus and txtLog must be empty too.
            string[] filled = fields.Where(name => Find<Control>(form, name).Text != "").ToArray();
            Assert(filled.Length == 0, "every field to be empty, not " + string.Join(", ", filled));
            Find<Button>(form, "btnClose").PerformClick();
            // Clicking close must dispose the form, not just hide it.
            Assert(form.IsDisposed, "the form to be closed");
        }
    }
}
