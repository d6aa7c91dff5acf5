namespace SURUGANOKAZE {
    partial class Form1 {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.checkedListBox_main = new System.Windows.Forms.CheckedListBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ユーザデータ保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.制作者でっていうToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBox_mode = new System.Windows.Forms.ComboBox();
            this.comboBox_category = new System.Windows.Forms.ComboBox();
            this.textBox_keyword = new System.Windows.Forms.TextBox();
            this.comboBox_getnum = new System.Windows.Forms.ComboBox();
            this.button_add = new System.Windows.Forms.Button();
            this.button_delete = new System.Windows.Forms.Button();
            this.button_getdata = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button_selectall = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkedListBox_main
            // 
            this.checkedListBox_main.FormattingEnabled = true;
            this.checkedListBox_main.Location = new System.Drawing.Point(12, 115);
            this.checkedListBox_main.Name = "checkedListBox_main";
            this.checkedListBox_main.Size = new System.Drawing.Size(433, 326);
            this.checkedListBox_main.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(458, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ユーザデータ保存ToolStripMenuItem,
            this.終了ToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(36, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // ユーザデータ保存ToolStripMenuItem
            // 
            this.ユーザデータ保存ToolStripMenuItem.Name = "ユーザデータ保存ToolStripMenuItem";
            this.ユーザデータ保存ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ユーザデータ保存ToolStripMenuItem.Text = "ユーザデータ保存";
            this.ユーザデータ保存ToolStripMenuItem.Click += new System.EventHandler(this.ユーザデータ保存ToolStripMenuItem_Click);
            // 
            // 終了ToolStripMenuItem
            // 
            this.終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            this.終了ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.終了ToolStripMenuItem.Text = "終了";
            this.終了ToolStripMenuItem.Click += new System.EventHandler(this.終了ToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.制作者でっていうToolStripMenuItem});
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // 制作者でっていうToolStripMenuItem
            // 
            this.制作者でっていうToolStripMenuItem.Name = "制作者でっていうToolStripMenuItem";
            this.制作者でっていうToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.制作者でっていうToolStripMenuItem.Text = "制作者：dravarix";
            this.制作者でっていうToolStripMenuItem.Click += new System.EventHandler(this.制作者でっていうToolStripMenuItem_Click);
            // 
            // comboBox_mode
            // 
            this.comboBox_mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_mode.FormattingEnabled = true;
            this.comboBox_mode.Location = new System.Drawing.Point(12, 51);
            this.comboBox_mode.Name = "comboBox_mode";
            this.comboBox_mode.Size = new System.Drawing.Size(124, 20);
            this.comboBox_mode.TabIndex = 2;
            this.comboBox_mode.SelectedIndexChanged += new System.EventHandler(this.comboBox_mode_SelectedIndexChanged);
            // 
            // comboBox_category
            // 
            this.comboBox_category.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_category.FormattingEnabled = true;
            this.comboBox_category.Location = new System.Drawing.Point(142, 51);
            this.comboBox_category.Name = "comboBox_category";
            this.comboBox_category.Size = new System.Drawing.Size(212, 20);
            this.comboBox_category.TabIndex = 3;
            // 
            // textBox_keyword
            // 
            this.textBox_keyword.Location = new System.Drawing.Point(142, 51);
            this.textBox_keyword.Name = "textBox_keyword";
            this.textBox_keyword.Size = new System.Drawing.Size(212, 19);
            this.textBox_keyword.TabIndex = 4;
            // 
            // comboBox_getnum
            // 
            this.comboBox_getnum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_getnum.FormattingEnabled = true;
            this.comboBox_getnum.Location = new System.Drawing.Point(360, 51);
            this.comboBox_getnum.Name = "comboBox_getnum";
            this.comboBox_getnum.Size = new System.Drawing.Size(85, 20);
            this.comboBox_getnum.TabIndex = 5;
            // 
            // button_add
            // 
            this.button_add.Location = new System.Drawing.Point(12, 83);
            this.button_add.Name = "button_add";
            this.button_add.Size = new System.Drawing.Size(81, 20);
            this.button_add.TabIndex = 6;
            this.button_add.Text = "追加";
            this.button_add.UseVisualStyleBackColor = true;
            this.button_add.Click += new System.EventHandler(this.button_add_Click);
            // 
            // button_delete
            // 
            this.button_delete.Location = new System.Drawing.Point(99, 83);
            this.button_delete.Name = "button_delete";
            this.button_delete.Size = new System.Drawing.Size(81, 20);
            this.button_delete.TabIndex = 7;
            this.button_delete.Text = "削除";
            this.button_delete.UseVisualStyleBackColor = true;
            this.button_delete.Click += new System.EventHandler(this.button_delete_Click);
            // 
            // button_getdata
            // 
            this.button_getdata.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.button_getdata.Location = new System.Drawing.Point(360, 77);
            this.button_getdata.Name = "button_getdata";
            this.button_getdata.Size = new System.Drawing.Size(85, 29);
            this.button_getdata.TabIndex = 8;
            this.button_getdata.Text = "データ取得";
            this.button_getdata.UseVisualStyleBackColor = false;
            this.button_getdata.Click += new System.EventHandler(this.button_getdata_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "取得モード：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(358, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "取得件数";
            // 
            // button_selectall
            // 
            this.button_selectall.Location = new System.Drawing.Point(186, 83);
            this.button_selectall.Name = "button_selectall";
            this.button_selectall.Size = new System.Drawing.Size(81, 20);
            this.button_selectall.TabIndex = 11;
            this.button_selectall.Text = "全選択";
            this.button_selectall.UseVisualStyleBackColor = true;
            this.button_selectall.Click += new System.EventHandler(this.button_selectall_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 450);
            this.Controls.Add(this.button_selectall);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_getdata);
            this.Controls.Add(this.button_delete);
            this.Controls.Add(this.button_add);
            this.Controls.Add(this.comboBox_getnum);
            this.Controls.Add(this.textBox_keyword);
            this.Controls.Add(this.comboBox_category);
            this.Controls.Add(this.comboBox_mode);
            this.Controls.Add(this.checkedListBox_main);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "SURUGANOKAZE Ver.0.2";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox checkedListBox_main;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 制作者でっていうToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBox_mode;
        private System.Windows.Forms.ComboBox comboBox_category;
        private System.Windows.Forms.TextBox textBox_keyword;
        private System.Windows.Forms.ComboBox comboBox_getnum;
        private System.Windows.Forms.Button button_add;
        private System.Windows.Forms.Button button_delete;
        private System.Windows.Forms.Button button_getdata;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem 終了ToolStripMenuItem;
        private System.Windows.Forms.Button button_selectall;
        private System.Windows.Forms.ToolStripMenuItem ユーザデータ保存ToolStripMenuItem;
    }
}
