namespace AisIssoClientBase
{
    partial class FormAisLogin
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAisLogin));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxAddrWCF = new DevExpress.XtraEditors.ComboBoxEdit();
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pbPortal = new System.Windows.Forms.PictureBox();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxConnects = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddrWCF.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPortal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxConnects.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.label1, DevExpress.Utils.DefaultBoolean.Default);
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(378, 417);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 19);
            this.label1.TabIndex = 7;
            this.label1.Text = "Набор данных";
            // 
            // label2
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.label2, DevExpress.Utils.DefaultBoolean.Default);
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(18, 417);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 19);
            this.label2.TabIndex = 10;
            this.label2.Text = "Адрес сервера";
            // 
            // textBoxAddrWCF
            // 
            this.textBoxAddrWCF.Location = new System.Drawing.Point(150, 414);
            this.textBoxAddrWCF.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.textBoxAddrWCF.Name = "textBoxAddrWCF";
            this.textBoxAddrWCF.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.textBoxAddrWCF.Size = new System.Drawing.Size(180, 28);
            this.textBoxAddrWCF.TabIndex = 9;
            this.textBoxAddrWCF.TabStop = false;
            this.textBoxAddrWCF.ToolTip = "Укажите адрес сервера в локальной сети. Для обновления поля \"Набор данных\" нажмите " +
    "клавишу \"Ввод\"";
            this.textBoxAddrWCF.ToolTipController = this.defaultToolTipController.DefaultController;
            this.textBoxAddrWCF.ToolTipTitle = "Адрес сервера";
            this.textBoxAddrWCF.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxAddrWCF_KeyUp);
            // 
            // label3
            // 
            this.defaultToolTipController.DefaultController.AllowHtmlText = true;
            this.defaultToolTipController.SetAllowHtmlText(this.label3, DevExpress.Utils.DefaultBoolean.Default);
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(18, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(155, 27);
            this.label3.TabIndex = 18;
            this.label3.Text = "АИС ИССО-Н";
            // 
            // label4
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.label4, DevExpress.Utils.DefaultBoolean.Default);
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(18, 177);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(449, 135);
            this.label4.TabIndex = 19;
            this.label4.Text = "Автоматизированная система управления и обработки информации по искусственным доро" +
    "жным сооружениям";
            // 
            // pbPortal
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.pbPortal, DevExpress.Utils.DefaultBoolean.Default);
            this.pbPortal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPortal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbPortal.Image = global::AisIssoClientBase.Properties.Resources.icon256_3;
            this.pbPortal.Location = new System.Drawing.Point(536, 14);
            this.pbPortal.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbPortal.Name = "pbPortal";
            this.pbPortal.Size = new System.Drawing.Size(360, 323);
            this.pbPortal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPortal.TabIndex = 23;
            this.pbPortal.TabStop = false;
            // 
            // pbWarning
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.pbWarning, DevExpress.Utils.DefaultBoolean.Default);
            this.pbWarning.Image = global::AisIssoClientBase.Properties.Resources.cancel_32x32;
            this.pbWarning.Location = new System.Drawing.Point(339, 414);
            this.pbWarning.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(27, 27);
            this.pbWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbWarning.TabIndex = 21;
            this.pbWarning.TabStop = false;
            this.pbWarning.Visible = false;
            // 
            // pictureBoxLogo
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.pictureBoxLogo, DevExpress.Utils.DefaultBoolean.Default);
            this.pictureBoxLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxLogo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxLogo.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(909, 462);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 17;
            this.pictureBoxLogo.TabStop = false;
            // 
            // buttonOk
            // 
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(634, 348);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(254, 39);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Вход";
            this.buttonOk.ToolTip = "Для выполнения входа в систему \\nвведите адрес сервера, укажите набор данных и на" +
    "жмите кнопку \"Вход\"";
            this.buttonOk.ToolTipController = this.defaultToolTipController.DefaultController;
            this.buttonOk.ToolTipTitle = "Вход";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // comboBoxConnects
            // 
            this.comboBoxConnects.Enabled = false;
            this.comboBoxConnects.Location = new System.Drawing.Point(507, 414);
            this.comboBoxConnects.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.comboBoxConnects.Name = "comboBoxConnects";
            this.comboBoxConnects.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxConnects.Size = new System.Drawing.Size(381, 28);
            this.comboBoxConnects.TabIndex = 20;
            this.comboBoxConnects.ToolTip = "Выберите набор данных из списка для работы. Для выполнения функций администрирова" +
    "ния выберите пункт \"Административный вход\"";
            this.comboBoxConnects.ToolTipController = this.defaultToolTipController.DefaultController;
            this.comboBoxConnects.ToolTipTitle = "Набор данных";
            // 
            // FormAisLogin
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(909, 462);
            this.Controls.Add(this.pbPortal);
            this.Controls.Add(this.pbWarning);
            this.Controls.Add(this.comboBoxConnects);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxAddrWCF);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBoxLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormAisLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddrWCF.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPortal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxConnects.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.ComboBoxEdit textBoxAddrWCF;
        protected DevExpress.XtraEditors.SimpleButton buttonOk;
        protected System.Windows.Forms.PictureBox pictureBoxLogo;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxConnects;
        protected DevExpress.Utils.DefaultToolTipController defaultToolTipController;
        private System.Windows.Forms.PictureBox pbWarning;
        private System.Windows.Forms.PictureBox pbPortal;
    }
}
