namespace DescargaMasiva
{
    partial class DownloadCFDI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadCFDI));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.lblimgCaptcha = new System.Windows.Forms.Label();
            this.txtCaptcha = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.cmbAccount = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rbtSended = new System.Windows.Forms.RadioButton();
            this.rbtReceived = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblDownloadPath = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbYear = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.DiaFin_txt = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.DiaIni_txt = new System.Windows.Forms.ComboBox();
            this.mes_txt = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDownload = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.MesFin_txt = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.MesIni_txt = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.rbtDay = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.rbtMonth = new System.Windows.Forms.RadioButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnClean = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.webBrowser1);
            this.groupBox1.Controls.Add(this.lblimgCaptcha);
            this.groupBox1.Controls.Add(this.txtCaptcha);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.cmbAccount);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 16);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(293, 207);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "LogIn";
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(11, 87);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(263, 82);
            this.webBrowser1.TabIndex = 16;
            this.webBrowser1.Url = new System.Uri("https://cfdiau.sat.gob.mx/nidp/jcaptcha.jpg", System.UriKind.Absolute);
            // 
            // lblimgCaptcha
            // 
            this.lblimgCaptcha.AutoSize = true;
            this.lblimgCaptcha.Location = new System.Drawing.Point(100, 110);
            this.lblimgCaptcha.Name = "lblimgCaptcha";
            this.lblimgCaptcha.Size = new System.Drawing.Size(64, 17);
            this.lblimgCaptcha.TabIndex = 15;
            this.lblimgCaptcha.Text = "captcha";
            // 
            // txtCaptcha
            // 
            this.txtCaptcha.Location = new System.Drawing.Point(103, 176);
            this.txtCaptcha.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtCaptcha.Name = "txtCaptcha";
            this.txtCaptcha.Size = new System.Drawing.Size(171, 23);
            this.txtCaptcha.TabIndex = 14;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 179);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(67, 17);
            this.label12.TabIndex = 13;
            this.label12.Text = "Captcha";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(103, 57);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(171, 23);
            this.txtPassword.TabIndex = 9;
            this.txtPassword.Enter += new System.EventHandler(this.txtPassword_Enter);
            // 
            // cmbAccount
            // 
            this.cmbAccount.FormattingEnabled = true;
            this.cmbAccount.Items.AddRange(new object[] {
            "Seleccione RFC",
            "",
            "XYZ010101AB1"});
            this.cmbAccount.Location = new System.Drawing.Point(103, 24);
            this.cmbAccount.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.Size = new System.Drawing.Size(171, 25);
            this.cmbAccount.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 17);
            this.label2.TabIndex = 1;
            this.label2.Text = "Contraseña";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "RFC";
            // 
            // rbtSended
            // 
            this.rbtSended.AutoSize = true;
            this.rbtSended.Location = new System.Drawing.Point(319, 38);
            this.rbtSended.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtSended.Name = "rbtSended";
            this.rbtSended.Size = new System.Drawing.Size(80, 21);
            this.rbtSended.TabIndex = 12;
            this.rbtSended.Text = "Emitidos";
            this.rbtSended.UseVisualStyleBackColor = true;
            // 
            // rbtReceived
            // 
            this.rbtReceived.AutoSize = true;
            this.rbtReceived.Checked = true;
            this.rbtReceived.Location = new System.Drawing.Point(113, 38);
            this.rbtReceived.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtReceived.Name = "rbtReceived";
            this.rbtReceived.Size = new System.Drawing.Size(88, 21);
            this.rbtReceived.TabIndex = 11;
            this.rbtReceived.TabStop = true;
            this.rbtReceived.Text = "Recibidos";
            this.rbtReceived.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(46, 17);
            this.label4.TabIndex = 10;
            this.label4.Text = "CFDI\'s";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnBrowse);
            this.groupBox2.Controls.Add(this.lblDownloadPath);
            this.groupBox2.Controls.Add(this.rbtSended);
            this.groupBox2.Controls.Add(this.rbtReceived);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cmbYear);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(313, 16);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Size = new System.Drawing.Size(440, 207);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Descarga";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(166, 110);
            this.btnBrowse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(98, 30);
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.Text = ". . .";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblDownloadPath
            // 
            this.lblDownloadPath.AutoSize = true;
            this.lblDownloadPath.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDownloadPath.ForeColor = System.Drawing.Color.Black;
            this.lblDownloadPath.Location = new System.Drawing.Point(14, 168);
            this.lblDownloadPath.Name = "lblDownloadPath";
            this.lblDownloadPath.Size = new System.Drawing.Size(118, 16);
            this.lblDownloadPath.TabIndex = 14;
            this.lblDownloadPath.Text = "lblDownloadPath";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 117);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(124, 17);
            this.label6.TabIndex = 13;
            this.label6.Text = "Ruta de descarga";
            // 
            // cmbYear
            // 
            this.cmbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYear.FormattingEnabled = true;
            this.cmbYear.Location = new System.Drawing.Point(166, 73);
            this.cmbYear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbYear.Name = "cmbYear";
            this.cmbYear.Size = new System.Drawing.Size(98, 25);
            this.cmbYear.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 17);
            this.label5.TabIndex = 4;
            this.label5.Text = "Año";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.DiaFin_txt);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.DiaIni_txt);
            this.groupBox3.Controls.Add(this.mes_txt);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(759, 91);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Size = new System.Drawing.Size(324, 132);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Opciones de descarga diaria";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(185, 87);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 17);
            this.label11.TabIndex = 16;
            this.label11.Text = "Día Fin";
            // 
            // DiaFin_txt
            // 
            this.DiaFin_txt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DiaFin_txt.FormattingEnabled = true;
            this.DiaFin_txt.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15\t",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
            this.DiaFin_txt.Location = new System.Drawing.Point(242, 84);
            this.DiaFin_txt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DiaFin_txt.Name = "DiaFin_txt";
            this.DiaFin_txt.Size = new System.Drawing.Size(66, 25);
            this.DiaFin_txt.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 87);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 17);
            this.label8.TabIndex = 14;
            this.label8.Text = "Día Inicial";
            // 
            // DiaIni_txt
            // 
            this.DiaIni_txt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DiaIni_txt.FormattingEnabled = true;
            this.DiaIni_txt.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
            this.DiaIni_txt.Location = new System.Drawing.Point(95, 83);
            this.DiaIni_txt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DiaIni_txt.Name = "DiaIni_txt";
            this.DiaIni_txt.Size = new System.Drawing.Size(66, 25);
            this.DiaIni_txt.TabIndex = 13;
            // 
            // mes_txt
            // 
            this.mes_txt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mes_txt.FormattingEnabled = true;
            this.mes_txt.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.mes_txt.Location = new System.Drawing.Point(95, 35);
            this.mes_txt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mes_txt.Name = "mes_txt";
            this.mes_txt.Size = new System.Drawing.Size(66, 25);
            this.mes_txt.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 17);
            this.label3.TabIndex = 11;
            this.label3.Text = "Mes";
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(1089, 28);
            this.btnDownload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(289, 47);
            this.btnDownload.TabIndex = 10;
            this.btnDownload.Text = "DESCARGAR";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 274);
            this.txtLog.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(1366, 385);
            this.txtLog.TabIndex = 10;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(14, 242);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(67, 18);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "lblStatus";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.MesFin_txt);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.MesIni_txt);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Location = new System.Drawing.Point(1089, 91);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox4.Size = new System.Drawing.Size(289, 132);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Opciones de descarga mensual";
            // 
            // MesFin_txt
            // 
            this.MesFin_txt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MesFin_txt.FormattingEnabled = true;
            this.MesFin_txt.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.MesFin_txt.Location = new System.Drawing.Point(131, 83);
            this.MesFin_txt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MesFin_txt.Name = "MesFin_txt";
            this.MesFin_txt.Size = new System.Drawing.Size(82, 25);
            this.MesFin_txt.TabIndex = 16;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 86);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 17);
            this.label10.TabIndex = 15;
            this.label10.Text = "Mes Final";
            // 
            // MesIni_txt
            // 
            this.MesIni_txt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MesIni_txt.FormattingEnabled = true;
            this.MesIni_txt.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.MesIni_txt.Location = new System.Drawing.Point(131, 35);
            this.MesIni_txt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MesIni_txt.Name = "MesIni_txt";
            this.MesIni_txt.Size = new System.Drawing.Size(82, 25);
            this.MesIni_txt.TabIndex = 14;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 38);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(73, 17);
            this.label9.TabIndex = 13;
            this.label9.Text = "Mes Inicial";
            // 
            // rbtDay
            // 
            this.rbtDay.AutoSize = true;
            this.rbtDay.Location = new System.Drawing.Point(878, 41);
            this.rbtDay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtDay.Name = "rbtDay";
            this.rbtDay.Size = new System.Drawing.Size(64, 21);
            this.rbtDay.TabIndex = 13;
            this.rbtDay.Text = "Diaria";
            this.rbtDay.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(774, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 17);
            this.label7.TabIndex = 12;
            this.label7.Text = "Descarga";
            // 
            // rbtMonth
            // 
            this.rbtMonth.AutoSize = true;
            this.rbtMonth.Checked = true;
            this.rbtMonth.Location = new System.Drawing.Point(980, 41);
            this.rbtMonth.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rbtMonth.Name = "rbtMonth";
            this.rbtMonth.Size = new System.Drawing.Size(78, 21);
            this.rbtMonth.TabIndex = 14;
            this.rbtMonth.TabStop = true;
            this.rbtMonth.Text = "Mensual";
            this.rbtMonth.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(1220, 667);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(158, 44);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "SALIR";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnClean
            // 
            this.btnClean.Location = new System.Drawing.Point(12, 667);
            this.btnClean.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(158, 44);
            this.btnClean.TabIndex = 16;
            this.btnClean.Text = "LIMPIAR";
            this.btnClean.UseVisualStyleBackColor = true;
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // DownloadCFDI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(1390, 724);
            this.Controls.Add(this.btnClean);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.rbtDay);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.rbtMonth);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "DownloadCFDI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DESCARGA DE CFDI";
            this.Load += new System.EventHandler(this.frmDownloadCfdi_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.ComboBox cmbYear;
        private System.Windows.Forms.ComboBox cmbAccount;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblDownloadPath;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton rbtDay;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton rbtMonth;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox DiaIni_txt;
        private System.Windows.Forms.ComboBox mes_txt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox MesIni_txt;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox MesFin_txt;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox DiaFin_txt;
        private System.Windows.Forms.RadioButton rbtSended;
        private System.Windows.Forms.RadioButton rbtReceived;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox txtCaptcha;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblimgCaptcha;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnClean;

    }
}
