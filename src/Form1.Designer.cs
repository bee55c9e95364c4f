namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.axHwpCtrl1 = new AxHWPCONTROLLib.AxHwpCtrl();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button_save = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.button1 = new System.Windows.Forms.Button();
            this.panel_progress = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button_pdf = new System.Windows.Forms.Button();
            this.panel_progress2 = new System.Windows.Forms.Panel();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button_gaup = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.올리기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.내려받기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.미리보기ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.삭제ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.button3 = new System.Windows.Forms.Button();
            this.button_cloudweek = new System.Windows.Forms.Button();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.주간학습올리기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.주간학습내려받기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.미리보기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.삭제ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button_pic = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.axHwpCtrl1)).BeginInit();
            this.panel_progress.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // axHwpCtrl1
            // 
            this.axHwpCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axHwpCtrl1.Enabled = true;
            this.axHwpCtrl1.Location = new System.Drawing.Point(0, 30);
            this.axHwpCtrl1.Margin = new System.Windows.Forms.Padding(0);
            this.axHwpCtrl1.Name = "axHwpCtrl1";
            this.axHwpCtrl1.Size = new System.Drawing.Size(900, 630);
            this.axHwpCtrl1.TabIndex = 0;
            // 
            // button_save
            // 
            this.button_save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_save.Location = new System.Drawing.Point(3, 3);
            this.button_save.Name = "button_save";
            this.button_save.Size = new System.Drawing.Size(90, 24);
            this.button_save.TabIndex = 1;
            this.button_save.Text = "HWP저장";
            this.button_save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_save.Click += new System.EventHandler(this.button_save_Click);
            // 
            // button_pdf
            // 
            this.button_pdf.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_pdf.Location = new System.Drawing.Point(96, 3);
            this.button_pdf.Name = "button_pdf";
            this.button_pdf.Size = new System.Drawing.Size(90, 24);
            this.button_pdf.TabIndex = 2;
            this.button_pdf.Text = "PDF저장";
            this.button_pdf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_pdf.Visible = false;
            this.button_pdf.Click += new System.EventHandler(this.button_pdf_Click);
            // 
            // button_pic
            // 
            this.button_pic.Location = new System.Drawing.Point(189, 3);
            this.button_pic.Name = "button_pic";
            this.button_pic.Size = new System.Drawing.Size(80, 24);
            this.button_pic.TabIndex = 3;
            this.button_pic.Text = "그림저장";
            this.button_pic.Click += new System.EventHandler(this.button_pic_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(272, 3);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 24);
            this.button3.TabIndex = 4;
            this.button3.Text = "높이맞춤";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(355, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 24);
            this.button1.TabIndex = 5;
            this.button1.Text = "합치기";
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // button_cloudweek
            // 
            this.button_cloudweek.Location = new System.Drawing.Point(438, 3);
            this.button_cloudweek.Name = "button_cloudweek";
            this.button_cloudweek.Size = new System.Drawing.Size(110, 24);
            this.button_cloudweek.TabIndex = 6;
            this.button_cloudweek.Text = "주간학습 클라우드";
            this.button_cloudweek.Click += new System.EventHandler(this.button4_Click);
            // 
            // button_gaup
            // 
            this.button_gaup.Location = new System.Drawing.Point(551, 3);
            this.button_gaup.Name = "button_gaup";
            this.button_gaup.Size = new System.Drawing.Size(110, 24);
            this.button_gaup.TabIndex = 7;
            this.button_gaup.Text = "가정통신 학년공유";
            this.button_gaup.Click += new System.EventHandler(this.button_gaup_Click);
            // 
            // panel_progress
            // 
            this.panel_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_progress.Controls.Add(this.progressBar1);
            this.panel_progress.Location = new System.Drawing.Point(500, 30);
            this.panel_progress.Name = "panel_progress";
            this.panel_progress.Size = new System.Drawing.Size(400, 50);
            this.panel_progress.TabIndex = 8;
            this.panel_progress.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(5, 28);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(390, 16);
            this.progressBar1.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.올리기ToolStripMenuItem,
            this.내려받기ToolStripMenuItem,
            this.toolStripSeparator2,
            this.미리보기ToolStripMenuItem1,
            this.삭제ToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // 올리기ToolStripMenuItem
            // 
            this.올리기ToolStripMenuItem.Name = "올리기ToolStripMenuItem";
            this.올리기ToolStripMenuItem.Text = "올리기";
            this.올리기ToolStripMenuItem.Click += new System.EventHandler(this.올리기ToolStripMenuItem_Click);
            // 
            // 내려받기ToolStripMenuItem
            // 
            this.내려받기ToolStripMenuItem.Name = "내려받기ToolStripMenuItem";
            this.내려받기ToolStripMenuItem.Text = "내려받기";
            this.내려받기ToolStripMenuItem.Click += new System.EventHandler(this.내려받기ToolStripMenuItem_Click);
            // 
            // 미리보기ToolStripMenuItem1
            // 
            this.미리보기ToolStripMenuItem1.Name = "미리보기ToolStripMenuItem1";
            this.미리보기ToolStripMenuItem1.Text = "미리보기";
            this.미리보기ToolStripMenuItem1.Click += new System.EventHandler(this.미리보기ToolStripMenuItem1_Click);
            // 
            // 삭제ToolStripMenuItem1
            // 
            this.삭제ToolStripMenuItem1.Name = "삭제ToolStripMenuItem1";
            this.삭제ToolStripMenuItem1.Text = "삭제";
            this.삭제ToolStripMenuItem1.Click += new System.EventHandler(this.삭제ToolStripMenuItem1_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.주간학습올리기ToolStripMenuItem,
            this.주간학습내려받기ToolStripMenuItem,
            this.toolStripSeparator1,
            this.미리보기ToolStripMenuItem,
            this.삭제ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            // 
            // 주간학습올리기ToolStripMenuItem
            // 
            this.주간학습올리기ToolStripMenuItem.Name = "주간학습올리기ToolStripMenuItem";
            this.주간학습올리기ToolStripMenuItem.Text = "주간학습 올리기";
            this.주간학습올리기ToolStripMenuItem.Click += new System.EventHandler(this.주간학습올리기ToolStripMenuItem_Click);
            // 
            // 주간학습내려받기ToolStripMenuItem
            // 
            this.주간학습내려받기ToolStripMenuItem.Name = "주간학습내려받기ToolStripMenuItem";
            this.주간학습내려받기ToolStripMenuItem.Text = "주간학습 내려받기";
            this.주간학습내려받기ToolStripMenuItem.Click += new System.EventHandler(this.주간학습내려받기ToolStripMenuItem_Click);
            // 
            // 미리보기ToolStripMenuItem
            // 
            this.미리보기ToolStripMenuItem.Name = "미리보기ToolStripMenuItem";
            this.미리보기ToolStripMenuItem.Text = "미리보기";
            this.미리보기ToolStripMenuItem.Click += new System.EventHandler(this.미리보기ToolStripMenuItem_Click);
            // 
            // 삭제ToolStripMenuItem
            // 
            this.삭제ToolStripMenuItem.Name = "삭제ToolStripMenuItem";
            this.삭제ToolStripMenuItem.Text = "삭제";
            this.삭제ToolStripMenuItem.Click += new System.EventHandler(this.삭제ToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 660);
            this.Controls.Add(this.panel_progress);
            this.Controls.Add(this.button_gaup);
            this.Controls.Add(this.button_cloudweek);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button_pic);
            this.Controls.Add(this.button_pdf);
            this.Controls.Add(this.button_save);
            this.Controls.Add(this.axHwpCtrl1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "주간학습";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.axHwpCtrl1)).EndInit();
            this.panel_progress.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
