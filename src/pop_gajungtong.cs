/*
 * A dialog that hosts an HWP document control to show and edit a notice document, and to move
 * content between document files through the clipboard. The Load handler picks a mode. When an
 * upload file is set, it pastes the clipboard into that file. Otherwise, when a preview path is
 * set, it opens that file for viewing. Public helpers either copy a named field's contents from a
 * source document to the clipboard, or paste the clipboard into a target field and save, so a copy
 * call has to come before the matching paste. The window's position, size and maximized state are
 * kept in the current-user registry: they are read on load and written on closing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace dravalio.schoolmaster.hmake_week
{
    public class pop_gajungtong : Form
    {
        //레지스트리 위치
        const string RegRoot = "Software\\BelbeVel\\SchoolMaster\\2012";
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that both registry routines use, built from the constant
        /// root plus the form name.
        /// </summary>
        private string RegSetting = RegRoot + "\\pop_gajungtong";

        private System.ComponentModel.IContainer components = null;
        private AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;

        public pop_gajungtong()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the two file paths before Load runs, so a non-empty ufile sends the Load handler
        /// into the upload-file branch instead of the preview branch.
        /// </summary>
        public pop_gajungtong(string dfile, string ufile)
        {
            InitializeComponent();
            downfile = dfile;
            upfile = ufile;
        }

        #region 변수
        private string preview = "";
        private string preview_jj = "";
        private string hakgi="";
        private string weekt = "";
        private string upfile = "";
        private string downfile = "";
        /// <summary>
        /// save_upfile compares this with 800 and resizes the target field's text only when it
        /// differs, passing it straight through as the CharShape Height value.
        /// </summary>
        private int fontsize_come = 800;
        /// <summary>
        /// Registered with the control under "FilePathCheckDLL" before every Open call in this
        /// form.
        /// </summary>
        private string modulename = "FilePathCheckerModuleExample_sm";
        #endregion

        #region "속성"

        public string Preview
        {
            set { preview = value; }
            get { return preview; }
        }
        public string Preview_jj
        {
            set { preview_jj = value; }
            get { return preview_jj; }
        }

        public string Hakgi
        {
            set { hakgi = value; }
            get { return hakgi; }
        }
        public string Weekt
        {
            set { weekt = value; }
            get { return weekt; }
        }
        public string Upfile
        {
            set { upfile = value; }
            get { return upfile; }
        }
        public string Downfile
        {
            set { downfile = value; }
            get { return downfile; }
        }
        public int Fontsize_come
        {
            set { fontsize_come = value; }
            get { return fontsize_come; }
        }
        #endregion

        #region "폼 레지스트리 처리 "
        //폼 상태 레지스트리 저장
        private void save_regi()
        {
            // Nothing is written while minimized, so the minimized window's geometry never
            // replaces the last normal one stored.
            if (this.WindowState == FormWindowState.Minimized)
            {
                return;
            }
            try
            {
                // Opens the key writable and creates it when missing. Every registry failure falls
                // into the empty catch below, so a failed save only loses the stored geometry.
                RegistryKey skey = Registry.CurrentUser.OpenSubKey(RegSetting, true);
                if (skey == null)
                {
                    skey = Registry.CurrentUser.CreateSubKey(RegSetting);
                }
                int pos_x = 10;
                int pos_y = 10;

                try
                {
                    pos_x = this.Location.X;
                    pos_y = this.Location.Y;
                }
                catch
                {
                    pos_x = 10;
                    pos_y = 10;
                }
                skey.SetValue("positionX", pos_x, RegistryValueKind.DWord);
                skey.SetValue("positionY", pos_y, RegistryValueKind.DWord);

                skey.SetValue("sizeX", this.Size.Width, RegistryValueKind.DWord);
                skey.SetValue("sizeY", this.Size.Height, RegistryValueKind.DWord);

                if (this.WindowState == FormWindowState.Maximized)
                {
                    skey.SetValue("max", 1, RegistryValueKind.DWord);
                }
                else
                {
                    skey.SetValue("max", 0, RegistryValueKind.DWord);
                }
                skey.Close();
            }
            catch { }
        }
        //폼 상태 레지스트리 불러오기
        private void load_regi()
        {
            using (RegistryKey skey = Registry.CurrentUser.OpenSubKey(RegSetting))
            {
                if (skey != null)
                {
                    // The primary screen's bounds are the upper limits for the restored position
                    // and size.
                    int nb_width = Screen.PrimaryScreen.Bounds.Width;
                    int nb_height = Screen.PrimaryScreen.Bounds.Height;
                    //폼 위치
                    try
                    {
                        int pos_x = 10;
                        int pos_y = 10;
                        // GetValue returns null for a missing value, so ToString throws, and the
                        // catch skips only this section and keeps the designer position.
                        string reg_x = skey.GetValue("positionX").ToString();
                        string reg_y = skey.GetValue("positionY").ToString();
                        // Strings of five or more characters are ignored and the position stays
                        // 10,10. For example, "-32000" has six characters, so it is rejected,
                        // while "-8" has two and is parsed.
                        if (reg_x.Length < 5 && reg_y.Length < 5)
                        {
                            pos_x = int.Parse(reg_x);
                            pos_y = int.Parse(reg_y);
                        }
                        // Only the upper edges are checked. For example, 300,200 on a 1920x1080
                        // screen is applied manually, but 2000,200 falls back to centering on the
                        // parent.
                        if (pos_x < nb_width && pos_y < nb_height)
                        {
                            this.StartPosition = FormStartPosition.Manual;
                            this.Location = new Point(pos_x, pos_y);
                        }
                        else
                        {
                            this.StartPosition = FormStartPosition.CenterParent;
                        }
                    }
                    catch { }
                    //폼 크기
                    try
                    {
                        string reg_x = skey.GetValue("sizeX").ToString();
                        string reg_y = skey.GetValue("sizeY").ToString();
                        int nb_df_width = this.Width;
                        int nb_df_height = this.Height;
                        if (reg_x.Length < 5 && reg_y.Length < 5)
                        {
                            nb_df_width = int.Parse(reg_x);
                            nb_df_height = int.Parse(reg_y);
                        }
                        // The size is accepted only if each side is above 100 and below the screen
                        // dimension. For example, 820x536 on 1920x1080 is kept, and 50x400 leaves
                        // the designer size.
                        if (nb_df_width < nb_width && nb_df_height < nb_height && nb_df_width > 100 && nb_df_height > 100)
                        {
                            this.Size = new Size(nb_df_width, nb_df_height);
                        }
                    }
                    catch { }

                    //폼 상태
                    try
                    {
                        // Unboxes the stored DWord. A missing value makes the cast throw, which is
                        // caught and leaves the window state unchanged.
                        if ((int)(skey.GetValue("max")) == 1)
                        {
                            this.WindowState = FormWindowState.Maximized;
                        }
                    }
                    catch { }
                }

            }
        }
        #endregion

        //로드
        private void pop_gajungtong_Load(object sender, EventArgs e)
        {
            //폼위치 불러오기
            load_regi();
            // The image path is relative to the working directory, like every file path in this
            // form.
            button1.Image = Image.FromFile("imag/web_up_arrow");
            // An upload file takes priority. The return skips the preview branch, so the labels
            // and buttons keep their designer text.
            if (upfile != "")
            {
                view_ga_upfile(downfile, upfile);
                return;
            }

            // Preview mode relabels the cancel button and opens the preview file in the control
            // for the user to edit.
            if (preview != "")
            {
                button2.Text = "닫 기";
                label1.Text = "★ 기존 내용을 보시고 수정해서 올리기를 해도 됩니다.";
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(preview);
                // "1" only relabels the upload button, and "2" edits the table. Any other value
                // leaves the opened document as it is.
                if (preview_jj == "1")
                {
                    button1.Text = "우리반-주간학습 올리기";
                }
                else if (preview_jj == "2")
                {
                     // The guard runs the row removal only when the field is present.
                     // TableCellBlockExtendAbs selects the field's cell block, and TableDeleteRow
                     // then deletes that row before the other field's text is replaced.
                     if (axHwpCtrl1.FieldExist("#$0s3w"))
                     {
                         axHwpCtrl1.MoveToField("#$0s3w");
                         axHwpCtrl1.Run("TableCellBlockExtendAbs");
                         axHwpCtrl1.Run("TableDeleteRow");
                         axHwpCtrl1.PutFieldText("#$0s3", "가정\r\n통신");
                     }
                }
            }
        }
        private void pop_gajungtong_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Geometry is saved while the form is still alive, before FormClosed clears the control.
        /// </summary>
        private void pop_gajungtong_FormClosing(object sender, FormClosingEventArgs e)
        {
            save_regi();
        }

        //업파일을 만들고, 해당문서를 불러와서 저장하기
        public string save_upfile(string upfilename)
        {
            // Copies the template from hdb into bin under the given name, overwriting any earlier
            // copy. It then pastes the clipboard at the field, saves, and clears the control. It
            // returns the bin path, or "" on any exception. The clipboard must already hold
            // content, for example from copy_nae.
            try
            {
                string yangsicfile = "hdb\\weektable_ga";
                string upfilepath = "bin\\" + upfilename;
                if (System.IO.Directory.Exists("bin") == false)
                {
                    System.IO.Directory.CreateDirectory("bin");
                }
                System.IO.File.Copy(yangsicfile, upfilepath, true);
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(upfilepath);

                string fieldname = "#$g3";
                // The font is changed before pasting. set_fieldsell_fontsize2 leaves the cell
                // block selected, so MoveToField repositions the caret before Paste.
                if (fontsize_come != 800)
                {
                    set_fieldsell_fontsize2(fieldname, fontsize_come, axHwpCtrl1);
                }
                axHwpCtrl1.MoveToField(fieldname);
                axHwpCtrl1.Run("Paste");

                axHwpCtrl1.Save(false);
                // The control is emptied after saving, so the next Open in this form starts with
                // no document loaded.
                axHwpCtrl1.Clear(1);
                return upfilepath;
            }
            catch
            {
                return "";
            }
        }

        //문서 복사하기 (이미지 상주형도 복사해 오기)
        //내용부분만 복사해 오기
        public bool copy_nae(string fname)
        {
            try
            {
                // Mono 의 File.Exists 는 상대경로의 \ 를 풀지 않으므로 전체경로로 묻는다.
                if (System.IO.File.Exists(System.IO.Path.GetFullPath(fname)) == false)
                {
                    // A missing source file returns false before the control is touched.
                    return false;
                }
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(fname);
                string fieldname = "#$g3";
                // The clipboard is cleared before copying, so a Copy that fails leaves nothing
                // stale for a later Paste.
                Clipboard.Clear();
                axHwpCtrl1.MoveToField(fieldname);
                axHwpCtrl1.Run("SelectAll");
                axHwpCtrl1.Run("Copy");
                // Only the clipboard keeps the copied content. The source document is unloaded
                // without saving.
                axHwpCtrl1.Clear(1);
                return true;
            }
            catch
            {
                return false;
            }
        }

        //업파일 보이기
        /// <summary>
        /// 가정통신 업파일 열어서 보여주시
        /// </summary>
        /// <param name="filedown">다운로드 파일명</param>
        /// <param name="up_file">업파일명</param>
        public string view_ga_upfile(string filedown, string up_file)
        {
            // Opens the upload file, pastes the clipboard at one field, parks the caret at
            // another, and saves. The document then stays loaded and focused for editing until
            // button1 saves it again or button2 discards it.
            try
            {
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open( up_file );

                string fieldname = "#$g3w";

                axHwpCtrl1.MoveToField(fieldname);
                axHwpCtrl1.Run("Paste");
                fieldname = "#$g3";

                axHwpCtrl1.MoveToField(fieldname);
                axHwpCtrl1.Save(false);
                axHwpCtrl1.Focus();
                return up_file;
            }
            catch
            {
                return "";
            }
        }
        private void button2_Click(object sender, EventArgs e)
        {
            // Discards the document without saving. Setting DialogResult on a modal form closes it
            // with Cancel.
            axHwpCtrl1.Clear(1);
            this.DialogResult = DialogResult.Cancel;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Writes the edited document back to the file it was opened from, then empties the
            // control and closes with OK.
            axHwpCtrl1.Save();
            axHwpCtrl1.Clear(1);
            this.DialogResult = DialogResult.OK;
        }

        private void pop_gajungtong_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Clears the control once more. Errors are ignored, so closing is never blocked by
                // the control.
                axHwpCtrl1.Clear(1);
            }
            catch { }
        }

        //필드정렬셀 폰트 사이즈 지정
        private void set_fieldsell_fontsize2(string fieldname, int fontsize, AxHWPCONTROLLib.AxHwpCtrl hwpctrl)
        {
            // An empty field name skips moving and selecting, so the shape change applies at the
            // control's current caret or selection.
            if (fieldname != "")
            {
                hwpctrl.MoveToField(fieldname);
                hwpctrl.Run("TableCellBlockExtendAbs");
            }

            // Builds a CharShape action, fills its parameter set with the current defaults,
            // overrides only Height and executes it. For example, a fontsize of 1000 is applied as
            // Height 1000.
            HWPCONTROLLib.DHwpAction act = (HWPCONTROLLib.DHwpAction)this.axHwpCtrl1.CreateAction("CharShape");
            HWPCONTROLLib.DHwpParameterSet set = (HWPCONTROLLib.DHwpParameterSet)act.CreateSet();

            act.GetDefault(set);
            set.SetItem("Height", fontsize);
            act.Execute(set);
        }


        //가정통신문 집팩통신 복사하기
        public bool copy_gajungtongsin_clipboard(string ahakgi_ga, string weekt_ga, string dbpath)
        {
            // dbpath is prefixed directly, so it needs its trailing separator: "db\\" gives
            // "db\\gat". An empty dbpath uses "gat" in the working directory and opens a numbered
            // copy from bin2 instead of the original.
            string gatfile = dbpath + "gat";
            try
            {
                //복사할 파일경로 복사하기
                string filename = gatfile;
                if ( dbpath == "" )
                {
                    filename = copy_file_gat(gatfile);
                }
                if ( filename == "" )
                {
                    return false;
                }
                if (File.Exists(gatfile) == false)
                {
                    return false;
                }
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename );
                axHwpCtrl1.Open(filename);

                // The field name joins the two arguments with a hyphen. For example, "1" and "3"
                // give field "1-3".
                string fieldname = ahakgi_ga + "-" + weekt_ga;
                Clipboard.Clear();
                axHwpCtrl1.MoveToField(fieldname);
                axHwpCtrl1.Run("SelectAll");
                axHwpCtrl1.Run("Copy");
                // The source document stays loaded in the control after copying.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works like the other overload, and also returns the character and paragraph shape sets
        /// read at the field position after MoveToField and before SelectAll. Both are null on
        /// every false return.
        /// </summary>
        public bool copy_gajungtongsin_clipboard(string ahakgi_ga, string weekt_ga, string dbpath, out HWPCONTROLLib.DHwpParameterSet pp_mundan, out HWPCONTROLLib.DHwpParameterSet pp_chair)
        {
            string gatfile = dbpath + "gat";
            pp_mundan = null;
            pp_chair = null;
            try
            {
                if (File.Exists(gatfile) == false)
                {
                    pp_chair = null;
                    pp_mundan = null;
                    return false;
                }
                //복사할 파일경로 복사하기
                string filename = gatfile;
                if (dbpath == "")
                {
                    filename = copy_file_gat(gatfile);
                }
                if (filename == "")
                {
                    pp_chair = null;
                    pp_mundan = null;
                    return false;
                }
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(filename);

                string fieldname = ahakgi_ga + "-" + weekt_ga;
                Clipboard.Clear();
                axHwpCtrl1.MoveToField(fieldname);
                pp_chair = (HWPCONTROLLib.DHwpParameterSet)axHwpCtrl1.CharShape;
                pp_mundan = (HWPCONTROLLib.DHwpParameterSet)axHwpCtrl1.ParaShape;

                axHwpCtrl1.Run("SelectAll");
                axHwpCtrl1.Run("Copy");
                return true;
            }
            catch
            {
                pp_chair = null;
                pp_mundan = null;
                return false;
            }
        }

        //가정통신 빈파일복사 gat파일을 bin2폴더에 복사하기
        private string copy_file_gat(string gatfile)
        {
            // Tries bin2\gat0 through bin2\gat199 and copies into the first name that doesn't
            // exist yet. For example, if gat0 and gat1 exist, the result is bin2\gat2. It returns
            // "" when all 200 names are taken, and copy exceptions pass to the caller's catch.
            string str_result = "";
            string copyprefix = "bin2\\gat";
            //bin2폴더에 파일복사하기
            for (int k = 0; k < 200; k++)
            {
                string copyfile = copyprefix + k.ToString();
                if (File.Exists(Path.GetFullPath(copyfile)) == false)
                {
                    File.Copy(gatfile, copyfile, true);
                    str_result = copyfile;
                    break;
                }
            }
            return str_result;
        }

        //기존 학급주간가정통신문 내용가져오기
        public bool paste_gajungtong_nae_gat(string ahakgi_ga, string weekt_ga)
        {
            // Builds the same hyphen-joined field name as the copy methods and pastes into it.
            string fieldname = ahakgi_ga + "-" + weekt_ga;
            return paste_gajungtong_nae_gat(fieldname);
        }
        /// <summary>
        /// Opens "gat" in the working directory and returns false if the file or the field is
        /// absent. It then writes "1" into the field, moves there, deletes that line, pastes the
        /// clipboard in its place, saves and clears. The paste depends on a prior copy.
        /// </summary>
        public bool paste_gajungtong_nae_gat(string fieldname)
        {
            try
            {
                string filename = "gat";
                if (File.Exists(filename) == false)
                {
                    return false;
                }
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(filename);
                if (axHwpCtrl1.FieldExist(fieldname) == false)
                {
                    return false;
                }
                axHwpCtrl1.PutFieldText( fieldname, "1");
                axHwpCtrl1.MoveToField(fieldname);
                axHwpCtrl1.Run("DeleteLine");
                axHwpCtrl1.Run("Paste");
                axHwpCtrl1.Save();
                axHwpCtrl1.Clear(1);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Disposes designer components when called from Dispose(), then lets the base form release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The document control is anchored on all four sides, so it resizes with
        /// the window, and both buttons stay pinned top-right. The control's saved state comes from
        /// the form resources, and the Load, Shown, FormClosing and FormClosed handlers are wired
        /// here, so both constructors must call this first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pop_gajungtong));
            this.axHwpCtrl1 = new AxHWPCONTROLLib.AxHwpCtrl();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.axHwpCtrl1)).BeginInit();
            this.SuspendLayout();
            // 
            // axHwpCtrl1
            // 
            this.axHwpCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axHwpCtrl1.Enabled = true;
            this.axHwpCtrl1.Location = new System.Drawing.Point(0, 55);
            this.axHwpCtrl1.Margin = new System.Windows.Forms.Padding(0);
            this.axHwpCtrl1.Name = "axHwpCtrl1";
            this.axHwpCtrl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axHwpCtrl1.OcxState")));
            this.axHwpCtrl1.Size = new System.Drawing.Size(818, 482);
            this.axHwpCtrl1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(577, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(172, 21);
            this.button1.TabIndex = 2;
            this.button1.Text = "가정통신 학년공유 올리기";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.button2.Location = new System.Drawing.Point(755, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 21);
            this.button2.TabIndex = 3;
            this.button2.Text = "취 소";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("굴림", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.Location = new System.Drawing.Point(1, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(289, 11);
            this.label1.TabIndex = 4;
            this.label1.Text = "▶ 올리면 기존 내용이 올릴 내용으로 덮어쓰기가 됩니다.";
            // 
            // pop_gajungtong
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 536);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.axHwpCtrl1);
            this.MinimizeBox = false;
            this.Name = "pop_gajungtong";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "가정통신";
            this.Load += new System.EventHandler(this.pop_gajungtong_Load);
            this.Shown += new System.EventHandler(this.pop_gajungtong_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.pop_gajungtong_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.pop_gajungtong_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.axHwpCtrl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
