/*
 * Automates the tax portal inside a hidden WebBrowser to download CFDI XML files into a dated
 * folder tree. The Download button validates the form and calls Authenticate, which navigates the
 * hidden browser to the login endpoint; every later step runs in wbSAT_DocumentCompleted, which
 * branches on the address the browser has reached. On a query page it loops over the chosen months
 * or days, and the Get*Documents methods fill the page's filter controls, press search and spin on
 * Application.DoEvents until the page settles. ProcessResult then scrapes each result row and
 * DownloadFile saves the XML, after which FinishSession logs out. _currentUrl is shared between
 * handler runs so that a query page is not processed twice in a row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;

namespace DescargaMasiva
{
    public partial class DownloadCFDI : Form
    {
        /// <summary>
        /// Address the hidden browser was on when the previous DocumentCompleted run finished; it
        /// is compared with the current address so that a query page is processed only on first
        /// arrival.
        /// </summary>
        string _currentUrl;
        /// <summary>
        /// When true and received documents are chosen, ProcessResult saves a second copy of each
        /// XML under an extra folder taken from the row's second field; Load sets it to true.
        /// </summary>
        bool _supplierStructure;

        #region Inicializar

        /// <summary>
        /// Browser that performs the login, queries and logout; it is created in Load and is not
        /// added to the form's controls, so it is never shown.
        /// </summary>
        WebBrowser _wbSat;

        public DownloadCFDI()
        {
            this.InitializeComponent();
            // Masks the CIEC password as it is typed.
            this.txtPassword.PasswordChar = '*';
        }

        /// <summary>
        /// Sets up the hidden browser and the default download root, then fills the combo boxes;
        /// exceptions thrown by InitControls pass through this handler.
        /// </summary>
        private void frmDownloadCfdi_Load(object sender, EventArgs e)
        {
            this._wbSat = new WebBrowser();
            // Every page load, including the redirects after login and the logout, comes back
            // through this one handler, which drives the rest of the process.
            this._wbSat.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.wbSAT_DocumentCompleted);

            this._supplierStructure = true;
            // Default root for ProcessResult's folder tree; btnBrowse_Click replaces it and
            // btnClean_Click empties it.
            this.lblDownloadPath.Text = @"C:\CFDI\";

            // Inicializa los controles del formulario.
            this.InitControls();
        }

        /// <summary>
        /// When the password box is entered while it already holds text, clears the status and
        /// selects the text so typing replaces the old password.
        /// </summary>
        private void txtPassword_Enter(object sender, EventArgs e)
        {
            if (this.txtPassword.Text.Trim() != "")
            {
                this.lblStatus.Text = "";
                this.txtPassword.SelectAll();
            }
        }

        /// <summary>
        /// Entry point of a download run: checks connectivity, checks that monthly mode has both
        /// months chosen, and checks for a password, then starts the login. Only the login request
        /// is sent from here; the downloads happen later in wbSAT_DocumentCompleted, so exceptions
        /// raised there are not caught by this handler.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {

            try
            {

                // Verificar conexión a internet
                if (!Internet.IsConnectedToInternet())
                {
                    // Stops before anything is sent when Internet.IsConnectedToInternet reports no
                    // connection.
                    this.Message("Se requiere conexión a Internet para utilizar esta aplicación.");
                    return;
                }

                // Verificar los meses de la descarga mensual.
                if (!this.rbtDay.Checked && (this.MesIni_txt.SelectedItem == null || this.MesFin_txt.SelectedItem == null))
                {
                    // FillCombos leaves MesIni_txt and MesFin_txt with no selection, so monthly
                    // mode requires the user to pick both before continuing.
                    this.MesIni_txt.Focus();
                    this.Message("Debe de seleccionar el mes inicial y final.");
                    return;
                }

                // Autenticarse en SAT.
                if (this.txtPassword.Text.Trim() != "")
                {
                    // Authenticate only starts an asynchronous navigation; the outcome is seen in
                    // wbSAT_DocumentCompleted.
                    this.Authenticate();
                }
                else
                {
                    this.txtPassword.Focus();
                    this.Message("Debe de proporcionar la contraseña CIEC.");
                    return;
                }

            }
            catch (Exception ex)
            {
                // Errors from the checks and from Authenticate end up in the status label and log
                // instead of propagating.
                this.Message(ex.Message);
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Builds the login request from the account, password and captcha and sends it through the
        /// hidden browser. It returns as soon as the navigation starts; success or failure is
        /// recognised later by the address that wbSAT_DocumentCompleted sees.
        /// </summary>
        private void Authenticate()
        {
            try
            {

                // Each value is trimmed and passed through Uri.EscapeDataString so reserved
                // characters cannot break the query string; a password "a&b" becomes "a%26b". The
                // account is also upper-cased.
                string uri = string.Format("https://cfdidescargamasivasolicitud.clouda.sat.gob.mx/Autenticacion/Autenticacion.svc?Ecom_User_ID={0}&Ecom_Password={1}&jcaptcha={2}", Uri.EscapeDataString(this.cmbAccount.Text.Trim().ToUpper()), Uri.EscapeDataString(this.txtPassword.Text.Trim()), Uri.EscapeDataString(this.txtCaptcha.Text.Trim()));
                // Copies the typed captcha into the "jcaptcha" element of the visible captcha
                // browser's document; if that document has no such element the call throws and the
                // catch below rethrows it.
                this.webBrowser1.Document.GetElementById("jcaptcha").SetAttribute("value", this.txtCaptcha.Text);
                Uri address = new Uri(uri);
                this.Message(string.Format("Iniciando sesión del usuario {0}.", this.cmbAccount.Text.Trim().ToUpper()));
                // Navigation is asynchronous, so the log message above is written before any
                // response arrives.
                this._wbSat.Navigate(address);

            }
            catch (Exception ex)
            {
                // Rewraps the error in a plain Exception holding only its message, which
                // btnDownload_Click then displays.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves one XML from address to fileName using a WebClient request, skipping the request
        /// and only logging when the file already exists, so files from earlier runs are never
        /// overwritten.
        /// </summary>
        private void DownloadFile(string address, string fileName)
        {
            try
            {

                // Cookie string that CookieReader returns for the hidden browser's current
                // address; it is attached to the WebClient request below.
                string cookie = CookieReader.GetCookie(this._wbSat.Url.ToString());
                WebClient client = new WebClient();

                // An existing file counts as already downloaded; this is how a repeated run over
                // the same period avoids fetching everything again.
                if (File.Exists(fileName))
                {
                    this.Message(string.Format("El archivo {0} ya existe.\n", fileName));
                }
                else
                {
                    client.Headers.Add(HttpRequestHeader.Cookie, cookie);
                    // DownloadFile is synchronous, so the UI thread blocks until the file has been
                    // written.
                    client.DownloadFile(address, fileName);
                    this.Message(string.Format("Creando el archivo {0}.\n", fileName));
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns every element of the document whose "className" attribute equals className
        /// exactly; an element that carries several classes in one attribute does not match. The
        /// query is lazy and runs each time it is enumerated.
        /// </summary>
        private static IEnumerable<HtmlElement> ElementsByClass(HtmlDocument doc, string className)
        {

            return doc.All.Cast<HtmlElement>().Where(e => e.GetAttribute("className") == className);

        }

        /// <summary>
        /// Shows message in the status label and appends it as a new line to the log box; if either
        /// update throws, the error is shown in a message box instead.
        /// </summary>
        private void Message(string message)
        {
            try
            {
                this.lblStatus.Text = message;
                this.txtLog.AppendText(message + "\n");
            } catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only fills the combo boxes; any error is rewrapped as a plain Exception and passed to
        /// the Load handler.
        /// </summary>
        private void InitControls()
        {
            try
            {
                this.FillCombos();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Scrapes the current result page of the hidden browser and downloads one XML per row that
        /// has a download button. For each such row it joins the non-empty span texts, splits them
        /// back into fields, takes the date from the sixth field, builds the folder and file name
        /// from the fields, and calls DownloadFile. It returns without doing anything when the
        /// browser has no document.
        /// </summary>
        private void ProcessResult()
        {
            try
            {

                DateTime fechaEmision;

                // Non-greedy match of the first single-quoted text, used to pull the relative
                // download path out of the button's HTML.
                Regex reBetweenQuotes = new Regex("'.*?'");

                if (this._wbSat.Document != null)
                {

                    HtmlElementCollection tables = this._wbSat.Document.GetElementsByTagName("table");

                    foreach (HtmlElement table in tables)
                    {
                        foreach (HtmlElement tr in table.GetElementsByTagName("tr"))
                        {

                            // A row is treated as a document row only when it holds exactly one
                            // img named "BtnDescarga"; header and other rows fail this test and
                            // are skipped.
                            HtmlElementCollection btns = tr.GetElementsByTagName("img").GetElementsByName("BtnDescarga");

                            if (btns.Count == 1)
                            {

                                // Takes the first quoted text in the button's OuterHtml, strips
                                // the quotes and appends it to the portal base address; with
                                // onclick text like "('A/B?id=1')" the download address ends in
                                // "/A/B?id=1".
                                string address = string.Format("https://portalcfdi.facturaelectronica.sat.gob.mx/{0}", reBetweenQuotes.Match(btns[0].OuterHtml).Value.Replace("'", ""));

                                // Empty spans are dropped first, so field positions count only
                                // spans with visible text.
                                IEnumerable<HtmlElement> spans = tr.GetElementsByTagName("span").Cast<HtmlElement>().Where(span => span.InnerText != "");

                                // Each text is followed by "|", so spans "a","b","c" give "a|b|c|"
                                // and the split below yields four elements, the last one empty.
                                string values = spans.Aggregate("", (current, span) => current + span.InnerText + "|");

                                string[] fields = values.Split('|');

                                // When the sixth field does not parse, TryParse leaves
                                // DateTime.MinValue, so the file is filed under year 0001, month
                                // 01, day 01.
                                DateTime.TryParse(fields[5], out fechaEmision);

                                // Folder tree is root, account, Received or Sended, then year,
                                // month and day with zero padding; with root "C:\CFDI\", account
                                // "ACCT" and a date of 5 March 2020 this gives
                                // C:\CFDI\ACCT\Received\2020\03\05.
                                string[] path = new string[] { this.lblDownloadPath.Text, this.cmbAccount.Text, rbtReceived.Checked ? "Received" : "Sended", fechaEmision.Year.ToString("0000"), fechaEmision.Month.ToString("00"), fechaEmision.Day.ToString("00") };
                                string downloadPath = Path.Combine(path);
                                // The directory is created on demand so that DownloadFile can
                                // write into it.
                                if (!Directory.Exists(downloadPath)) { Directory.CreateDirectory(downloadPath); }
                                // File name is the second, fourth and first fields joined by
                                // underscores with an ".xml" extension; these same values decide
                                // whether DownloadFile treats the file as already present.
                                string fileName = Path.Combine(downloadPath, string.Format("{0}_{1}_{2}.xml", fields[1], fields[3], fields[0]));

                                this.DownloadFile(address, fileName);

                                // The second copy is downloaded from the same address, so each
                                // received document costs two requests unless one of the files
                                // already exists.
                                if (this._supplierStructure && rbtReceived.Checked)
                                {
                                    // Generar un subdirectorio con el RFC del emisor;
                                    string[] pathSupplier = new string[] { this.lblDownloadPath.Text, this.cmbAccount.Text, rbtReceived.Checked ? "Received" : "Sended", fields[1], fechaEmision.Year.ToString("0000"), fechaEmision.Month.ToString("00"), fechaEmision.Day.ToString("00") };
                                    // Same layout as the main path, with the row's second field
                                    // inserted between the Received folder and the year.
                                    string downloadPathSupplier = Path.Combine(pathSupplier);

                                    if (!Directory.Exists(downloadPathSupplier)) { Directory.CreateDirectory(downloadPathSupplier); }

                                    string fileNameSupplier = Path.Combine(downloadPathSupplier, string.Format("{0}_{1}_{2}.xml", fields[1], fields[3], fields[0]));

                                    this.DownloadFile(address, fileNameSupplier);
                                }

                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Proceso de descarga, según la URL del SAT.
        /// 1.- Autentificar.- https://cfdiau.sat.gob.mx/nidp/wsfed/ep?id=SATUPCFDiCon&sid=1&option=credential&sid=1
        /// 2.- Recibidos.- https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx
        /// 3.- Emitidos.- https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx
        /// </summary>        
        private void wbSAT_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Runs after every completed page load in the hidden browser and acts according to the
            // address reached: after login it opens the received or the issued query page; on the
            // login-error page it reports the bad password; on a query page reached for the first
            // time it runs the month or day loop and then logs out. Afterwards it pumps messages
            // until the browser is idle and records the address in _currentUrl.
            if (this._wbSat.Document != null)
            {

                // This address means the credentials were accepted; the chosen radio button then
                // decides which query page to open.
                if (this._wbSat.Url == new Uri("https://cfdiau.sat.gob.mx/nidp/wsfed/ep?id=SATUPCFDiCon&sid=1&option=credential&sid=1"))
                {
                    this.Message(string.Format("Usuario {0} Autentificado correctamente.", this.cmbAccount.SelectedItem));
                    if (rbtReceived.Checked)
                    {
                        this._wbSat.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx");
                    }
                    if (rbtSended.Checked)
                    {
                        this._wbSat.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx");
                    }

                }
                // Landing on the login page again means the credentials were rejected; the
                // password is selected in full so it can be retyped at once.
                if (this._wbSat.Url == new Uri("https://cfdiau.sat.gob.mx/nidp/app/login?sid=0&sid=0")) //Clave Incorrecta
                {
                    this.txtPassword.Focus();
                    this.txtPassword.SelectionStart = 0;
                    this.txtPassword.SelectionLength = this.txtPassword.Text.Length;
                    this.Message("Clave CIEC incorrecta, favor de verificar RFC y Clave.");
                }
                else
                    if (this._wbSat.Url == new Uri("https://cfdiau.sat.gob.mx/nidp/wsfed/ep?id=SATUPCFDiCon&sid=1&option=credential&sid=1")) //Se autenticó
                {
                    // Reloads the visible captcha browser after a successful login; this branch
                    // shares its address test with the first block, so both run on the same page
                    // load.
                    this.webBrowser1.Refresh();
                }

                // The second test stops the same query page from being processed again when
                // DocumentCompleted fires for it a second time in a row.
                if (this._wbSat.Url == new Uri("https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx") && this._wbSat.Url != new Uri(this._currentUrl))
                {

                    // The year combo holds boxed ints added by FillCombos, so an unboxing cast is
                    // used rather than parsing text.
                    int year = (int)this.cmbYear.SelectedItem;

                    if (!this.rbtDay.Checked) // Use MONTHS
                    {

                        // The month combos hold strings "1" to "12", so the selected item is
                        // parsed back to a number.
                        int indexIni = int.Parse(this.MesIni_txt.SelectedItem.ToString());
                        int indexFin = int.Parse(this.MesFin_txt.SelectedItem.ToString());

                        // Inclusive range: initial 3 and final 5 query months 3, 4 and 5; when the
                        // initial month is greater than the final one the loop runs zero times and
                        // the session is still closed below.
                        for (int month = indexIni; month <= indexFin; month++)
                        {

                            this.Message(string.Format("Procesando documentos recibidos del ejercicio {0}, periodo {1} ...", year, month));
                            this.GetReceivedDocuments(year, month);
                        }
                    }
                    else // Use DAYS.
                    {
                        int indexInicio = int.Parse(this.DiaIni_txt.SelectedItem.ToString());
                        // int.Parse accepts trailing white space, so the day item "15\t" in
                        // DiaFin_txt still parses as 15.
                        int indexFin = int.Parse(this.DiaFin_txt.SelectedItem.ToString());
                        int month = int.Parse(this.mes_txt.SelectedItem.ToString());

                        // Day mode queries one day at a time inside the month chosen in mes_txt,
                        // from the initial day to the final day inclusive.
                        for (int day = indexInicio; day <= indexFin; day++)
                        {

                            this.Message(string.Format("Procesando documentos recibidos de la fecha  {0}/{1}/{2} ...", day.ToString("00"), month.ToString("00"), year));
                            this.GetReceivedDocuments(year, month, day);
                        }

                    }
                    // Logs out after the whole loop; because every query runs synchronously inside
                    // the loop, the logout starts only after the last download.
                    this.FinishSession();

                }
                // Same flow as the received branch, but for the issued query page and the
                // GetSendedDocuments overloads.
                if (this._wbSat.Url == new Uri("https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx") && this._wbSat.Url != new Uri(this._currentUrl))
                {

                    int year = (int)this.cmbYear.SelectedItem;

                    if (!this.rbtDay.Checked) // Use MONTHS
                    {

                        int indexIni = int.Parse(this.MesIni_txt.SelectedItem.ToString());
                        int indexFin = int.Parse(this.MesFin_txt.SelectedItem.ToString());
                        int month;
                        for (month = indexIni; month <= indexFin; month++)
                        {

                            this.Message(string.Format("Procesando documentos emitidos del ejercicio {0}, periodo {1} ...", year, month));
                            this.GetSendedDocuments(year, month);
                        }

                    }
                    else // Use DAYS.
                    {
                        int indexInicio = int.Parse(this.DiaIni_txt.SelectedItem.ToString());
                        int indexFin = int.Parse(this.DiaFin_txt.SelectedItem.ToString());
                        int month = int.Parse(this.mes_txt.SelectedItem.ToString());

                        // The end day is capped at the length of the month, so for February 2023
                        // with a final day of 31 the loop stops at 28 and never builds an invalid
                        // DateTime.
                        for (int day = indexInicio; day <= Math.Min(indexFin, DateTime.DaysInMonth(year, month)); day++)
                        {

                            this.Message(string.Format("Procesando documentos emitidos de la fecha  {0}/{1}/{2} ...", day.ToString("00"), month.ToString("00"), year));
                            this.GetSendedDocuments(year, month, day);
                        }
                    }

                    // Logs out once all issued periods have been processed.
                    this.FinishSession();
                }
                // Pumps window messages until the hidden browser stops loading, which also covers
                // any navigation started above, such as the logout.
                while (true)
                {
                    Application.DoEvents();
                    if (!this._wbSat.IsBusy) break;
                }
                // Recorded at the end so that the next run of this handler can tell whether it is
                // still on the page it has just processed.
                this._currentUrl = this._wbSat.Url.ToString();
            }
        }

        /// <summary>
        /// Logs that the session is closing, then starts the logout navigation. "Proceso
        /// terminado." is logged at once, because Navigate returns before the logout page has
        /// loaded.
        /// </summary>
        private void FinishSession()
        {

            try
            {

                this.Message(string.Format("Cerrar sesión usuario {0}.", this.cmbAccount.SelectedItem));
                // The logout page's own DocumentCompleted run matches no branch and only updates
                // _currentUrl.
                this._wbSat.Navigate(new Uri("https://portalcfdi.facturaelectronica.sat.gob.mx/logout.aspx?salir=y"));
                this.Message("Proceso terminado.");

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs a one-day query on the received documents page and downloads its results. It
        /// switches the page to the date filter, waits for the year list to become enabled, writes
        /// year, month and day into the page's selects, presses search, waits for the progress
        /// indicator, then calls ProcessResult. It does nothing when the browser has no document.
        /// </summary>
        private void GetReceivedDocuments(int year, int month, int day)
        {
            try
            {

                if (this._wbSat.Document != null)
                {

                    // Clicking the date-filter radio button is what enables the year, month and
                    // day selects waited for below.
                    HtmlElement btnRadioDateFilter = this._wbSat.Document.GetElementById("ctl00_MainContent_RdoFechas");
                    if (btnRadioDateFilter != null)
                    {
                        btnRadioDateFilter.InvokeMember("click");
                    }

                    // Busy-wait with Application.DoEvents: the page script runs during the pumped
                    // messages, and the loop exits only once the year select exists and is not
                    // disabled.
                    while (true)
                    {

                        Application.DoEvents();
                        HtmlElement dropDownListYear = this._wbSat.Document.GetElementById("DdlAnio");

                        if (dropDownListYear != null && dropDownListYear.GetAttribute("disabled") != "disabled")
                        {
                            break;
                        }

                    }

                    // The year select is looked up again here rather than reusing the element from
                    // the wait loop.
                    HtmlElement YearField = this._wbSat.Document.GetElementById("DdlAnio");

                    if (YearField != null)
                    {
                        YearField.SetAttribute("value", year.ToString(CultureInfo.InvariantCulture));
                    }

                    HtmlElement MonthField = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFecha_DdlMes");

                    if (MonthField != null)
                    {
                        // Format "0" writes the month without padding, so March is "3"; the day
                        // below uses "00" and becomes "05" for the fifth.
                        MonthField.SetAttribute("value", month.ToString("0"));
                    }

                    HtmlElement DayField = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFecha_DdlDia");

                    if (DayField != null)
                    {
                        // Setting the value attribute changes the selected option without firing
                        // the page's change handlers.
                        DayField.SetAttribute("value", day.ToString("00"));
                    }

                    HtmlElement ConsultaButton = this._wbSat.Document.GetElementById("ctl00_MainContent_BtnBusqueda");

                    if (ConsultaButton != null)
                    {
                        ConsultaButton.InvokeMember("click");
                    }

                    // The wait ends only when the progress element is missing or hidden and more
                    // than 100000 passes have run, so every query pumps messages at least 100001
                    // times before the results are read.
                    int iterations = 0;
                    while (true)
                    {
                        Application.DoEvents();
                        HtmlElement updateProgress = this._wbSat.Document.GetElementById("ctl00_MainContent_UpdateProgress1");
                        // Spaces and a trailing ";" are removed and the text lower-cased, so
                        // "display: none;" and "DISPLAY:NONE" both match "display:none".
                        if ((updateProgress == null || updateProgress.Style.Replace(" ", "").TrimEnd(';').ToLower() == "display:none") && iterations > 100000)
                        {
                            break;
                        }
                        iterations++;
                    }

                    // Reads whatever result table the page holds at this moment.
                    this.ProcessResult();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Monthly form of the received query: same steps as the one-day overload, but no day is
        /// written, so the page's day select keeps whatever value it already has. After the search
        /// it also checks the result-limit panel.
        /// </summary>
        private void GetReceivedDocuments(int year, int month)
        {
            try
            {
                if (this._wbSat.Document != null)
                {

                    HtmlElement btnRadioDateFilter = this._wbSat.Document.GetElementById("ctl00_MainContent_RdoFechas");
                    if (btnRadioDateFilter != null)
                    {
                        btnRadioDateFilter.InvokeMember("click");
                    }

                    while (true)
                    {

                        Application.DoEvents();
                        HtmlElement dropDownListYear = this._wbSat.Document.GetElementById("DdlAnio");


                        if (dropDownListYear != null && dropDownListYear.GetAttribute("disabled") != "disabled")
                        {
                            break;
                        }

                    }

                    HtmlElement YearField = this._wbSat.Document.GetElementById("DdlAnio");

                    if (YearField != null)
                    {
                        YearField.SetAttribute("value", year.ToString(CultureInfo.InvariantCulture));
                    }

                    HtmlElement MonthField = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFecha_DdlMes");

                    if (MonthField != null)
                    {
                        MonthField.SetAttribute("value", month.ToString("0"));
                    }

                    HtmlElement ConsultaButton = this._wbSat.Document.GetElementById("ctl00_MainContent_BtnBusqueda");

                    if (ConsultaButton != null)
                    {
                        ConsultaButton.InvokeMember("click");
                    }

                    int iterations = 0;
                    while (true)
                    {
                        Application.DoEvents();
                        HtmlElement updateProgress = this._wbSat.Document.GetElementById("ctl00_MainContent_UpdateProgress1");
                        if ((updateProgress == null || updateProgress.Style.Replace(" ", "").TrimEnd(';').ToLower() == "display:none") && iterations > 100000)
                        {
                            break;
                        }
                        iterations++;
                    }

                    // The presence of the limit panel means the portal returned only part of the
                    // month; the warning is shown but the rows that were returned are still
                    // downloaded.
                    if (this._wbSat.Document.GetElementById("ctl00_MainContent_PnlLimiteRegistros") != null)
                    {
                        // MessageBox.Show is modal, so the loop in wbSAT_DocumentCompleted pauses
                        // until the user closes the warning.
                        MessageBox.Show("La consulta realizada solo muestra los primeros 500 registros, se recomienda hacer la descarga por día", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    this.ProcessResult();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Runs a one-day query on the issued documents page and downloads its results. This page
        /// uses date pickers instead of selects, so the same date is written into both the start
        /// and end text boxes and confirmed through the popup calendar each time. It then presses
        /// search, waits for the progress indicator and calls ProcessResult.
        /// </summary>
        private void GetSendedDocuments(int year, int month, int day)
        {
            try
            {

                if (this._wbSat.Document != null)
                {

                    HtmlElement btnRadioDateFilter = this._wbSat.Document.GetElementById("ctl00_MainContent_RdoFechas");
                    if (btnRadioDateFilter != null)
                    {
                        btnRadioDateFilter.InvokeMember("click");
                    }

                    // On this page the wait is for the recipient RFC box to become enabled, which
                    // follows the click on the date-filter radio button.
                    while (true)
                    {

                        Application.DoEvents();
                        HtmlElement rfcReceptor = this._wbSat.Document.GetElementById("ctl00_MainContent_TxtRfcReceptor");

                        if (rfcReceptor != null && rfcReceptor.GetAttribute("disabled") != "disabled")
                        {
                            break;
                        }

                    }

                    HtmlElement popupCalendar;
                    DateTime d;

                    /*
                     * Fecha Inicial
                     * */
                    d = new DateTime(year, month, day);
                    HtmlElement CalendarShowFI = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFechaInicial2_Calendario_text");
                    if (CalendarShowFI != null)
                    {
                        // "dd/MM/yyyy" writes the day and month with zero padding; the "/" in a
                        // custom format is the current culture's date separator, so 5 March 2020
                        // gives 05/03/2020 under a culture whose separator is "/".
                        CalendarShowFI.SetAttribute("value", d.ToString("dd/MM/yyyy"));
                    }

                    HtmlElement CalendarFI = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFechaInicial2_BtnFecha2");
                    if (CalendarFI != null)
                    {
                        CalendarFI.InvokeMember("click");
                    }

                    // Waits until the popup calendar reports "visibility:visible" in its style,
                    // meaning it has opened.
                    while (true)
                    {

                        Application.DoEvents();
                        popupCalendar = this._wbSat.Document.GetElementById("datepicker");
                        if (popupCalendar != null && popupCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible"))
                        {
                            break;
                        }

                    }

                    // The calendar marks the day matching the text box with this class; clicking
                    // the first marked cell confirms the date. First throws when no cell has the
                    // class.
                    IEnumerable<HtmlElement> highlightedDays = ElementsByClass(this._wbSat.Document, "dpDayHighlightTD");
                    if (highlightedDays != null)
                    {
                        highlightedDays.First().InvokeMember("click");
                    }

                    // Waits for the popup to close before the end date is handled, so the two
                    // pickers never have the popup open at the same time; the loop keeps waiting
                    // while the popup element is absent.
                    while (true)
                    {

                        Application.DoEvents();
                        popupCalendar = this._wbSat.Document.GetElementById("datepicker");
                        if (popupCalendar != null && popupCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible") == false)
                        {
                            break;
                        }

                    }

                    /*
                     * Fecha Final
                     * */
                    HtmlElement CalendarShowFF = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFechaFinal2_Calendario_text");
                    if (CalendarShowFF != null)
                    {
                        // d is reused unchanged, so the start and end dates are equal and the
                        // query covers exactly one day.
                        CalendarShowFF.SetAttribute("value", d.ToString("dd/MM/yyyy"));
                    }

                    HtmlElement CalendarFF = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFechaFinal2_BtnFecha2");
                    if (CalendarFF != null)
                    {
                        CalendarFF.InvokeMember("click");
                    }

                    while (true)
                    {

                        Application.DoEvents();
                        popupCalendar = this._wbSat.Document.GetElementById("datepicker");
                        if (popupCalendar != null && popupCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible"))
                        {
                            break;
                        }

                    }

                    highlightedDays = ElementsByClass(this._wbSat.Document, "dpDayHighlightTD");
                    if (highlightedDays != null)
                    {
                        highlightedDays.First().InvokeMember("click");
                    }

                    while (true)
                    {

                        Application.DoEvents();
                        popupCalendar = this._wbSat.Document.GetElementById("datepicker");
                        if (popupCalendar != null && popupCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible") == false)
                        {
                            break;
                        }

                    }

                    // Search and wait follow the same pattern as the received queries; the one-day
                    // issued query does not check the result-limit panel.
                    HtmlElement ConsultaButton = this._wbSat.Document.GetElementById("ctl00_MainContent_BtnBusqueda");

                    if (ConsultaButton != null)
                    {
                        ConsultaButton.InvokeMember("click");
                    }

                    int iterations = 0;
                    while (true)
                    {
                        Application.DoEvents();
                        HtmlElement updateProgress = this._wbSat.Document.GetElementById("ctl00_MainContent_UpdateProgress1");
                        if ((updateProgress == null || updateProgress.Style.Replace(" ", "").TrimEnd(';').ToLower() == "display:none") && iterations > 100000)
                        {
                            break;
                        }
                        iterations++;
                    }

                    this.ProcessResult();

                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Monthly form of the issued query: the start date is the first of the month and the end
        /// date the last, each confirmed through the popup calendar; after the search it checks the
        /// result-limit panel and then downloads the results.
        /// </summary>
        private void GetSendedDocuments(int year, int month)
        {
            try
            {

                if (this._wbSat.Document != null)
                {

                    HtmlElement btnRadioDateFilter = this._wbSat.Document.GetElementById("ctl00_MainContent_RdoFechas");
                    if (btnRadioDateFilter != null)
                    {
                        btnRadioDateFilter.InvokeMember("click");
                    }

                    while (true)
                    {

                        Application.DoEvents();
                        HtmlElement rfcReceptor = this._wbSat.Document.GetElementById("ctl00_MainContent_TxtRfcReceptor");

                        if (rfcReceptor != null && rfcReceptor.GetAttribute("disabled") != "disabled")
                        {
                            break;
                        }

                    }

                    HtmlElement popupCalendar;

                    /*
                     * Fecha Inicial
                     * */
                    DateTime d = new DateTime(year, month, 1);
                    // d here is the first day of the month, e.g. 01/03/2020.
                    HtmlElement CalendarShowFI = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFechaInicial2_Calendario_text");
                    if (CalendarShowFI != null)
                    {
                        CalendarShowFI.SetAttribute("value", d.ToString("dd/MM/yyyy"));
                    }

                    HtmlElement CalendarFI = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFechaInicial2_BtnFecha2");
                    if (CalendarFI != null)
                    {
                        CalendarFI.InvokeMember("click");
                    }

                    while (true)
                    {

                        Application.DoEvents();
                        popupCalendar = this._wbSat.Document.GetElementById("datepicker");
                        if (popupCalendar != null && popupCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible"))
                        {
                            break;
                        }

                    }

                    IEnumerable<HtmlElement> highlightedDays = ElementsByClass(this._wbSat.Document, "dpDayHighlightTD");

                    if (highlightedDays != null)
                    {
                        highlightedDays.First().InvokeMember("click");
                    }

                    while (true)
                    {

                        Application.DoEvents();
                        popupCalendar = this._wbSat.Document.GetElementById("datepicker");
                        if (popupCalendar != null && popupCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible") == false)
                        {
                            break;
                        }

                    }

                    /*
                     * Fecha Final
                     * */

                    HtmlElement CalendarShowFF = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFechaFinal2_Calendario_text");
                    if (CalendarShowFF != null)
                    {
                        // DaysInMonth gives the last day, so February 2024 ends at 29/02/2024; d
                        // is only advanced when the end-date box exists.
                        d = new DateTime(year, month, DateTime.DaysInMonth(year, month));
                        CalendarShowFF.SetAttribute("value", d.ToString("dd/MM/yyyy"));
                    }

                    HtmlElement CalendarFF = this._wbSat.Document.GetElementById("ctl00_MainContent_CldFechaFinal2_BtnFecha2");
                    if (CalendarFF != null)
                    {
                        CalendarFF.InvokeMember("click");
                    }

                    while (true)
                    {

                        Application.DoEvents();
                        popupCalendar = this._wbSat.Document.GetElementById("datepicker");
                        if (popupCalendar != null && popupCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible"))
                        {
                            break;
                        }

                    }

                    highlightedDays = ElementsByClass(this._wbSat.Document, "dpDayHighlightTD");

                    if (highlightedDays != null)
                    {
                        highlightedDays.First().InvokeMember("click");
                    }

                    while (true)
                    {

                        Application.DoEvents();
                        popupCalendar = this._wbSat.Document.GetElementById("datepicker");
                        if (popupCalendar != null && popupCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible") == false)
                        {
                            break;
                        }

                    }

                    HtmlElement ConsultaButton = this._wbSat.Document.GetElementById("ctl00_MainContent_BtnBusqueda");

                    if (ConsultaButton != null)
                    {
                        ConsultaButton.InvokeMember("click");
                    }

                    int iterations = 0;
                    while (true)
                    {
                        Application.DoEvents();
                        HtmlElement updateProgress = this._wbSat.Document.GetElementById("ctl00_MainContent_UpdateProgress1");
                        if ((updateProgress == null || updateProgress.Style.Replace(" ", "").TrimEnd(';').ToLower() == "display:none") && iterations > 100000)
                        {
                            break;
                        }
                        iterations++;
                    }

                    // Same partial-result warning as in the monthly received query; the rows shown
                    // are downloaded either way.
                    if (this._wbSat.Document.GetElementById("ctl00_MainContent_PnlLimiteRegistros") != null)
                    {
                        MessageBox.Show("La consulta realizada solo muestra los primeros 500 registros, se recomienda hacer la descarga por día", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    this.ProcessResult();

                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Combos

        /// <summary>
        /// Carga los combos del formulario
        /// </summary>
        private void FillCombos()
        {
            try
            {

                //Anio
                this.cmbYear.Items.Clear();
                // Lists years from the current one down to 2011 inclusive, newest first, as boxed
                // ints; in 2025 that is 15 entries.
                for (int year = DateTime.Now.Year; year >= 2011; year--)
                {
                    this.cmbYear.Items.Add(year);
                }
                // Index 0 is the current year, so that year is preselected.
                this.cmbYear.SelectedIndex = 0;

                //Cuenta
                this.cmbAccount.SelectedIndex = 0;

                //Mes
                this.mes_txt.SelectedIndex = 0;
                // Day and month selectors start on "1"; MesIni_txt and MesFin_txt stay unselected,
                // which is why btnDownload_Click checks them.
                this.DiaIni_txt.SelectedIndex = 0;
                this.DiaFin_txt.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        private void btnBrowse_Click(object sender, EventArgs e)
        {

            // A new dialog replaces the one created in InitializeComponent every time the button
            // is clicked.
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.folderBrowserDialog1.Description = "Seleccione el directorio donde se descargaran las XML del SAT.";
            this.folderBrowserDialog1.ShowNewFolderButton = true;
            this.folderBrowserDialog1.SelectedPath = Environment.SpecialFolder.Personal.ToString();
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // A backslash is appended to the chosen folder; Path.Combine in ProcessResult
                // accepts the root with or without it.
                this.lblDownloadPath.Text = this.folderBrowserDialog1.SelectedPath + @"\";
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clears the credentials, captcha, year text, download root, month texts, status and log;
        /// it does not touch the day and mes_txt selectors or the radio buttons.
        /// </summary>
        private void btnClean_Click(object sender, EventArgs e)
        {
            this.cmbAccount.Text = String.Empty;
            this.txtPassword.Text = String.Empty;
            this.txtCaptcha.Text = String.Empty;
            this.cmbYear.Text = String.Empty;
            // With an empty root, Path.Combine in ProcessResult starts at the account name, so
            // downloads go to a path relative to the process's working directory.
            this.lblDownloadPath.Text = "";
            this.MesIni_txt.Text = "";
            this.MesFin_txt.Text = "";
            this.lblStatus.Text = "";
            this.txtLog.Text = String.Empty;

        }
    }
}
