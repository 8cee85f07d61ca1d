namespace DescargaMasiva
{
    partial class frmDownloadCfdi
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtSended = new System.Windows.Forms.RadioButton();
            this.rbtReceived = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.cmbAccount = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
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
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtSended);
            this.groupBox1.Controls.Add(this.rbtReceived);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.cmbAccount);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(216, 141);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Log in";
            // 
            // rbtSended
            // 
            this.rbtSended.AutoSize = true;
            this.rbtSended.Location = new System.Drawing.Point(147, 102);
            this.rbtSended.Name = "rbtSended";
            this.rbtSended.Size = new System.Drawing.Size(64, 17);
            this.rbtSended.TabIndex = 12;
            this.rbtSended.Text = "Emitidos";
            this.rbtSended.UseVisualStyleBackColor = true;
            // 
            // rbtReceived
            // 
            this.rbtReceived.AutoSize = true;
            this.rbtReceived.Checked = true;
            this.rbtReceived.Location = new System.Drawing.Point(69, 101);
            this.rbtReceived.Name = "rbtReceived";
            this.rbtReceived.Size = new System.Drawing.Size(72, 17);
            this.rbtReceived.TabIndex = 11;
            this.rbtReceived.TabStop = true;
            this.rbtReceived.Text = "Recibidos";
            this.rbtReceived.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "CFDI\'s";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(69, 58);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(141, 20);
            this.txtPassword.TabIndex = 9;
            this.txtPassword.Enter += new System.EventHandler(this.txtPassword_Enter);
            // 
            // cmbAccount
            // 
            this.cmbAccount.FormattingEnabled = true;
            this.cmbAccount.Items.AddRange(new object[] {
            "AAA010101AAA"});
            this.cmbAccount.Location = new System.Drawing.Point(69, 16);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.Size = new System.Drawing.Size(141, 21);
            this.cmbAccount.TabIndex = 8;
            this.cmbAccount.Text = "7";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Contraseña";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "RFC";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnBrowse);
            this.groupBox2.Controls.Add(this.lblDownloadPath);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cmbYear);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(236, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(330, 141);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Descarga";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(126, 77);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(51, 23);
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblDownloadPath
            // 
            this.lblDownloadPath.AutoSize = true;
            this.lblDownloadPath.Location = new System.Drawing.Point(16, 116);
            this.lblDownloadPath.Name = "lblDownloadPath";
            this.lblDownloadPath.Size = new System.Drawing.Size(87, 13);
            this.lblDownloadPath.TabIndex = 14;
            this.lblDownloadPath.Text = "lblDownloadPath";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 82);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(92, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Ruta de descarga";
            // 
            // cmbYear
            // 
            this.cmbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYear.FormattingEnabled = true;
            this.cmbYear.Location = new System.Drawing.Point(74, 48);
            this.cmbYear.Name = "cmbYear";
            this.cmbYear.Size = new System.Drawing.Size(62, 21);
            this.cmbYear.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(26, 13);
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
            this.groupBox3.Location = new System.Drawing.Point(572, 54);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(239, 100);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Opciones de descarga diaria";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(134, 60);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 13);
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
            this.DiaFin_txt.Location = new System.Drawing.Point(182, 57);
            this.DiaFin_txt.Name = "DiaFin_txt";
            this.DiaFin_txt.Size = new System.Drawing.Size(50, 21);
            this.DiaFin_txt.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 60);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 13);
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
            this.DiaIni_txt.Location = new System.Drawing.Point(71, 57);
            this.DiaIni_txt.Name = "DiaIni_txt";
            this.DiaIni_txt.Size = new System.Drawing.Size(50, 21);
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
            this.mes_txt.Location = new System.Drawing.Point(71, 22);
            this.mes_txt.Name = "mes_txt";
            this.mes_txt.Size = new System.Drawing.Size(50, 21);
            this.mes_txt.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Mes";
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(830, 8);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(197, 37);
            this.btnDownload.TabIndex = 10;
            this.btnDownload.Text = "Descargar";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(13, 195);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(1014, 306);
            this.txtLog.TabIndex = 10;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(12, 165);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(73, 18);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "lblStatus";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.MesFin_txt);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.MesIni_txt);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Location = new System.Drawing.Point(826, 54);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(201, 100);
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
            this.MesFin_txt.Location = new System.Drawing.Point(100, 57);
            this.MesFin_txt.Name = "MesFin_txt";
            this.MesFin_txt.Size = new System.Drawing.Size(62, 21);
            this.MesFin_txt.TabIndex = 16;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 60);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 13);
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
            this.MesIni_txt.Location = new System.Drawing.Point(100, 23);
            this.MesIni_txt.Name = "MesIni_txt";
            this.MesIni_txt.Size = new System.Drawing.Size(62, 21);
            this.MesIni_txt.TabIndex = 14;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(57, 13);
            this.label9.TabIndex = 13;
            this.label9.Text = "Mes Inicial";
            // 
            // rbtDay
            // 
            this.rbtDay.AutoSize = true;
            this.rbtDay.Location = new System.Drawing.Point(673, 18);
            this.rbtDay.Name = "rbtDay";
            this.rbtDay.Size = new System.Drawing.Size(52, 17);
            this.rbtDay.TabIndex = 13;
            this.rbtDay.Text = "Diaria";
            this.rbtDay.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(582, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Descarga";
            // 
            // rbtMonth
            // 
            this.rbtMonth.AutoSize = true;
            this.rbtMonth.Checked = true;
            this.rbtMonth.Location = new System.Drawing.Point(746, 18);
            this.rbtMonth.Name = "rbtMonth";
            this.rbtMonth.Size = new System.Drawing.Size(65, 17);
            this.rbtMonth.TabIndex = 14;
            this.rbtMonth.TabStop = true;
            this.rbtMonth.Text = "Mensual";
            this.rbtMonth.UseVisualStyleBackColor = true;
            // 
            // frmDownloadCfdi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1042, 513);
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
            this.Name = "frmDownloadCfdi";
            this.Text = "frmDownloadCfdi";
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

        private System.ComponentModel.IContainer components = null;
    }
}
