/*
 * Main is a console test runner: it finds the test classes by name, calls each public static
 * method on the STA thread in turn, prints PASS or FAIL with the exception, and returns 1 if any
 * test failed. Ui holds what the tests share. Find reaches controls by name at any depth.
 * PumpUntil keeps the message loop running while waiting, so the form's events and timers go on.
 * Run and Download press the form's buttons and wait on the log. AssertFiles compares the XML
 * files written under a folder with the expected relative paths, after checking that each file
 * holds the UUID in its name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace FormTests
{
    // Runs every public static method of the test classes on this (UI) thread, one at a time.
    static class Runner
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for ActiveX controls such as WebBrowser
        /// and for the shell folder dialog, and every test runs on this thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            int passed = 0, failed = 0;
            // With no arguments every test runs; otherwise a test runs if any argument occurs in
            // its "Class.Method" name, so "V4Tests.Sent" picks both Sent tests of
            // DescargaMasivaV4Tests. Runner and Ui do not end in "Tests", so their methods are
            // never run as tests.
            var tests = typeof(Runner).Assembly.GetTypes().Where(t => t.Name.EndsWith("Tests"))
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Where(m => args.Length == 0 || args.Any(a => (m.DeclaringType.Name + "." + m.Name).Contains(a)));
            foreach (MethodInfo test in tests)
            {
                try
                {
                    // A failing test's exception reaches here wrapped in
                    // TargetInvocationException; any other exception from Invoke is not caught and
                    // ends the whole run.
                    test.Invoke(null, null);
                    passed++;
                    Console.WriteLine("PASS " + test.DeclaringType.Name + "." + test.Name);
                }
                catch (TargetInvocationException e)
                {
                    failed++;
                    Console.WriteLine("FAIL " + test.DeclaringType.Name + "." + test.Name + ": " + e.InnerException);
                }
            }
            Console.WriteLine("{0} passed, {1} failed", passed, failed);
            // The exit code is 0 only when no test failed.
            return failed == 0 ? 0 : 1;
        }
    }

    // What the tests share: the form's controls by name, pumping the UI, checking the files written.
    static class Ui
    {
        public static T Find<T>(Form form, string name) where T : Control
        {
            // The search includes nested containers; Single throws if no control or more than one
            // has the name, and the cast throws if the control is of another type.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void PumpUntil(Func<bool> done, int seconds, string what)
        {
            // The deadline uses local time, and the condition is tested before the deadline, so a
            // condition already true returns at once even with zero seconds.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Timed out waiting for " + what);
                }
                // DoEvents handles pending messages on this thread, which lets the form's
                // handlers, timers and browser callbacks run while the test waits; the 1 ms sleep
                // keeps the loop from spinning at full CPU.
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "cfdi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The trailing separator lets Files strip folder.Length and keep paths that start with
            // the RFC folder.
            return folder + "/";
        }

        // Chooses Recibidos or Emitidos and a period, downloads, closes the form and returns its log.
        public static string Run(Form form, bool received, Action<Form> period, int seconds = 900)
        {
            // Disposing the form at the end closes it, even when Download throws on timeout.
            using (form)
            {
                Find<RadioButton>(form, received ? "rbtReceived" : "rbtSended").Checked = true;
                period(form);
                return Download(form, seconds);
            }
        }

        /// <summary>
        /// The combos are matched by string; for example, Monthly(3, 4) selects "3" and "4".
        /// </summary>
        public static Action<Form> Monthly(int first, int last)
        {
            return form =>
            {
                Find<RadioButton>(form, "rbtMonth").Checked = true;
                Find<ComboBox>(form, "MesIni_txt").SelectedItem = first.ToString();
                Find<ComboBox>(form, "MesFin_txt").SelectedItem = last.ToString();
            };
        }

        public static Action<Form> Daily(int month, int first, int last)
        {
            return form =>
            {
                Find<RadioButton>(form, "rbtDay").Checked = true;
                Find<ComboBox>(form, "mes_txt").SelectedItem = month.ToString();
                Find<ComboBox>(form, "DiaIni_txt").SelectedItem = first.ToString();
                Find<ComboBox>(form, "DiaFin_txt").SelectedItem = last.ToString();
            };
        }

        // Jobs that both forms do alike; open(folder, ciec) gives the form ready to download.
        // DESCARGAR stops with the message and downloads nothing.
        public static void AssertStopsWith(Func<string, string, Form> open, string ciec, Action<Form> period, string message)
        {
            // The 60 second limit suits a download that is expected to stop at once; AssertFiles
            // with no expected paths demands that no XML file exists under the folder.
            string folder = NewFolder();
            string log = Run(open(folder, ciec), true, period, 60);
            Assert(log.Contains(message), "\"" + message + "\" in the log: " + log);
            AssertFiles(folder);
        }

        public static void AssertSecondDownloadKeepsTheFiles(Form form, string folder, Action<Form> period, int count)
        {
            using (form)
            {
                period(form);
                Download(form, 900);
                // The files are listed after the first download only, so count checks what that
                // download wrote and the timestamps are those before the second run.
                string[] files = Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories);
                var written = files.Select(File.GetLastWriteTimeUtc).ToArray();
                // Clearing the log makes the "ya existe" lines below come from the second download
                // alone; each must contain the path exactly as GetFiles returns it.
                Find<TextBox>(form, "txtLog").Clear();
                string log = Download(form, 900);
                Assert(files.Length == count && files.All(f => log.Contains("El archivo " + f + " ya existe.")), "each file to exist already: " + log);
                // Unchanged last-write times show that the second download did not rewrite the
                // files.
                Assert(files.Select(File.GetLastWriteTimeUtc).SequenceEqual(written), "the files to be kept");
            }
        }

        public static void AssertBrowseSetsTheDownloadPath(Form form)
        {
            using (form)
            {
                form.Show();
                string chosen = Browse(form);
                // The label is expected to hold the chosen folder followed by a backslash.
                Assert(Find<Label>(form, "lblDownloadPath").Text == chosen + "\\", "the chosen folder as the download path");
            }
        }

        // Presses "..." and, in the folder dialog, picks a new folder on the desktop and presses OK.
        public static string Browse(Form form)
        {
            // The folder is made on the desktop so that the tick handler finds it among the
            // children of the dialog tree's first node; its random name keeps it apart from other
            // folders.
            string chosen = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "cfdi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(chosen);
            // The browse click opens a modal dialog and does not return until the dialog closes;
            // this timer runs on the same thread inside the dialog's message loop and presses OK
            // once the new folder's node shows up.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Browse For Folder");
                // Until the dialog is open and its tree lists the folder, node stays null and the
                // timer keeps polling every 200 ms.
                TreeView tree = dialog == null ? null : dialog.Controls.OfType<TreeView>().Single();
                TreeNode node = tree == null ? null : tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == Path.GetFileName(chosen));
                if (node != null)
                {
                    timer.Stop();
                    tree.SelectedNode = node;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                }
            };
            timer.Start();
            Find<Button>(form, "btnBrowse").PerformClick();
            // The click has returned, so the dialog is closed; the folder is deleted, but the path
            // stays in the label for the caller to compare.
            timer.Dispose();
            Directory.Delete(chosen);
            return chosen;
        }

        // Presses DESCARGAR and pumps until the log shows the end of the process or stops on a message.
        public static string Download(Form form, int seconds)
        {
            TextBox log = Find<TextBox>(form, "txtLog");
            Find<Button>(form, "btnDownload").PerformClick();
            try
            {
                // The wait ends on "Proceso terminado.", a wrong CIEC, or any "Debe de ..."
                // validation message, so tests that expect an early stop do not wait out the
                // timeout.
                PumpUntil(() => log.Text.Contains("Proceso terminado.") || log.Text.Contains("Clave CIEC incorrecta") || log.Text.Contains("Debe de "), seconds, "the download to end");
            }
            catch (TimeoutException e)
            {
                // The log so far is added to the timeout message to show where the download
                // stalled.
                throw new TimeoutException(e.Message + "; log:\n" + log.Text);
            }
            return log.Text;
        }

        // The relative paths of the XML files under folder, each checked to hold the UUID its name ends with.
        public static string[] Files(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return new string[0];
            }
            return Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories).Select(file =>
            {
                // The third part of the name, split on '_', is the UUID: in
                // "AAA010101AAA_XYZ010101AB1_6A1B2C3D-0001-4000-8000-000000000001" it is
                // "6A1B2C3D-0001-4000-8000-000000000001". A name with fewer than two underscores
                // throws here.
                string uuid = Path.GetFileNameWithoutExtension(file).Split('_')[2];
                Assert(File.ReadAllText(file).Contains("UUID=\"" + uuid + "\""), file + " holds its UUID");
                // The folder prefix is cut off and backslashes become slashes, so the paths
                // compare with the expected ones on any platform; ordinal sorting gives a stable
                // order.
                return file.Substring(folder.Length).Replace('\\', '/');
            }).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        public static void Assert(bool condition, string what)
        {
            if (!condition)
            {
                throw new Exception("Expected: " + what);
            }
        }

        public static void AssertFiles(string folder, params string[] expected)
        {
            string[] actual = Files(folder);
            // The expected paths are sorted the same way, so their order in the call does not
            // matter; an exact sequence match fails on extra files as well as on missing ones.
            Assert(actual.SequenceEqual(expected.OrderBy(f => f, StringComparer.Ordinal)),
                "files\n  " + string.Join("\n  ", expected) + "\nbut were\n  " + string.Join("\n  ", actual));
        }
    }
}
