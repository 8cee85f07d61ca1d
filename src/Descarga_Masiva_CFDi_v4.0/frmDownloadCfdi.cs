/*
 * Downloads CFDI XML files by driving an embedded WebBrowser through the SAT web portal and
 * scraping its result tables. btnDownload_Click validates the inputs and calls Authenticate, which
 * only starts a navigation; everything after that happens in wbSAT_DocumentCompleted, which
 * branches on the address the browser has just loaded. On the login-success page it opens the
 * received or issued query page. On a query page it loops over the chosen months or days, calling
 * GetReceivedDocuments or GetSendedDocuments to fill the page's filters, click search and wait.
 * ProcessResult then saves each row's XML through DownloadFile, reusing the browser's cookies. The
 * form's combos, radio buttons and download-path label act as shared state read throughout this
 * chain.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Net;
using System.Security.Authentication;


namespace DescargaMasiva
{
    public partial class frmDownloadCfdi : Form
    {

        #region Declarations

        /// <summary>
        /// Browser that holds the portal session; its Document, Url and cookies are read by every
        /// scraping and download method.
        /// </summary>
        WebBrowser _wbSat;
        /// <summary>
        /// Address of the last page whose DocumentCompleted handling finished; it lets the handler
        /// skip a repeated completion of the same query page.
        /// </summary>
        string _currentUrl;
        /// <summary>
        /// When true and received documents are chosen, ProcessResult saves a second copy of each
        /// file under a per-row folder; it is set to true in the Load handler.
        /// </summary>
        bool _supplierStructure;

        #endregion

        #region Constructor

        public frmDownloadCfdi()
        {
            InitializeComponent();
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Builds the browser and the default settings before any download can start.
        /// </summary>
        private void frmDownloadCfdi_Load(object sender, EventArgs e)
        {
            // The browser is not added to the form's controls, so it runs without being shown;
            // only its events and DOM are used.
            _wbSat = new WebBrowser();
            _wbSat.DocumentCompleted += wbSAT_DocumentCompleted;
            _supplierStructure = true;

            // Default root folder; the trailing backslash matches the form btnBrowse_Click
            // produces, and Path.Combine accepts either form.
            lblDownloadPath.Text = @"c:\cfdi\";
            
            // Runs after InitializeComponent, so the combos already hold their designer items when
            // FillCombos selects defaults.
            InitControls();
        }

        /// <summary>
        /// Selecting the existing password lets typing replace it after a failed login, which also
        /// moves focus here; the status line is cleared at the same time.
        /// </summary>
        private void txtPassword_Enter(object sender, EventArgs e)
        {
            if (txtPassword.Text.Trim() != "")
            {
                lblStatus.Text = "";
                txtPassword.SelectAll();
            }
        }

        /// <summary>
        /// Checks run in a fixed order (connection, month range, password) and the first failure
        /// only writes a message and returns; any exception, including ones rethrown by
        /// Authenticate, ends up in the status line.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Internet.IsConnectedToInternet())
                {
                    Message("Se requiere conexión a Internet para utilizar esta aplicación.");
                    return;
                }

                // Only monthly mode is checked, because FillCombos preselects the day-mode combos
                // while leaving the start and end month unselected.
                if (!rbtDay.Checked && (MesIni_txt.SelectedItem == null || MesFin_txt.SelectedItem == null))
                {
                    MesIni_txt.Focus();
                    Message("Debe de seleccionar el mes inicial y final.");
                    return;
                }

                if (txtPassword.Text.Trim() != "")
                {
                    // Returns as soon as navigation starts; the login result and all downloads are
                    // handled later in wbSAT_DocumentCompleted.
                    Authenticate();
                }
                else
                {
                    txtPassword.Focus();
                    Message("Debe de proporcionar la contraseña CIEC.");
                    return;
                }
            }
            catch (Exception ex)
            {
                Message(ex.Message);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts the login by putting the RFC and the password into the login address's query
        /// string. Both values are trimmed and escaped with Uri.EscapeDataString, so characters
        /// such as &amp;, = or + in the password stay inside their parameter; the RFC is also
        /// upper-cased. Failures are rethrown as a new Exception that keeps only the message.
        /// </summary>
        void Authenticate()
        {
            try
            {
                // SAT Login password url SAT 3.0 
                string url = String.Format("https://cfdiau.sat.gob.mx/nidp/app/login?id=SATUPCFDiCon&sid=0&option=credential&sid=0&Ecom_User_ID={0}&Ecom_Password={1}", Uri.EscapeDataString(cmbAccount.Text.Trim().ToUpper()), Uri.EscapeDataString(txtPassword.Text.Trim()));
                Uri siteUri = new Uri(url);

                Message(String.Format("Iniciando sesion del usuario {0}.", cmbAccount.Text.Trim().ToUpper()));
                _wbSat.Navigate(siteUri);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves one XML from the portal to fileName with a separate WebClient request that carries
        /// the portal session's cookies. A file that already exists is skipped with a message, so
        /// running over the same period twice does not fetch it again.
        /// </summary>
        void DownloadFile(string address, string fileName)
        {
            try
            {
                // CookieReader supplies the cookie string for the browser's current address;
                // sending it as the Cookie header ties the WebClient request to the logged-in
                // browser session.
                string siteCookies = CookieReader.GetCookie(_wbSat.Url.ToString());
                WebClient wc = new WebClient();
                if (File.Exists(fileName))
                {
                    Message(string.Format("El archivo {0} ya existe.\n", fileName));
                    return;
                }

                wc.Headers.Add(HttpRequestHeader.Cookie, siteCookies);
                wc.DownloadFile(address, fileName);

                // The message ends in a newline and Message appends one more, so each created file
                // is followed by a blank line in the log.
                Message(String.Format("Creando el archivo {0}.\n", fileName));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Lazily filters every element in the document by its class; "className" is the attribute
        /// name the WebBrowser DOM uses for the HTML class attribute. The match is exact, so an
        /// element carrying several classes does not match a single class name.
        /// </summary>
        static IEnumerable<HtmlElement> ElementsByClass(HtmlDocument doc, string className)
        {
            return doc.All.Cast<HtmlElement>().Where(e => e.GetAttribute("className") == className);
        }

        /// <summary>
        /// Shows the text in the status label and appends it to the running log, so the label holds
        /// only the latest message while the log keeps them all.
        /// </summary>
        private void Message(string message)
        {
            try
            {
                lblStatus.Text = message;
                txtLog.AppendText(message + "\n");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Wraps FillCombos so a failure reaches the Load handler as a plain Exception carrying
        /// only the original message.
        /// </summary>
        void InitControls()
        {
            try
            {
                FillCombos();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Scans every table row of the current page and downloads the XML for rows that contain
        /// exactly one image named BtnDescarga. The download link is the first single-quoted text
        /// in that image's HTML. The date and file name come from the row's non-empty span texts.
        /// Each file is stored under root, account, Received or Sended, then year, month and day
        /// folders.
        /// </summary>
        void ProcessResult()
        {
            try
            {
                // Non-greedy match: it captures only the first quoted run, such as 'x' from
                // onclick="f('x','y')", and the quotes are then stripped.
                Regex reg = new Regex("'.*?'");

                if (_wbSat.Document != null)
                {
                    HtmlElementCollection tables = _wbSat.Document.GetElementsByTagName("table");

                    foreach (HtmlElement table in tables)
                    {
                        foreach (HtmlElement row in table.GetElementsByTagName("tr"))
                        {
                            HtmlElementCollection images = row.GetElementsByTagName("img").GetElementsByName("BtnDescarga");
                            if (images.Count == 1)
                            {
                                string url = string.Format("https://portalcfdi.facturaelectronica.sat.gob.mx/{0}", reg.Match(images[0].OuterHtml).Value.Replace("'", ""));

                                var spans = row.GetElementsByTagName("span").Cast<HtmlElement>();
                                // Empty spans are dropped before joining, so values counts only
                                // spans that have text and its indexes shift if a column is blank.
                                var notEmptySpans = spans.Where(span => span.InnerText != "");
                                var aggregatedSpansContent = notEmptySpans.Aggregate("", (current, span) => current + (span.InnerText + "|"));

                                // Every span text is followed by '|', so the split ends with an
                                // empty element; five spans "A","B","C","D","E" give "A|B|C|D|E|"
                                // and six values, the last one "".
                                string[] values = aggregatedSpansContent.Split('|');

                                DateTime dt;
                                // If values[5] cannot be parsed, dt stays DateTime.MinValue and
                                // the folders become 0001\01\01.
                                DateTime.TryParse(values[5], out dt);

                                // For a received row dated 5 March 2023 under c:\cfdi\ and account
                                // X this yields c:\cfdi\X\Received\2023\03\05; the "0000" and "00"
                                // formats keep the folder names zero-padded.
                                string[] pathDirs = new[] { lblDownloadPath.Text, cmbAccount.Text, rbtReceived.Checked ? "Received" : "Sended", dt.Year.ToString("0000"), dt.Month.ToString("00"), dt.Day.ToString("00") };

                                string dirs = Path.Combine(pathDirs);
                                if (!Directory.Exists(dirs))
                                {
                                    // CreateDirectory also creates any missing parent folders
                                    // along the combined path.
                                    Directory.CreateDirectory(dirs);
                                }

                                // File name joins values[1], values[3] and values[0] with
                                // underscores, so spans "A","B","C","D" give B_D_A.xml.
                                string file = Path.Combine(dirs, string.Format("{0}_{1}_{2}.xml", values[1], values[3], values[0]));

                                DownloadFile(url, file);

                                // Carpeta files por proveedor
                                if (_supplierStructure && rbtReceived.Checked)
                                {
                                    // Same layout as above with values[1] inserted as a folder
                                    // before the date parts; the same link is then downloaded a
                                    // second time into it.
                                    string[] pathDirSupplier = new[] { lblDownloadPath.Text, cmbAccount.Text, rbtReceived.Checked ? "Received" : "Sended", values[1], dt.Year.ToString("0000"), dt.Month.ToString("00"), dt.Day.ToString("00") };
                                    string dirSupplier = Path.Combine(pathDirSupplier);
                                    if (!Directory.Exists(dirSupplier))
                                    {
                                        Directory.CreateDirectory(dirSupplier);
                                    }

                                    string fileSupplier = Path.Combine(dirSupplier, string.Format("{0}_{1}_{2}.xml", values[1], values[3], values[0]));

                                    DownloadFile(url, fileSupplier);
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
        /// Runs after each page load and dispatches on the browser's current address: login
        /// success, login failure, received query page or issued query page. The query branches do
        /// all the scraping work synchronously inside this handler and end with FinishSession.
        /// Every completion ends by waiting for the browser to go idle and recording the address in
        /// _currentUrl.
        /// </summary>
        void wbSAT_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (_wbSat.Document != null)
            {
                // Portal SAT 3.0
                if (_wbSat.Url == new Uri("https://cfdiau.sat.gob.mx/nidp/app?sid=0"))
                {
                    // cmbAccount.SelectedItem is the list entry chosen in FillCombos, not
                    // necessarily the text typed in the combo, which is what Authenticate sends.
                    Message(string.Format("Usuario {0} Autentificado correctamente.", cmbAccount.SelectedItem));

                    // The radio buttons are set before login and read here, so the direction
                    // chosen at click time decides which query page is opened.
                    if (rbtReceived.Checked)
                    {
                        //PortalCFDI 3.0
                        _wbSat.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx");
                    }

                    if (rbtSended.Checked)
                    {
                        //PortalCFDI 3.0
                        _wbSat.Navigate("https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx");
                    }
                }

                // The portal returns to this login address when the credentials are rejected; the
                // password is reselected so it can be retyped.
                if (_wbSat.Url == new Uri("https://cfdiau.sat.gob.mx/nidp/app/login?sid=0&sid=0"))
                {
                    txtPassword.Focus();
                    txtPassword.SelectionStart = 0;
                    txtPassword.SelectionLength = txtPassword.Text.Length;
                    Message("Clave CIEC incorrecta, favor de verificar RFC y Clave.");
                }

                // new Uri(_currentUrl) needs a non-null value; it holds because an earlier
                // completed page has already recorded its address by the time a query page loads.
                if (_wbSat.Url == new Uri("https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx") &&
                 _wbSat.Url != new Uri(_currentUrl))
                {
                    // Year items were added as boxed ints, so they unbox directly; the month and
                    // day combos hold strings and are parsed.
                    int year = (int)cmbYear.SelectedItem;
                    if (!rbtDay.Checked)
                    {
                        int start = int.Parse(MesIni_txt.SelectedItem.ToString());
                        int end = int.Parse(MesFin_txt.SelectedItem.ToString());

                        // Inclusive range: start 3 and end 5 query months 3, 4 and 5; start
                        // greater than end queries nothing but still logs out.
                        for (int i = start; i <= end; i++)
                        {
                            Message(String.Format("Procesando documentos recibidos del ejercicio {0}, periodo {1} ...", year, i));
                            GetReceivedDocuments(year, i);
                        }
                    }
                    else
                    {
                        int diaI = int.Parse(DiaIni_txt.SelectedItem.ToString());
                        // int.Parse accepts leading and trailing whitespace by default, so an item
                        // that carries extra whitespace still parses to its number.
                        int diaF = int.Parse(DiaFin_txt.SelectedItem.ToString());
                        int mesActual = int.Parse(mes_txt.SelectedItem.ToString());

                        for (int i = diaI; i <= diaF; i++) {
                            Message(String.Format("Procesando documentos recibidos de la fecha  {0}/{1}/{2} ...", i.ToString("00"), mesActual.ToString("00"), year));
                            GetReceivedDocuments(year, mesActual, i);
                        }
                    }

                    // Logs out after the last period, so a new download needs a new login through
                    // btnDownload_Click.
                    FinishSession();
                }

                //Portal SAT 3.0
                if (_wbSat.Url == new Uri("https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx") &&
                   _wbSat.Url != new Uri(_currentUrl))
                {
                    int year = (int)cmbYear.SelectedItem;
                    if (!rbtDay.Checked)
                    {
                        int start = int.Parse(MesIni_txt.SelectedItem.ToString());
                        int end = int.Parse(MesFin_txt.SelectedItem.ToString());

                        for (int i = start; i <= end; i++)
                        {
                            Message(String.Format("Procesando documentos emitidos del ejercicio {0}, periodo {1} ...", year, i));
                            GetSendedDocuments(year, i);
                        }
                    }
                    else
                    {
                        int diaI = int.Parse(DiaIni_txt.SelectedItem.ToString());
                        int diaF = int.Parse(DiaFin_txt.SelectedItem.ToString());
                        int mesActual = int.Parse(mes_txt.SelectedItem.ToString());

                        // The upper bound is clamped to the month's length because
                        // GetSendedDocuments builds a DateTime from the day; for February 2023
                        // with end day 31 the loop stops at 28.
                        for (int i = diaI; i <= Math.Min(diaF, DateTime.DaysInMonth(year, mesActual)); i++)
                        {
                            Message(String.Format("Procesando documentos emitidos de la fecha  {0}/{1}/{2} ...", i.ToString("00"), mesActual.ToString("00"), year));
                            GetSendedDocuments(year, mesActual, i);
                        }
                    }

                    FinishSession();
                }

                // Pumps messages until the browser finishes any navigation started above; other
                // events, including nested DocumentCompleted calls, can run inside this loop
                // before _currentUrl is updated.
                while (true)
                {
                    Application.DoEvents();
                    if (!_wbSat.IsBusy) break;
                }

                _currentUrl = _wbSat.Url.ToString();
            }
        }

        /// <summary>
        /// Navigates to the portal's logout address; "Proceso terminado." is logged as soon as that
        /// navigation starts, not after it completes.
        /// </summary>
        void FinishSession()
        {
            try
            {
                //PortalCFDI 3.0
                Message(string.Format("Cerrar sesion usuario {0}.", cmbAccount.SelectedItem));
                _wbSat.Navigate(new Uri("https://portalcfdi.facturaelectronica.sat.gob.mx/logout.aspx?salir=y"));
                Message("Proceso terminado.");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);                
            }
        }

        /// <summary>
        /// Queries received documents for a single date by driving the query page's controls. It
        /// selects the date-filter option, waits until the year list is enabled, sets year, month
        /// and day, clicks search and waits for the progress panel to hide before handing the page
        /// to ProcessResult. The DoEvents loops let the page's own scripts run while this method
        /// waits.
        /// </summary>
        void GetReceivedDocuments(int year, int month, int day)
        {
            try
            {
                if (_wbSat.Document != null)
                {
                    HtmlElement btnRadioDateFilter = _wbSat.Document.GetElementById("ctl00_MainContent_RdoFechas");
                    if (btnRadioDateFilter != null)
                        btnRadioDateFilter.InvokeMember("click");

                    // No counter here, so this wait ends only once the year list exists and is not
                    // disabled.
                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement dropDownListYear = _wbSat.Document.GetElementById("DdlAnio");
                        if (dropDownListYear != null && dropDownListYear.GetAttribute("disabled") != "disabled")
                            break;
                    }

                    HtmlElement dropDownList = _wbSat.Document.GetElementById("DdlAnio");
                    if (dropDownList != null)
                        dropDownList.SetAttribute("value", year.ToString(CultureInfo.InvariantCulture));

                    HtmlElement dropDownMonthList = _wbSat.Document.GetElementById("ctl00_MainContent_CldFecha_DdlMes");
                    // Month uses "0" (3 becomes "3") while day uses "00" (3 becomes "03"), which
                    // must match the option values in the page's lists.
                    if (dropDownMonthList != null)
                        dropDownMonthList.SetAttribute("value", month.ToString("0"));

                    HtmlElement dropDownDayList = _wbSat.Document.GetElementById("ctl00_MainContent_CldFecha_DdlDia");
                    if (dropDownDayList != null)
                        dropDownDayList.SetAttribute("value", day.ToString("00"));

                    HtmlElement btnQuery = _wbSat.Document.GetElementById("ctl00_MainContent_BtnBusqueda");
                    if (btnQuery != null)
                        btnQuery.InvokeMember("click");

                    // The counter counts loop passes, not time; after 100000 passes the results
                    // are read even if the progress panel is still shown.
                    int wChangedProgressTimeOut = 0;

                    while (true)
                    {
                        Application.DoEvents();

                        // Esperar fin de operaion ajax
                        HtmlElement updateProgress = _wbSat.Document.GetElementById("ctl00_MainContent_UpdateProgress1");
                        // The style test is an exact string compare, so the panel only counts as
                        // hidden when its style reads exactly "display: none;".
                        if (updateProgress == null || updateProgress.Style == "display: none;" || wChangedProgressTimeOut > 100000) break;
                        wChangedProgressTimeOut++;
                    }

                    ProcessResult();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);                
            }
        }

        /// <summary>
        /// Monthly version of the received query: it sets only year and month. After the search it
        /// checks for the page's record-limit panel and shows a modal warning recommending a daily
        /// download. Processing of the rows that are shown continues once the warning is dismissed.
        /// </summary>
        void GetReceivedDocuments(int year, int month)
        {
            try
            {
                if (_wbSat.Document != null)
                {
                    HtmlElement btnRadioDateFilter = _wbSat.Document.GetElementById("ctl00_MainContent_RdoFechas");
                    if (btnRadioDateFilter != null)
                        btnRadioDateFilter.InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement dropDownListYear = _wbSat.Document.GetElementById("DdlAnio");
                        if (dropDownListYear != null && dropDownListYear.GetAttribute("disabled") != "disabled")
                            break;
                    }

                    HtmlElement dropDownList = _wbSat.Document.GetElementById("DdlAnio");
                    if (dropDownList != null)
                        dropDownList.SetAttribute("value", year.ToString(CultureInfo.InvariantCulture));

                    HtmlElement dropDownMonthList = _wbSat.Document.GetElementById("ctl00_MainContent_CldFecha_DdlMes");
                    if (dropDownMonthList != null)
                        dropDownMonthList.SetAttribute("value", month.ToString("0"));

                    HtmlElement btnQuery = _wbSat.Document.GetElementById("ctl00_MainContent_BtnBusqueda");
                    if (btnQuery != null)
                        btnQuery.InvokeMember("click");

                    int wChangedProgressTimeOut = 0;

                    while (true)
                    {
                        Application.DoEvents();

                        // Esperar fin de operaion ajax
                        HtmlElement updateProgress = _wbSat.Document.GetElementById("ctl00_MainContent_UpdateProgress1");
                        if (updateProgress == null || updateProgress.Style == "display: none;" || wChangedProgressTimeOut > 100000) break;
                        wChangedProgressTimeOut++;
                    }

                    // The warning text states that only the first 500 records are listed, so a
                    // month with more records is downloaded only in part.
                    if (_wbSat.Document.GetElementById("ctl00_MainContent_PnlLimiteRegistros") != null)
                    {
                        MessageBox.Show("La consulta realizada solo muestra los primeros 500 registros, " +
                                        "se recomienda hacer la descarga por día", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    ProcessResult();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Queries issued documents for a single date, using a start and end date that are both set
        /// to that day. Each date is typed into its text field and then confirmed by opening the
        /// calendar popup and clicking its first highlighted cell. The method waits for the popup
        /// to become visible and hidden again around each click. The search then runs with the same
        /// progress wait as the received query.
        /// </summary>
        void GetSendedDocuments(int year, int month, int day)
        {
            try
            {
                if (_wbSat.Document != null)
                {
                    HtmlElement btnRadioDateFilter = _wbSat.Document.GetElementById("ctl00_MainContent_RdoFechas");
                    if (btnRadioDateFilter != null)
                        btnRadioDateFilter.InvokeMember("click");

                    // The issued page signals that the date filter is active through the receptor
                    // RFC field becoming enabled, so that field is polled instead of a year list.
                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement rfcReceptor = _wbSat.Document.GetElementById("ctl00_MainContent_TxtRfcReceptor");
                        if (rfcReceptor != null && rfcReceptor.GetAttribute("disabled") != "disabled")
                            break;
                    }

                    // Throws ArgumentOutOfRangeException for a day the month lacks, which is why
                    // the caller clamps the day range.
                    DateTime startDate = new DateTime(year, month, day);
                    HtmlElement txtDateStart = _wbSat.Document.GetElementById("ctl00_MainContent_CldFechaInicial2_Calendario_text");
                    // "dd/MM/yyyy" zero-pads day and month (5 March 2023 gives 05/03/2023); the /
                    // is written as the current culture's date separator.
                    if (txtDateStart != null) txtDateStart.SetAttribute("value", startDate.ToString("dd/MM/yyyy"));
                    HtmlElement btnStartDate = _wbSat.Document.GetElementById("ctl00_MainContent_CldFechaInicial2_BtnFecha2");
                    if (btnStartDate != null) btnStartDate.InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement popupDateStartCalendar = _wbSat.Document.GetElementById("datepicker");
                        // Spaces are removed and the text lower-cased, so both "visibility:
                        // visible" and "VISIBILITY:VISIBLE" count as open.
                        if (popupDateStartCalendar != null && popupDateStartCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible")) break;
                    }

                    IEnumerable<HtmlElement> highlightedDays = ElementsByClass(_wbSat.Document, "dpDayHighlightTD");
                    // First throws InvalidOperationException when no cell has the class, and that
                    // exception is rethrown to the caller through the catch below.
                    if (highlightedDays != null)
                        highlightedDays.First().InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement popupDateStartCalendar = _wbSat.Document.GetElementById("datepicker");
                        if (popupDateStartCalendar != null && !popupDateStartCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible")) break;
                    }

                    HtmlElement txtDateEnd = _wbSat.Document.GetElementById("ctl00_MainContent_CldFechaFinal2_Calendario_text");
                    // The end field gets the same date as the start, so the query covers exactly
                    // one day.
                    if (txtDateEnd != null) txtDateEnd.SetAttribute("value", startDate.ToString("dd/MM/yyyy"));
                    HtmlElement btnEndDate = _wbSat.Document.GetElementById("ctl00_MainContent_CldFechaFinal2_BtnFecha2");
                    if (btnEndDate != null) btnEndDate.InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement popupDateEndCalendar = _wbSat.Document.GetElementById("datepicker");
                        if (popupDateEndCalendar != null && popupDateEndCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible")) break;
                    }

                    highlightedDays = ElementsByClass(_wbSat.Document, "dpDayHighlightTD");
                    if (highlightedDays != null)
                        highlightedDays.First().InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement popupDateEndCalendar = _wbSat.Document.GetElementById("datepicker");
                        if (popupDateEndCalendar != null && !popupDateEndCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible")) break;
                    }

                    HtmlElement btnQuery = _wbSat.Document.GetElementById("ctl00_MainContent_BtnBusqueda");
                    if (btnQuery != null) btnQuery.InvokeMember("click");

                    int wChangedProgressTimeOut = 0;
                    while (true)
                    {
                        Application.DoEvents();

                        // Esperar fin de operaion ajax
                        HtmlElement updateProgress = _wbSat.Document.GetElementById("ctl00_MainContent_UpdateProgress1");
                        if (updateProgress == null || updateProgress.Style == "display: none;" || wChangedProgressTimeOut > 100000) break;
                        wChangedProgressTimeOut++;
                    }

                    ProcessResult();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Monthly version of the issued query: the start date is day 1 and the end date the
        /// month's last day, each confirmed through the calendar popup. After the search it shows
        /// the same record-limit warning as the received query when the limit panel appears.
        /// </summary>
        void GetSendedDocuments(int year, int month)
        {
            try
            {
                if (_wbSat.Document != null)
                {
                    HtmlElement btnRadioDateFilter = _wbSat.Document.GetElementById("ctl00_MainContent_RdoFechas");
                    if (btnRadioDateFilter != null)
                        btnRadioDateFilter.InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement rfcReceptor = _wbSat.Document.GetElementById("ctl00_MainContent_TxtRfcReceptor");
                        if (rfcReceptor != null && rfcReceptor.GetAttribute("disabled") != "disabled")
                            break;
                    }

                    HtmlElement txtDateStart = _wbSat.Document.GetElementById("ctl00_MainContent_CldFechaInicial2_Calendario_text");
                    if (txtDateStart != null)
                    {
                        DateTime startDate = new DateTime(year, month, 1);
                        txtDateStart.SetAttribute("value", startDate.ToString("dd/MM/yyyy"));
                    }

                    HtmlElement btnStartDate = _wbSat.Document.GetElementById("ctl00_MainContent_CldFechaInicial2_BtnFecha2");
                    if (btnStartDate != null) btnStartDate.InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();
                        
                        HtmlElement popupDateStartCalendar = _wbSat.Document.GetElementById("datepicker");
                        if (popupDateStartCalendar != null && popupDateStartCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible")) break;
                    }

                    IEnumerable<HtmlElement> highlightedDays = ElementsByClass(_wbSat.Document, "dpDayHighlightTD");
                    if (highlightedDays != null)
                        highlightedDays.First().InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement popupDateStartCalendar = _wbSat.Document.GetElementById("datepicker");
                        if (popupDateStartCalendar != null && !popupDateStartCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible")) break;
                    }
                    
                    HtmlElement txtDateEnd = _wbSat.Document.GetElementById("ctl00_MainContent_CldFechaFinal2_Calendario_text");
                    if (txtDateEnd != null)
                    {
                        // DaysInMonth handles month length and leap years: February 2024 gives
                        // 29/02/2024, February 2023 gives 28/02/2023.
                        DateTime lastDate = new DateTime(year, month, DateTime.DaysInMonth(year, month));
                        txtDateEnd.SetAttribute("value", lastDate.ToString("dd/MM/yyyy"));
                    }
                    HtmlElement btnEndDate = _wbSat.Document.GetElementById("ctl00_MainContent_CldFechaFinal2_BtnFecha2");
                    if (btnEndDate != null) btnEndDate.InvokeMember("click");
                    
                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement popupDateEndCalendar = _wbSat.Document.GetElementById("datepicker");
                        if (popupDateEndCalendar != null && popupDateEndCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible")) break;
                    }

                    highlightedDays = ElementsByClass(_wbSat.Document, "dpDayHighlightTD");
                    if (highlightedDays != null)
                        highlightedDays.First().InvokeMember("click");

                    while (true)
                    {
                        Application.DoEvents();

                        HtmlElement popupDateEndCalendar = _wbSat.Document.GetElementById("datepicker");
                        if (popupDateEndCalendar != null && !popupDateEndCalendar.Style.Replace(" ", "").ToLower().Contains("visibility:visible")) break;
                    }

                    HtmlElement btnQuery = _wbSat.Document.GetElementById("ctl00_MainContent_BtnBusqueda");
                    if (btnQuery != null) btnQuery.InvokeMember("click");

                    int wChangedProgressTimeOut = 0;
                    while (true)
                    {
                        Application.DoEvents();

                        // Esperar fin de operación ajax
                        HtmlElement updateProgress = _wbSat.Document.GetElementById("ctl00_MainContent_UpdateProgress1");
                        if (updateProgress == null || updateProgress.Style == "display: none;" || wChangedProgressTimeOut > 100000) break;
                        wChangedProgressTimeOut++;
                    }

                    if (_wbSat.Document.GetElementById("ctl00_MainContent_PnlLimiteRegistros") != null)
                    {
                        MessageBox.Show("La consulta realizada solo muestra los primeros 500 registros, " +
                                        "se recomienda hacer la descarga por día", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    ProcessResult();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region Form Methods

        /// <summary>
        /// Fills the year list with ints from the current year down to 2011 and selects the newest.
        /// It preselects the first item of the account, month and day combos. The start and end
        /// month combos are left empty, which btnDownload_Click checks in monthly mode.
        /// </summary>
        void FillCombos()
        {
            try
            {
                cmbYear.Items.Clear();
                for (int i = DateTime.Now.Year; i >= 2011; i--)
                {
                    cmbYear.Items.Add(i);
                }
                cmbYear.SelectedIndex = 0;
                // Selecting index 0 replaces the designer's initial combo text with the first
                // listed account.
                cmbAccount.SelectedIndex = 0;
                mes_txt.SelectedIndex = 0;
                DiaIni_txt.SelectedIndex = 0;
                DiaFin_txt.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Lets the user pick the root folder; a backslash is appended to keep the same form as the
        /// default path in the label that ProcessResult reads.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "Seleccione el directorio donde se descargaran las XML del SAT.";
            folderBrowserDialog.ShowNewFolderButton = true;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                lblDownloadPath.Text = folderBrowserDialog.SelectedPath + @"\";
            }
        }

        #endregion
    }
}
