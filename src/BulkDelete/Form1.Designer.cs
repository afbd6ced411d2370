namespace BulkDelete
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBulkDelete = new System.Windows.Forms.Button();
            this.lblOrgURL = new System.Windows.Forms.Label();
            this.lblUserID = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtOrgURL = new System.Windows.Forms.TextBox();
            this.txtUserId = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.rtbEntitiesName = new System.Windows.Forms.RichTextBox();
            this.btnRetrieveCount = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // btnBulkDelete
            // 
            this.btnBulkDelete.Location = new System.Drawing.Point(77, 424);
            this.btnBulkDelete.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnBulkDelete.Name = "btnBulkDelete";
            this.btnBulkDelete.Size = new System.Drawing.Size(89, 19);
            this.btnBulkDelete.TabIndex = 0;
            this.btnBulkDelete.Text = "Bulk Delete";
            this.btnBulkDelete.UseVisualStyleBackColor = true;
            this.btnBulkDelete.Click += new System.EventHandler(this.btnBulkDelete_Click);
            // 
            // lblOrgURL
            // 
            this.lblOrgURL.AutoSize = true;
            this.lblOrgURL.Location = new System.Drawing.Point(24, 64);
            this.lblOrgURL.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOrgURL.Name = "lblOrgURL";
            this.lblOrgURL.Size = new System.Drawing.Size(49, 13);
            this.lblOrgURL.TabIndex = 1;
            this.lblOrgURL.Text = "Org URL";
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(24, 103);
            this.lblUserID.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new System.Drawing.Size(43, 13);
            this.lblUserID.TabIndex = 2;
            this.lblUserID.Text = "User ID";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(24, 141);
            this.lblPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password";
            // 
            // txtOrgURL
            // 
            this.txtOrgURL.Location = new System.Drawing.Point(88, 64);
            this.txtOrgURL.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtOrgURL.Name = "txtOrgURL";
            this.txtOrgURL.Size = new System.Drawing.Size(266, 20);
            this.txtOrgURL.TabIndex = 4;
            // 
            // txtUserId
            // 
            this.txtUserId.Location = new System.Drawing.Point(88, 101);
            this.txtUserId.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.Size = new System.Drawing.Size(266, 20);
            this.txtUserId.TabIndex = 5;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(88, 139);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '@';
            this.txtPassword.Size = new System.Drawing.Size(266, 20);
            this.txtPassword.TabIndex = 6;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(77, 197);
            this.btnConnect.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(89, 19);
            this.btnConnect.TabIndex = 7;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(209, 197);
            this.btnReset.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(89, 19);
            this.btnReset.TabIndex = 8;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // rtbEntitiesName
            // 
            this.rtbEntitiesName.Location = new System.Drawing.Point(26, 237);
            this.rtbEntitiesName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.rtbEntitiesName.Name = "rtbEntitiesName";
            this.rtbEntitiesName.ReadOnly = true;
            this.rtbEntitiesName.Size = new System.Drawing.Size(327, 166);
            this.rtbEntitiesName.TabIndex = 9;
            this.rtbEntitiesName.Text = "undpe_payment\nundpe_paymentstatus\nundpe_utils";
            // 
            // btnRetrieveCount
            // 
            this.btnRetrieveCount.Location = new System.Drawing.Point(209, 424);
            this.btnRetrieveCount.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnRetrieveCount.Name = "btnRetrieveCount";
            this.btnRetrieveCount.Size = new System.Drawing.Size(89, 19);
            this.btnRetrieveCount.TabIndex = 10;
            this.btnRetrieveCount.Text = "Retrieve Count";
            this.btnRetrieveCount.UseVisualStyleBackColor = true;
            this.btnRetrieveCount.Click += new System.EventHandler(this.btnRetrieveCount_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(17, 37);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.groupBox1.Size = new System.Drawing.Size(346, 137);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Organization Details";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(26, 464);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(327, 166);
            this.richTextBox1.TabIndex = 12;
            this.richTextBox1.Text = "";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 661);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.btnRetrieveCount);
            this.Controls.Add(this.rtbEntitiesName);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUserId);
            this.Controls.Add(this.txtOrgURL);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUserID);
            this.Controls.Add(this.lblOrgURL);
            this.Controls.Add(this.btnBulkDelete);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnBulkDelete;
        private System.Windows.Forms.Label lblOrgURL;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtOrgURL;
        private System.Windows.Forms.TextBox txtUserId;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.RichTextBox rtbEntitiesName;
        private System.Windows.Forms.Button btnRetrieveCount;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RichTextBox richTextBox1;
    }
}
