namespace BulkDelete
{
    partial class LoginScreen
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginScreen));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlLogin = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.rbtnOffice365 = new System.Windows.Forms.RadioButton();
            this.rbtnOnPremises = new System.Windows.Forms.RadioButton();
            this.lblDeploymentType = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.pnlOnPremisesLogin = new System.Windows.Forms.Panel();
            this.lblServer = new System.Windows.Forms.Label();
            this.chkBoxDisplayListOfOrgs = new System.Windows.Forms.CheckBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.txtOnPremisesDomain = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtOnPremisesPassword = new System.Windows.Forms.TextBox();
            this.chkSSL = new System.Windows.Forms.CheckBox();
            this.lblOnPremisesPassword = new System.Windows.Forms.Label();
            this.lblAuthenticationSource = new System.Windows.Forms.Label();
            this.txtOnPremisesUserName = new System.Windows.Forms.TextBox();
            this.cmbBoxAuthenticationSource = new System.Windows.Forms.ComboBox();
            this.lblOnPremisesUserName = new System.Windows.Forms.Label();
            this.chkUseDefaultCredentials = new System.Windows.Forms.CheckBox();
            this.pnlOnlineLogin = new System.Windows.Forms.Panel();
            this.chkBoxOnlineDisplayListOfOrgs = new System.Windows.Forms.CheckBox();
            this.txtOnlinePassword = new System.Windows.Forms.TextBox();
            this.lblOnlinePassword = new System.Windows.Forms.Label();
            this.txtOnlineUserName = new System.Windows.Forms.TextBox();
            this.lblOnlineUserName = new System.Windows.Forms.Label();
            this.cmbOnlineRegion = new System.Windows.Forms.ComboBox();
            this.lblOnlineRegion = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblClose = new System.Windows.Forms.Label();
            this.lblMinimize = new System.Windows.Forms.Label();
            this.pnlOrgsList = new System.Windows.Forms.Panel();
            this.btnOrgsCancel = new System.Windows.Forms.Button();
            this.lstBoxOrgList = new System.Windows.Forms.ListBox();
            this.btnOrgsLogin = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlDeleteRetrieve = new System.Windows.Forms.Panel();
            this.lblOrgName = new System.Windows.Forms.Label();
            this.dGVDeleteRetrieveStatus = new System.Windows.Forms.DataGridView();
            this.btnRetrieve = new System.Windows.Forms.Button();
            this.btnDelCancel = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlLogin.SuspendLayout();
            this.pnlOnPremisesLogin.SuspendLayout();
            this.pnlOnlineLogin.SuspendLayout();
            this.pnlOrgsList.SuspendLayout();
            this.pnlDeleteRetrieve.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGVDeleteRetrieveStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(-2, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(341, 534);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // pnlLogin
            // 
            this.pnlLogin.Controls.Add(this.btnCancel);
            this.pnlLogin.Controls.Add(this.btnLogin);
            this.pnlLogin.Controls.Add(this.rbtnOffice365);
            this.pnlLogin.Controls.Add(this.rbtnOnPremises);
            this.pnlLogin.Controls.Add(this.lblDeploymentType);
            this.pnlLogin.Controls.Add(this.lblLogin);
            this.pnlLogin.Controls.Add(this.pnlOnPremisesLogin);
            this.pnlLogin.Location = new System.Drawing.Point(362, 95);
            this.pnlLogin.Name = "pnlLogin";
            this.pnlLogin.Size = new System.Drawing.Size(470, 437);
            this.pnlLogin.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(249, 395);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 31);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLogin.Location = new System.Drawing.Point(110, 395);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(83, 31);
            this.btnLogin.TabIndex = 12;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // rbtnOffice365
            // 
            this.rbtnOffice365.AutoSize = true;
            this.rbtnOffice365.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtnOffice365.Location = new System.Drawing.Point(331, 43);
            this.rbtnOffice365.Name = "rbtnOffice365";
            this.rbtnOffice365.Size = new System.Drawing.Size(91, 21);
            this.rbtnOffice365.TabIndex = 3;
            this.rbtnOffice365.Text = "Office 365";
            this.rbtnOffice365.UseVisualStyleBackColor = true;
            this.rbtnOffice365.CheckedChanged += new System.EventHandler(this.rbtnOffice365_CheckedChanged);
            // 
            // rbtnOnPremises
            // 
            this.rbtnOnPremises.AutoSize = true;
            this.rbtnOnPremises.Checked = true;
            this.rbtnOnPremises.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtnOnPremises.Location = new System.Drawing.Point(192, 43);
            this.rbtnOnPremises.Name = "rbtnOnPremises";
            this.rbtnOnPremises.Size = new System.Drawing.Size(107, 21);
            this.rbtnOnPremises.TabIndex = 2;
            this.rbtnOnPremises.TabStop = true;
            this.rbtnOnPremises.Text = "On-premises";
            this.rbtnOnPremises.UseVisualStyleBackColor = true;
            this.rbtnOnPremises.CheckedChanged += new System.EventHandler(this.rbtnOnPremises_CheckedChanged);
            // 
            // lblDeploymentType
            // 
            this.lblDeploymentType.AutoSize = true;
            this.lblDeploymentType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeploymentType.Location = new System.Drawing.Point(13, 45);
            this.lblDeploymentType.Name = "lblDeploymentType";
            this.lblDeploymentType.Size = new System.Drawing.Size(119, 17);
            this.lblDeploymentType.TabIndex = 1;
            this.lblDeploymentType.Text = "Deployment Type";
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogin.ForeColor = System.Drawing.Color.Black;
            this.lblLogin.Location = new System.Drawing.Point(9, 10);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(54, 22);
            this.lblLogin.TabIndex = 0;
            this.lblLogin.Text = "Login";
            // 
            // pnlOnPremisesLogin
            // 
            this.pnlOnPremisesLogin.Controls.Add(this.lblServer);
            this.pnlOnPremisesLogin.Controls.Add(this.chkBoxDisplayListOfOrgs);
            this.pnlOnPremisesLogin.Controls.Add(this.txtServer);
            this.pnlOnPremisesLogin.Controls.Add(this.txtOnPremisesDomain);
            this.pnlOnPremisesLogin.Controls.Add(this.lblPort);
            this.pnlOnPremisesLogin.Controls.Add(this.lblDomain);
            this.pnlOnPremisesLogin.Controls.Add(this.txtPort);
            this.pnlOnPremisesLogin.Controls.Add(this.txtOnPremisesPassword);
            this.pnlOnPremisesLogin.Controls.Add(this.chkSSL);
            this.pnlOnPremisesLogin.Controls.Add(this.lblOnPremisesPassword);
            this.pnlOnPremisesLogin.Controls.Add(this.lblAuthenticationSource);
            this.pnlOnPremisesLogin.Controls.Add(this.txtOnPremisesUserName);
            this.pnlOnPremisesLogin.Controls.Add(this.cmbBoxAuthenticationSource);
            this.pnlOnPremisesLogin.Controls.Add(this.lblOnPremisesUserName);
            this.pnlOnPremisesLogin.Controls.Add(this.chkUseDefaultCredentials);
            this.pnlOnPremisesLogin.Location = new System.Drawing.Point(0, 65);
            this.pnlOnPremisesLogin.Name = "pnlOnPremisesLogin";
            this.pnlOnPremisesLogin.Size = new System.Drawing.Size(467, 316);
            this.pnlOnPremisesLogin.TabIndex = 24;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServer.Location = new System.Drawing.Point(13, 24);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(50, 17);
            this.lblServer.TabIndex = 4;
            this.lblServer.Text = "Server";
            // 
            // chkBoxDisplayListOfOrgs
            // 
            this.chkBoxDisplayListOfOrgs.AutoSize = true;
            this.chkBoxDisplayListOfOrgs.Checked = true;
            this.chkBoxDisplayListOfOrgs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxDisplayListOfOrgs.Enabled = false;
            this.chkBoxDisplayListOfOrgs.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxDisplayListOfOrgs.Location = new System.Drawing.Point(16, 293);
            this.chkBoxDisplayListOfOrgs.Name = "chkBoxDisplayListOfOrgs";
            this.chkBoxDisplayListOfOrgs.Size = new System.Drawing.Size(267, 21);
            this.chkBoxDisplayListOfOrgs.TabIndex = 19;
            this.chkBoxDisplayListOfOrgs.Text = "Display List of available Organizations";
            this.chkBoxDisplayListOfOrgs.UseVisualStyleBackColor = true;
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(192, 24);
            this.txtServer.MaxLength = 50;
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(230, 20);
            this.txtServer.TabIndex = 5;
            // 
            // txtOnPremisesDomain
            // 
            this.txtOnPremisesDomain.Location = new System.Drawing.Point(192, 250);
            this.txtOnPremisesDomain.Name = "txtOnPremisesDomain";
            this.txtOnPremisesDomain.Size = new System.Drawing.Size(230, 20);
            this.txtOnPremisesDomain.TabIndex = 18;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPort.Location = new System.Drawing.Point(13, 62);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(34, 17);
            this.lblPort.TabIndex = 6;
            this.lblPort.Text = "Port";
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDomain.Location = new System.Drawing.Point(13, 251);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(56, 17);
            this.lblDomain.TabIndex = 17;
            this.lblDomain.Text = "Domain";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(192, 59);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(66, 20);
            this.txtPort.TabIndex = 7;
            // 
            // txtOnPremisesPassword
            // 
            this.txtOnPremisesPassword.Location = new System.Drawing.Point(192, 213);
            this.txtOnPremisesPassword.Name = "txtOnPremisesPassword";
            this.txtOnPremisesPassword.Size = new System.Drawing.Size(230, 20);
            this.txtOnPremisesPassword.TabIndex = 16;
            this.txtOnPremisesPassword.UseSystemPasswordChar = true;
            // 
            // chkSSL
            // 
            this.chkSSL.AutoSize = true;
            this.chkSSL.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSSL.Location = new System.Drawing.Point(331, 61);
            this.chkSSL.Name = "chkSSL";
            this.chkSSL.Size = new System.Drawing.Size(82, 21);
            this.chkSSL.TabIndex = 8;
            this.chkSSL.Text = "Use SSL";
            this.chkSSL.UseVisualStyleBackColor = true;
            // 
            // lblOnPremisesPassword
            // 
            this.lblOnPremisesPassword.AutoSize = true;
            this.lblOnPremisesPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnPremisesPassword.Location = new System.Drawing.Point(13, 214);
            this.lblOnPremisesPassword.Name = "lblOnPremisesPassword";
            this.lblOnPremisesPassword.Size = new System.Drawing.Size(69, 17);
            this.lblOnPremisesPassword.TabIndex = 15;
            this.lblOnPremisesPassword.Text = "Password";
            // 
            // lblAuthenticationSource
            // 
            this.lblAuthenticationSource.AutoSize = true;
            this.lblAuthenticationSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAuthenticationSource.Location = new System.Drawing.Point(13, 97);
            this.lblAuthenticationSource.Name = "lblAuthenticationSource";
            this.lblAuthenticationSource.Size = new System.Drawing.Size(147, 17);
            this.lblAuthenticationSource.TabIndex = 9;
            this.lblAuthenticationSource.Text = "Authentication Source";
            // 
            // txtOnPremisesUserName
            // 
            this.txtOnPremisesUserName.Location = new System.Drawing.Point(192, 176);
            this.txtOnPremisesUserName.Name = "txtOnPremisesUserName";
            this.txtOnPremisesUserName.Size = new System.Drawing.Size(230, 20);
            this.txtOnPremisesUserName.TabIndex = 14;
            this.txtOnPremisesUserName.MaxLength = 50;
            // 
            // cmbBoxAuthenticationSource
            // 
            this.cmbBoxAuthenticationSource.Enabled = false;
            this.cmbBoxAuthenticationSource.FormattingEnabled = true;
            this.cmbBoxAuthenticationSource.Items.AddRange(new object[] {
            "Active Directory"});
            this.cmbBoxAuthenticationSource.Location = new System.Drawing.Point(192, 97);
            this.cmbBoxAuthenticationSource.Name = "cmbBoxAuthenticationSource";
            this.cmbBoxAuthenticationSource.Size = new System.Drawing.Size(230, 21);
            this.cmbBoxAuthenticationSource.TabIndex = 10;
            // 
            // lblOnPremisesUserName
            // 
            this.lblOnPremisesUserName.AutoSize = true;
            this.lblOnPremisesUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnPremisesUserName.Location = new System.Drawing.Point(13, 177);
            this.lblOnPremisesUserName.Name = "lblOnPremisesUserName";
            this.lblOnPremisesUserName.Size = new System.Drawing.Size(79, 17);
            this.lblOnPremisesUserName.TabIndex = 13;
            this.lblOnPremisesUserName.Text = "User Name";
            // 
            // chkUseDefaultCredentials
            // 
            this.chkUseDefaultCredentials.AutoSize = true;
            this.chkUseDefaultCredentials.Checked = true;
            this.chkUseDefaultCredentials.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseDefaultCredentials.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkUseDefaultCredentials.Location = new System.Drawing.Point(192, 140);
            this.chkUseDefaultCredentials.Name = "chkUseDefaultCredentials";
            this.chkUseDefaultCredentials.Size = new System.Drawing.Size(176, 21);
            this.chkUseDefaultCredentials.TabIndex = 11;
            this.chkUseDefaultCredentials.Text = "Use Default Credentials";
            this.chkUseDefaultCredentials.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkUseDefaultCredentials.UseVisualStyleBackColor = true;
            this.chkUseDefaultCredentials.CheckedChanged += new System.EventHandler(this.chkUseDefaultCredentials_CheckedChanged);
            // 
            // pnlOnlineLogin
            // 
            this.pnlOnlineLogin.Controls.Add(this.chkBoxOnlineDisplayListOfOrgs);
            this.pnlOnlineLogin.Controls.Add(this.txtOnlinePassword);
            this.pnlOnlineLogin.Controls.Add(this.lblOnlinePassword);
            this.pnlOnlineLogin.Controls.Add(this.txtOnlineUserName);
            this.pnlOnlineLogin.Controls.Add(this.lblOnlineUserName);
            this.pnlOnlineLogin.Controls.Add(this.cmbOnlineRegion);
            this.pnlOnlineLogin.Controls.Add(this.lblOnlineRegion);
            this.pnlOnlineLogin.Location = new System.Drawing.Point(364, 160);
            this.pnlOnlineLogin.Name = "pnlOnlineLogin";
            this.pnlOnlineLogin.Size = new System.Drawing.Size(467, 183);
            this.pnlOnlineLogin.TabIndex = 21;
            // 
            // chkBoxOnlineDisplayListOfOrgs
            // 
            this.chkBoxOnlineDisplayListOfOrgs.AutoSize = true;
            this.chkBoxOnlineDisplayListOfOrgs.Checked = true;
            this.chkBoxOnlineDisplayListOfOrgs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxOnlineDisplayListOfOrgs.Enabled = false;
            this.chkBoxOnlineDisplayListOfOrgs.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxOnlineDisplayListOfOrgs.Location = new System.Drawing.Point(13, 139);
            this.chkBoxOnlineDisplayListOfOrgs.Name = "chkBoxOnlineDisplayListOfOrgs";
            this.chkBoxOnlineDisplayListOfOrgs.Size = new System.Drawing.Size(267, 21);
            this.chkBoxOnlineDisplayListOfOrgs.TabIndex = 21;
            this.chkBoxOnlineDisplayListOfOrgs.Text = "Display List of available Organizations";
            this.chkBoxOnlineDisplayListOfOrgs.UseVisualStyleBackColor = true;
            // 
            // txtOnlinePassword
            // 
            this.txtOnlinePassword.Location = new System.Drawing.Point(189, 94);
            this.txtOnlinePassword.Name = "txtOnlinePassword";
            this.txtOnlinePassword.Size = new System.Drawing.Size(230, 20);
            this.txtOnlinePassword.TabIndex = 32;
            this.txtOnlinePassword.UseSystemPasswordChar = true;
            // 
            // lblOnlinePassword
            // 
            this.lblOnlinePassword.AutoSize = true;
            this.lblOnlinePassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnlinePassword.Location = new System.Drawing.Point(10, 95);
            this.lblOnlinePassword.Name = "lblOnlinePassword";
            this.lblOnlinePassword.Size = new System.Drawing.Size(69, 17);
            this.lblOnlinePassword.TabIndex = 31;
            this.lblOnlinePassword.Text = "Password";
            // 
            // txtOnlineUserName
            // 
            this.txtOnlineUserName.Location = new System.Drawing.Point(189, 57);
            this.txtOnlineUserName.Name = "txtOnlineUserName";
            this.txtOnlineUserName.Size = new System.Drawing.Size(230, 20);
            this.txtOnlineUserName.TabIndex = 30;
            this.txtOnlineUserName.MaxLength = 50;
            // 
            // lblOnlineUserName
            // 
            this.lblOnlineUserName.AutoSize = true;
            this.lblOnlineUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnlineUserName.Location = new System.Drawing.Point(10, 58);
            this.lblOnlineUserName.Name = "lblOnlineUserName";
            this.lblOnlineUserName.Size = new System.Drawing.Size(79, 17);
            this.lblOnlineUserName.TabIndex = 29;
            this.lblOnlineUserName.Text = "User Name";
            // 
            // cmbOnlineRegion
            // 
            this.cmbOnlineRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOnlineRegion.FormattingEnabled = true;
            this.cmbOnlineRegion.Location = new System.Drawing.Point(189, 21);
            this.cmbOnlineRegion.Name = "cmbOnlineRegion";
            this.cmbOnlineRegion.Size = new System.Drawing.Size(230, 21);
            this.cmbOnlineRegion.TabIndex = 28;
            // 
            // lblOnlineRegion
            // 
            this.lblOnlineRegion.AutoSize = true;
            this.lblOnlineRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnlineRegion.Location = new System.Drawing.Point(10, 21);
            this.lblOnlineRegion.Name = "lblOnlineRegion";
            this.lblOnlineRegion.Size = new System.Drawing.Size(98, 17);
            this.lblOnlineRegion.TabIndex = 27;
            this.lblOnlineRegion.Text = "Online Region";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(82)))));
            this.label1.Location = new System.Drawing.Point(367, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(465, 25);
            this.label1.TabIndex = 2;
            this.label1.Text = "Unified Service Desk Configuration Delete Tool";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(82)))));
            this.label2.Location = new System.Drawing.Point(369, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(186, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Microsoft Dynamics CRM";
            // 
            // lblClose
            // 
            this.lblClose.AutoSize = true;
            this.lblClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClose.Location = new System.Drawing.Point(814, 9);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(18, 17);
            this.lblClose.TabIndex = 4;
            this.lblClose.Text = "X";
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            // 
            // lblMinimize
            // 
            this.lblMinimize.AutoSize = true;
            this.lblMinimize.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinimize.Location = new System.Drawing.Point(785, 12);
            this.lblMinimize.Name = "lblMinimize";
            this.lblMinimize.Size = new System.Drawing.Size(14, 17);
            this.lblMinimize.TabIndex = 5;
            this.lblMinimize.Text = "-";
            this.lblMinimize.Click += new System.EventHandler(this.lblMinimize_Click);
            // 
            // pnlOrgsList
            // 
            this.pnlOrgsList.Controls.Add(this.btnOrgsCancel);
            this.pnlOrgsList.Controls.Add(this.lstBoxOrgList);
            this.pnlOrgsList.Controls.Add(this.btnOrgsLogin);
            this.pnlOrgsList.Controls.Add(this.label5);
            this.pnlOrgsList.Location = new System.Drawing.Point(363, 95);
            this.pnlOrgsList.Name = "pnlOrgsList";
            this.pnlOrgsList.Size = new System.Drawing.Size(470, 437);
            this.pnlOrgsList.TabIndex = 6;
            // 
            // btnOrgsCancel
            // 
            this.btnOrgsCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrgsCancel.Location = new System.Drawing.Point(275, 395);
            this.btnOrgsCancel.Name = "btnOrgsCancel";
            this.btnOrgsCancel.Size = new System.Drawing.Size(83, 31);
            this.btnOrgsCancel.TabIndex = 22;
            this.btnOrgsCancel.Text = "Cancel";
            this.btnOrgsCancel.UseVisualStyleBackColor = true;
            this.btnOrgsCancel.Click += new System.EventHandler(this.btnOrgsCancel_Click);
            // 
            // lstBoxOrgList
            // 
            this.lstBoxOrgList.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBoxOrgList.FormattingEnabled = true;
            this.lstBoxOrgList.ItemHeight = 16;
            this.lstBoxOrgList.Location = new System.Drawing.Point(16, 72);
            this.lstBoxOrgList.Name = "lstBoxOrgList";
            this.lstBoxOrgList.Size = new System.Drawing.Size(434, 260);
            this.lstBoxOrgList.TabIndex = 2;
            // 
            // btnOrgsLogin
            // 
            this.btnOrgsLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrgsLogin.Location = new System.Drawing.Point(136, 395);
            this.btnOrgsLogin.Name = "btnOrgsLogin";
            this.btnOrgsLogin.Size = new System.Drawing.Size(83, 31);
            this.btnOrgsLogin.TabIndex = 21;
            this.btnOrgsLogin.Text = "Login";
            this.btnOrgsLogin.UseVisualStyleBackColor = true;
            this.btnOrgsLogin.Click += new System.EventHandler(this.btnOrgsLogin_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(82)))));
            this.label5.Location = new System.Drawing.Point(13, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(450, 41);
            this.label5.TabIndex = 1;
            this.label5.Text = "Multiple CRM Organizations are available to you. Please choose the CRM Organization you would like to connect for Configuration Delete.";
            // 
            // pnlDeleteRetrieve
            // 
            this.pnlDeleteRetrieve.Controls.Add(this.lblOrgName);
            this.pnlDeleteRetrieve.Controls.Add(this.dGVDeleteRetrieveStatus);
            this.pnlDeleteRetrieve.Controls.Add(this.btnRetrieve);
            this.pnlDeleteRetrieve.Controls.Add(this.btnDelCancel);
            this.pnlDeleteRetrieve.Controls.Add(this.btnDelete);
            this.pnlDeleteRetrieve.Controls.Add(this.lbl);
            this.pnlDeleteRetrieve.Location = new System.Drawing.Point(364, 95);
            this.pnlDeleteRetrieve.Name = "pnlDeleteRetrieve";
            this.pnlDeleteRetrieve.Size = new System.Drawing.Size(470, 437);
            this.pnlDeleteRetrieve.TabIndex = 23;
            // 
            // lblOrgName
            // 
            this.lblOrgName.AutoSize = true;
            this.lblOrgName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrgName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(82)))));
            this.lblOrgName.Location = new System.Drawing.Point(14, 43);
            this.lblOrgName.Name = "lblOrgName";
            this.lblOrgName.Size = new System.Drawing.Size(31, 15);
            this.lblOrgName.TabIndex = 25;
            this.lblOrgName.Text = "........";
            // 
            // dGVDeleteRetrieveStatus
            // 
            this.dGVDeleteRetrieveStatus.BackgroundColor = System.Drawing.Color.White;
            this.dGVDeleteRetrieveStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGVDeleteRetrieveStatus.Location = new System.Drawing.Point(17, 72);
            this.dGVDeleteRetrieveStatus.MultiSelect = false;
            this.dGVDeleteRetrieveStatus.Name = "dGVDeleteRetrieveStatus";
            this.dGVDeleteRetrieveStatus.ReadOnly = true;
            this.dGVDeleteRetrieveStatus.Size = new System.Drawing.Size(435, 276);
            this.dGVDeleteRetrieveStatus.TabIndex = 24;
            // 
            // btnRetrieve
            // 
            this.btnRetrieve.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRetrieve.Location = new System.Drawing.Point(209, 394);
            this.btnRetrieve.Name = "btnRetrieve";
            this.btnRetrieve.Size = new System.Drawing.Size(83, 31);
            this.btnRetrieve.TabIndex = 23;
            this.btnRetrieve.Text = "Retrieve";
            this.btnRetrieve.UseVisualStyleBackColor = true;
            this.btnRetrieve.Click += new System.EventHandler(this.btnRetrieve_Click);
            // 
            // btnDelCancel
            // 
            this.btnDelCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelCancel.Location = new System.Drawing.Point(336, 394);
            this.btnDelCancel.Name = "btnDelCancel";
            this.btnDelCancel.Size = new System.Drawing.Size(83, 31);
            this.btnDelCancel.TabIndex = 22;
            this.btnDelCancel.Text = "Cancel";
            this.btnDelCancel.UseVisualStyleBackColor = true;
            this.btnDelCancel.Click += new System.EventHandler(this.btnDelCancel_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.Location = new System.Drawing.Point(74, 395);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(83, 31);
            this.btnDelete.TabIndex = 21;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lbl
            // 
            this.lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(30)))), ((int)(((byte)(82)))));
            this.lbl.Location = new System.Drawing.Point(13, 11);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(450, 21);
            this.lbl.TabIndex = 1;
            this.lbl.Text = "Click appropriate Button to Perform action";
            // 
            // LoginScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(845, 534);
            this.Controls.Add(this.pnlDeleteRetrieve);
            this.Controls.Add(this.pnlOrgsList);
            this.Controls.Add(this.lblMinimize);
            this.Controls.Add(this.lblClose);
            this.Controls.Add(this.pnlOnlineLogin);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pnlLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LoginScreen";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlLogin.ResumeLayout(false);
            this.pnlLogin.PerformLayout();
            this.pnlOnPremisesLogin.ResumeLayout(false);
            this.pnlOnPremisesLogin.PerformLayout();
            this.pnlOnlineLogin.ResumeLayout(false);
            this.pnlOnlineLogin.PerformLayout();
            this.pnlOrgsList.ResumeLayout(false);
            this.pnlDeleteRetrieve.ResumeLayout(false);
            this.pnlDeleteRetrieve.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGVDeleteRetrieveStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
