namespace BriveTo
{
    partial class Main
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
            DisposeAll();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cAutoLogin = new System.Windows.Forms.CheckBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.mPosition = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mMD5 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnGetPasscode = new System.Windows.Forms.LinkLabel();
            this.mPassCode = new System.Windows.Forms.TextBox();
            this.mCS = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lstQSL = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lstUsers = new System.Windows.Forms.ListBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.mMsgInput = new System.Windows.Forms.TextBox();
            this.mChat = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lstLogs = new System.Windows.Forms.ListView();
            this.colID = new System.Windows.Forms.ColumnHeader();
            this.colCS = new System.Windows.Forms.ColumnHeader();
            this.colMode = new System.Windows.Forms.ColumnHeader();
            this.colBand = new System.Windows.Forms.ColumnHeader();
            this.colFreq = new System.Windows.Forms.ColumnHeader();
            this.colState = new System.Windows.Forms.ColumnHeader();
            this.colCountry = new System.Windows.Forms.ColumnHeader();
            this.mCounter = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.mCounter);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cAutoLogin);
            this.groupBox1.Controls.Add(this.btnStart);
            this.groupBox1.Controls.Add(this.mPosition);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.mMD5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnGetPasscode);
            this.groupBox1.Controls.Add(this.mPassCode);
            this.groupBox1.Controls.Add(this.mCS);
            this.groupBox1.Controls.Add(this.btnLogin);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(2, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(383, 107);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "BrisaLio.NET and APRS Credentials";
            // 
            // cAutoLogin
            // 
            this.cAutoLogin.AutoSize = true;
            this.cAutoLogin.Location = new System.Drawing.Point(299, 38);
            this.cAutoLogin.Name = "cAutoLogin";
            this.cAutoLogin.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cAutoLogin.Size = new System.Drawing.Size(77, 17);
            this.cAutoLogin.TabIndex = 9;
            this.cAutoLogin.Text = "Auto-Login";
            this.cAutoLogin.UseVisualStyleBackColor = true;
            this.cAutoLogin.CheckedChanged += new System.EventHandler(this.cAutoLogin_CheckedChanged);
            // 
            // btnStart
            // 
            this.btnStart.Enabled = false;
            this.btnStart.Location = new System.Drawing.Point(290, 54);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(86, 42);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "&Start eQSL and APRS";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // mPosition
            // 
            this.mPosition.Enabled = false;
            this.mPosition.Location = new System.Drawing.Point(53, 77);
            this.mPosition.Name = "mPosition";
            this.mPosition.ReadOnly = true;
            this.mPosition.Size = new System.Drawing.Size(126, 20);
            this.mPosition.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Position :";
            // 
            // mMD5
            // 
            this.mMD5.Location = new System.Drawing.Point(114, 17);
            this.mMD5.Name = "mMD5";
            this.mMD5.Size = new System.Drawing.Size(211, 20);
            this.mMD5.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "BrisaLio MD5 Code :";
            // 
            // btnGetPasscode
            // 
            this.btnGetPasscode.AutoSize = true;
            this.btnGetPasscode.Location = new System.Drawing.Point(241, 56);
            this.btnGetPasscode.Name = "btnGetPasscode";
            this.btnGetPasscode.Size = new System.Drawing.Size(47, 13);
            this.btnGetPasscode.TabIndex = 5;
            this.btnGetPasscode.TabStop = true;
            this.btnGetPasscode.Text = "Get One";
            this.btnGetPasscode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnGetPasscode_LinkClicked);
            // 
            // mPassCode
            // 
            this.mPassCode.Location = new System.Drawing.Point(186, 53);
            this.mPassCode.Name = "mPassCode";
            this.mPassCode.ReadOnly = true;
            this.mPassCode.Size = new System.Drawing.Size(53, 20);
            this.mPassCode.TabIndex = 4;
            this.mPassCode.TextChanged += new System.EventHandler(this.mPassCode_TextChanged);
            // 
            // mCS
            // 
            this.mCS.Enabled = false;
            this.mCS.Location = new System.Drawing.Point(53, 53);
            this.mCS.Name = "mCS";
            this.mCS.ReadOnly = true;
            this.mCS.Size = new System.Drawing.Size(70, 20);
            this.mCS.TabIndex = 3;
            this.mCS.TextChanged += new System.EventHandler(this.mCS_TextChanged);
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(331, 9);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(45, 28);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "&Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(126, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Passcode :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Callsign :";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lstQSL);
            this.groupBox2.Location = new System.Drawing.Point(2, 111);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(288, 235);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Packets";
            // 
            // lstQSL
            // 
            this.lstQSL.FormattingEnabled = true;
            this.lstQSL.Location = new System.Drawing.Point(6, 19);
            this.lstQSL.Name = "lstQSL";
            this.lstQSL.Size = new System.Drawing.Size(272, 212);
            this.lstQSL.TabIndex = 0;
            this.lstQSL.SelectedIndexChanged += new System.EventHandler(this.lstQSL_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lstUsers);
            this.groupBox3.Location = new System.Drawing.Point(295, 111);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(90, 235);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Active APRS";
            // 
            // lstUsers
            // 
            this.lstUsers.FormattingEnabled = true;
            this.lstUsers.Location = new System.Drawing.Point(5, 19);
            this.lstUsers.Name = "lstUsers";
            this.lstUsers.Size = new System.Drawing.Size(80, 212);
            this.lstUsers.TabIndex = 0;
            this.lstUsers.SelectedIndexChanged += new System.EventHandler(this.lstUsers_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.mChat);
            this.groupBox4.Controls.Add(this.mMsgInput);
            this.groupBox4.Location = new System.Drawing.Point(388, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(281, 342);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Messages";
            // 
            // mMsgInput
            // 
            this.mMsgInput.Location = new System.Drawing.Point(3, 316);
            this.mMsgInput.Name = "mMsgInput";
            this.mMsgInput.ReadOnly = true;
            this.mMsgInput.Size = new System.Drawing.Size(275, 20);
            this.mMsgInput.TabIndex = 6;
            this.mMsgInput.Text = "*** Still in Development ***";
            // 
            // mChat
            // 
            this.mChat.Location = new System.Drawing.Point(4, 16);
            this.mChat.Multiline = true;
            this.mChat.Name = "mChat";
            this.mChat.ReadOnly = true;
            this.mChat.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.mChat.Size = new System.Drawing.Size(274, 294);
            this.mChat.TabIndex = 7;
            this.mChat.Text = "SYS> *** Welcome to BrisaLio.NET eQSL APRS ***\r\nSYS> *** eQSL and APRS functioning, however ***\r\nSYS> *** Message Section still in Development ***";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lstLogs);
            this.groupBox5.Location = new System.Drawing.Point(672, 4);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(352, 342);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "eQSL";
            // 
            // lstLogs
            // 
            this.lstLogs.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstLogs.AllowDrop = true;
            this.lstLogs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colID,
            this.colCS,
            this.colMode,
            this.colBand,
            this.colFreq,
            this.colState,
            this.colCountry});
            this.lstLogs.Location = new System.Drawing.Point(6, 19);
            this.lstLogs.MultiSelect = false;
            this.lstLogs.Name = "lstLogs";
            this.lstLogs.Size = new System.Drawing.Size(340, 312);
            this.lstLogs.TabIndex = 0;
            this.lstLogs.UseCompatibleStateImageBehavior = false;
            this.lstLogs.View = System.Windows.Forms.View.Details;
            // 
            // colID
            // 
            this.colID.Text = "#";
            this.colID.Width = 20;
            // 
            // colCS
            // 
            this.colCS.Text = "CS";
            this.colCS.Width = 68;
            // 
            // colMode
            // 
            this.colMode.Text = "Mode";
            this.colMode.Width = 51;
            // 
            // colBand
            // 
            this.colBand.Text = "Band";
            this.colBand.Width = 41;
            // 
            // colFreq
            // 
            this.colFreq.Text = "Freq";
            this.colFreq.Width = 45;
            // 
            // colState
            // 
            this.colState.Text = "State";
            this.colState.Width = 47;
            // 
            // colCountry
            // 
            this.colCountry.Text = "Country";
            // 
            // mCounter
            // 
            this.mCounter.Enabled = false;
            this.mCounter.Location = new System.Drawing.Point(199, 77);
            this.mCounter.Name = "mCounter";
            this.mCounter.ReadOnly = true;
            this.mCounter.Size = new System.Drawing.Size(40, 20);
            this.mCounter.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(181, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(20, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "# :";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1025, 347);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BrisaLio.NET ALLMode AgentTool - Auto-Email eQSL and APRS / QSO Tracker (ver Alpha 1.0a) by ZENTEZO";
            this.Load += new System.EventHandler(this.Main_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.LinkLabel btnGetPasscode;
        private System.Windows.Forms.TextBox mPassCode;
        private System.Windows.Forms.TextBox mCS;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox mMD5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox mPosition;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.ListBox lstQSL;
        public System.Windows.Forms.ListBox lstUsers;
        private System.Windows.Forms.CheckBox cAutoLogin;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox mChat;
        private System.Windows.Forms.TextBox mMsgInput;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ColumnHeader colID;
        private System.Windows.Forms.ColumnHeader colCS;
        private System.Windows.Forms.ColumnHeader colMode;
        private System.Windows.Forms.ColumnHeader colBand;
        private System.Windows.Forms.ColumnHeader colFreq;
        private System.Windows.Forms.ColumnHeader colState;
        private System.Windows.Forms.ColumnHeader colCountry;
        public System.Windows.Forms.ListView lstLogs;
        private System.Windows.Forms.TextBox mCounter;
        private System.Windows.Forms.Label label5;
    }
}
