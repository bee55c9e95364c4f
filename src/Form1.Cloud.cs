/*
 * Connects the week-plan editor to cloud storage for two kinds of document, both kept under
 * jugan/{term}/. The first is the class's own weekly file, h_{term}_{week}_{year}_{class}, which
 * is saved from or opened into the embedded HWP control through bin\. The second is the
 * grade-shared notice text, gy_{term}_{week}, kept in a ga{year} subfolder and moved through
 * webdown\ and the #$g3 field. Most handlers run the same steps: pass a login check, fill ayear
 * from usd.ini when it is empty, build those names, ask web_hamsu.Form1 whether the remote file
 * exists, and report the outcome through show_popup_message. A background probe tints the two
 * cloud buttons pink when the files exist, uploads tint them pink, and deletes reset them to
 * white.
 */
using System;
using System.Drawing;
using System.IO;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Media;

using HWPCONTROLLib;

using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.smhamsu;
namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Matches do_working_threadwork so the probe thread can hand its two-character flag string
        /// to the UI thread through Control.Invoke.
        /// </summary>
        private delegate void event_webthred(string exist_flags);

        /// <summary>
        /// Builds a modal notice from kjuclass.Form1 with the given icon, placed relative to this
        /// form's location and size. The dialog result is discarded, so it only informs, and the
        /// dialog is disposed once it closes.
        /// </summary>
        private void show_popup_message(string message, kjuclass.Form1.image_selection icon)
        {
            var frminput = new kjuclass.Form1(1, true, message, "확 인", "아니오", "취소", kjuclass.Form1.poptext_aligion._학부모확인)
            {
                kju_margin_x = 20,
                kju_image_view = true,
                kju_image_size = new System.Drawing.Size(40, 40),
                kju_image = icon,
                kju_Parent_location = this.Location,
                kju_Parent_size = this.Size,
                kju_X_move = -10
            };
            frminput.ShowDialog();

            frminput.Dispose();
        }

        public void start_web_load_thread()
        {
            // When this check fails the probe is skipped entirely and both buttons keep whatever
            // colour they already have.
            bool loginuserok =
            new smhamsu.Class1().loginuserok(false);

            if (loginuserok == false)
            {
                return;
            }
            // A probe still running from an earlier call is aborted before a new thread replaces
            // it in webthread. Any exception here is swallowed, including the null reference
            // thrown on the first call when webthread has not been assigned.
            try
            {
                if (webthread.IsAlive)
                {
                    webthread.Abort();
                }
            }
            catch
            {

            }
            webthread = new Thread(loadweb_setlabel);
            // Background threads do not keep the process alive, so closing the form does not wait
            // for a slow cloud query.
            webthread.IsBackground = true;
            webthread.Start();
        }
        /// <summary>
        /// Runs on the worker thread and must not touch controls directly; all UI changes go
        /// through the Invoke at the end.
        /// </summary>
        private void loadweb_setlabel()
        {
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            // Only single-character years other than "0" and "7" reach the cloud. For example "12"
            // stops here and "3" goes on. An empty value from the ini file has length zero, so it
            // also passes.
            if (ayear == "0" || ayear == "7" || ayear.Length > 1)
            {
                return;
            }

            // The class number is normalised the same way the upload code does it, so the probed
            // name matches the uploaded one.
            string aban = conv_2_isnum(IniControl.getIni(".\\usd.ini", "login", "aban"));
            string path1 = "jugan/" + week_hakgi + "/";
            // With term "1", week "5", year "3" and class "02", the probe looks for
            // jugan/1/h_1_5_3_2 and jugan/1/ga3/gy_1_5.
            string filename1 = "h_" + week_hakgi + "_" + week_weekt + "_" + ayear + "_" + aban;
            string path2 = "jugan/" + week_hakgi + "/ga" + ayear + "/";
            string filename2 = "gy_" + week_hakgi + "_" + week_weekt; 
 
            dravalio.schoolmaster.web_hamsu.Form1 fm = new dravalio.schoolmaster.web_hamsu.Form1(1);
            string exist_flags = "00";
            // do_working_threadwork reads character 0 as the class-file flag and character 1 as
            // the shared-notice flag, so the returned string needs at least two characters.
            exist_flags = fm.file_exist2_withoutlodingform(path1 + filename1, path2 + filename2);

            event_webthred mdelegate =
                new event_webthred(do_working_threadwork);
            // Invoke blocks this thread until the UI thread has applied the flags, because only
            // the thread that created the buttons may change them.
            this.Invoke(mdelegate, new object[] { exist_flags });
        }
        /// <summary>
        /// Flags only ever turn buttons pink here. Returning them to white is left to the delete
        /// handlers.
        /// </summary>
        private void do_working_threadwork(string exist_flags)
        {
            if (exist_flags[0].ToString() == "1")
            {
                button_cloudweek.ForeColor = Color.LightPink; 
            }
            if (exist_flags[1].ToString() == "1")
            {
                button_gaup.ForeColor = Color.LightPink; 
                try
                {
                    // The tooltip and the sound fire only when the notice field is still empty. A
                    // field that is already filled gets the pink button but no prompt. Any
                    // exception from the HWP control or the sound player is swallowed.
                    string g3_text = axHwpCtrl1.GetFieldText("#$g3");
                    if (g3_text == "")
                    {
                        this.toolTip1.Show("가정통신 학년공유자료가 있습니다. 클릭해서 내려받기하면 됩니다.",
                            this.button_gaup, 0, 22, 3000);

                        var mSoundPlayer = new SoundPlayer();
                        mSoundPlayer.SoundLocation = ".\\soun\\ballon";
                        // Play starts the sound and returns without waiting for it to finish, so
                        // the UI thread is not held.
                        mSoundPlayer.Play();
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Returns the local path on success and "" on any failure. A failed login returns "" with
        /// no message, while a missing or failed remote file shows a popup first. Callers therefore
        /// treat "" as "already handled".
        /// </summary>
        private string download_weekhwp()
        {
            string getfilename = "";

            bool isloginpriv = new smhamsu.Class1().loginuserok(true);
            if (!isloginpriv)
            {
                return getfilename;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~

            if (!Directory.Exists("bin"))
            {
                Directory.CreateDirectory("bin");
            }

            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }

            string aban = conv_2_isnum(IniControl.getIni(".\\usd.ini", "login", "aban"));

            string orgfname = "h_" + this.week_hakgi + "_" + this.week_weekt + "_" + ayear + "_" + aban;
            // The local copy drops the term and week, so with year "3" and class "02" it is
            // bin\3_2 for every week.
            string fname = "bin\\" + ayear + "_" + aban;
            string fromwebfolder = "jugan/" + week_hakgi + "/";

            // The previous local copy is removed before downloading, so a stale week cannot be
            // opened if the download does not produce a new file.
            if (File.Exists(Path.GetFullPath(fname)))
            {
                File.Delete(fname);
            }

            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            //클라우드상에 파일이 있는지 확인할것
            if (!fxweb.file_exist(fromwebfolder + orgfname))
            {
                show_popup_message("클라우드에 올려진 " + this.Week_hakgi + "학기 " + week_weekt +
                    "주의 주간학습파일이 없습니다.", kjuclass.Form1.image_selection.image5);
                return getfilename;
            }

            // Fetches the file named orgfname from fromwebfolder into .\bin\. On success the
            // method returns fname, the path download_weekhwp_open then opens.
            if (fxweb.down_one_file_fromweb(fromwebfolder, @".\bin\", orgfname, orgfname, true, "0"))
            {
                return fname;
            }
            else
            {
                show_popup_message("클라우드에 올려진 주간학습파일을 내려받는 데 실패했습니다.", kjuclass.Form1.image_selection.image5);
                return "";
            }
            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~

        }

        /// <summary>
        /// 지금 문서를 bin\{학년}_{반} 으로 저장해서 클라우드에 h_{학기}_{주}_{학년}_{반} 으로 올린다.
        /// </summary>
        private bool upload_weekhwp()
        {
            // Unlike the download path, a failed login returns false with no popup.
            bool isloginpriv = new smhamsu.Class1().loginuserok(true);
            if (!isloginpriv)
            {
                return false;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            if (!Directory.Exists("bin"))
            {
                Directory.CreateDirectory("bin");
            }
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }

            string aban = conv_2_isnum(IniControl.getIni(".\\usd.ini", "login", "aban"));

            string orgfname = "h_" + this.week_hakgi + "_" + this.week_weekt + "_" + ayear + "_" + aban;
            string fname = "bin\\" + ayear + "_" + aban;
            string fromwebfolder = "jugan/" + week_hakgi + "/";

            //로컬에 저장
            this.axHwpCtrl1.SaveAs(fname, "HWP", "lock:FALSE");

            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            // The local file is uploaded under the term- and week-specific name orgfname, so each
            // week's upload is stored separately even though the local path is reused.
            bool rst = fxweb.up_one_file_zip(fromwebfolder, fname, "0", orgfname, "클라우드에 자료를 올리고 있습니다", "성공적으로 자료를 올렸습니다.");
            if (rst)
            {
                show_popup_message("성공적으로 " + this.Week_hakgi + "학기 " + week_weekt +
                    "주의 우리반-주간학습 내용을 클라우드에 올렸습니다.", kjuclass.Form1.image_selection.image0);
            }
            else
            {
                show_popup_message("우리반-주간학습 내용을 클라우드에 올리는 데 실패했습니다.", kjuclass.Form1.image_selection.image2);
            }
            // The result is returned so the menu handler can tint button_cloudweek only on
            // success.
            return rst;
            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        }

        /// <summary>
        /// 클라우드의 이번 주 우리반 주간학습을 내려받아 창에 연다.
        /// </summary>
        private void download_weekhwp_open()
        {
            // An empty path means the failure was already reported, so this method simply stops.
            string fname = download_weekhwp();
            if (fname == "")
            {
                return;
            }
            // The file-path module is registered before Open so it applies to this file access.
            axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
            axHwpCtrl1.Open(fname);
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// 클라우드 파일 이름에 쓸 반 번호. 숫자면 그 수("02" → "2"), 아니면 글자마다 문자 번호를 잇는다("가" → "44032").
        /// </summary>
        private string conv_2_isnum(string aban)
        {
            // TryParse accepts surrounding whitespace and a sign, so " 3" becomes "3" and "-1"
            // stays "-1". An empty string fails to parse and the loop produces "", giving a name
            // ending in "_".
            int n;
            if (int.TryParse(aban, out n))
            {
                return n.ToString();
            }
            string returnstr = "";
            foreach (char c in aban)
            {
                returnstr += ((int)c).ToString();
            }
            return returnstr;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // The menu opens 5 pixels right of and 15 pixels above the cursor, so it appears
            // beside the pointer instead of under it.
            System.Drawing.Point pt = new System.Drawing.Point(
                Cursor.Position.X + 5, Cursor.Position.Y - 15);
            contextMenuStrip2.Show(pt);
        }

        private void 주간학습올리기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A failed upload leaves the button colour unchanged.
            bool rst = upload_weekhwp();
            if (rst)
            {
                button_cloudweek.ForeColor = Color.LightPink;
            }
        }

        private void 주간학습내려받기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            download_weekhwp_open();
        }

        /// <summary>
        /// Previews this class's weekly file from the cloud. If the preview dialog returns OK, the
        /// local copy is uploaded again under the same remote name.
        /// </summary>
        private void 미리보기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isloginpriv = new smhamsu.Class1().loginuserok(true);
            if (!isloginpriv)
            {
                return;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }

            string aban = conv_2_isnum(IniControl.getIni(".\\usd.ini", "login", "aban"));

            string orgfname = "h_" + this.week_hakgi + "_" + this.week_weekt + "_" + ayear + "_" + aban;
            string fromwebfolder = "jugan/" + week_hakgi + "/";
            string fname = "bin\\" + ayear + "_" + aban;

            // The stale local copy is deleted before downloading, for the same reason as in
            // download_weekhwp.
            if (File.Exists(Path.GetFullPath(fname)))
            {
                File.Delete(fname);
            }


            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            //클라우드상에 파일이 있는지 확인할것
            if (!fxweb.file_exist(fromwebfolder + orgfname))
            {
                show_popup_message("클라우드에 올려진 " + this.Week_hakgi + "학기 " + week_weekt +
                    "주의 우리반-주간학습파일이 없습니다.", kjuclass.Form1.image_selection.image5);
                return;
            }

            if (!fxweb.down_one_file_fromweb(fromwebfolder, @".\bin\", orgfname, orgfname, true, "0"))
            {
                show_popup_message("우리반-주간학습파일을 클라우드에서 내려받는 데 실패했습니다.", kjuclass.Form1.image_selection.image2);
                return;
            }
            pop_gajungtong child = new pop_gajungtong();
            // Preview_jj "1" is passed for the class weekly file; the shared-notice preview passes
            // "2".
            child.Preview = fname;
            child.Preview_jj = "1";
            child.Text = "우리반-주간학습 미리보기 《" + this.Week_hakgi + "학기 " + week_weekt + "주》";
            if (child.ShowDialog() == DialogResult.OK)
            {
                // The local file is re-uploaded only when the preview closes with OK; any other
                // result ends without touching the cloud.
                if (fxweb.up_one_file_zip(fromwebfolder, fname, "0", orgfname, "클라우드에 자료를 올리고 있습니다", "성공적으로 자료를 올렸습니다."))
                {
                    show_popup_message("성공적으로 우리반-주간학습 내용을 클라우드에 올렸습니다.", kjuclass.Form1.image_selection.image0);
                }
                else
                {
                    show_popup_message("우리반-주간학습 내용을 클라우드에 올리는 데 실패했습니다.", kjuclass.Form1.image_selection.image2);
                }
            }
            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        }

        /// <summary>
        /// Deletes this week's class file from the cloud after a Yes/No/Cancel confirmation.
        /// </summary>
        private void 삭제ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isloginpriv = new smhamsu.Class1().loginuserok(true);
            if (!isloginpriv)
            {
                return;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }

            string aban = conv_2_isnum(IniControl.getIni(".\\usd.ini", "login", "aban"));

            string orgfname = "h_" + this.week_hakgi + "_" + this.week_weekt + "_" + ayear + "_" + aban;
            string fromwebfolder = "jugan/" + week_hakgi + "/";

            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            //클라우드상에 파일이 있는지 확인할것
            if (!fxweb.file_exist(fromwebfolder + orgfname))
            {
                show_popup_message("클라우드에 올려진 " + this.Week_hakgi + "학기 " + week_weekt +
                    "주의 우리반 주간학습파일이 없습니다.", kjuclass.Form1.image_selection.image5);
            }
            else
            {
                kjuclass.Form1 child = new kjuclass.Form1(2, true,
                    this.Week_hakgi + "학기 " + week_weekt + "주의 우리반 주간학습파일을 클라우드에서 삭제하겠습니까?",
                    "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.리치);
                child.kju_margin_x = 20;
                child.kju_image_view = true;
                child.kju_image_size = new System.Drawing.Size(40, 40);
                child.kju_image = kjuclass.Form1.image_selection.image6;
                child.kju_Parent_location = this.Location;
                child.kju_Parent_size = this.Size;
                child.kju_X_move = -10;
                DialogResult rst = child.ShowDialog();
                // No or Cancel returns before the button reset below, so declining keeps the pink
                // colour.
                if (rst == DialogResult.No || rst == DialogResult.Cancel)
                {
                    child.Dispose();
                    return;
                }
                child.Dispose();
                // A failed delete shows no message, but the button still turns white below.
                if (fxweb.del_file(fromwebfolder, orgfname))
                {
                    show_popup_message("성공적으로 " + this.Week_hakgi + "학기 " + week_weekt +
                        "주의 우리반 주간학습파일을 클라우드에서 삭제했습니다.", kjuclass.Form1.image_selection.image0);
                }
            }
            // Reached whether or not the file existed or the delete succeeded; only a failed login
            // or a declined confirmation skips it.
            button_cloudweek.ForeColor = Color.White;
            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        }

        private void button_gaup_Click(object sender, EventArgs e)
        {
            System.Drawing.Point pt = new System.Drawing.Point(
                Cursor.Position.X + 5, Cursor.Position.Y - 15);
            contextMenuStrip1.Show(pt);
        }

        private void 올리기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool rst = upload_gajungtong();
            if (rst)
            {
                button_gaup.ForeColor = Color.LightPink;
            }
            // Focus goes back to the editor whether or not the upload succeeded.
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// Saves the #$g3 field to a local file, lets the user compare it with any shared version
        /// already in the cloud, and on OK uploads it as the grade-shared notice. Returns false on
        /// a filtered year, a failed login, a failed save or a declined dialog.
        /// </summary>
        private bool upload_gajungtong()
        {
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            // Same year filter as the probe: "0", "7" and multi-character years never share
            // notices.
            if (ayear == "0" || ayear == "7" || ayear.Length > 1)
            {
                return false;//1~6지 아우르도록 수정
            }

            string nowfld = "#$g3";

            bool isloginpriv = new smhamsu.Class1().loginuserok();
            if (!isloginpriv)
            {
                return false;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            Clipboard.Clear();
            this.axHwpCtrl1.MoveToField(nowfld);
            this.axHwpCtrl1.Run("SelectAll");
            this.axHwpCtrl1.Run("Copy");

            string fromwebfolder = "jugan/" + week_hakgi + "/ga" + ayear + "/";

            string gajungtong = "gy_" + this.week_hakgi + "_" + this.week_weekt;
            string localfn = gajungtong + "_" + ayear;

            //로컬에 저장
            pop_gajungtong child = new pop_gajungtong();
            // The field's font size is read from the HWP control and given to the saver together
            // with the text.
            child.Fontsize_come = get_fieldfont_size(nowfld, this.axHwpCtrl1);
            // An empty return from save_upfile means nothing was saved locally, so the upload is
            // abandoned.
            string savedsite = child.save_upfile(localfn);
            if (savedsite == "")
            {
                show_popup_message("가정통신난에 입력된 내용을 저장하는 데 실패했습니다.", kjuclass.Form1.image_selection.image5);
                return false;
            }

            //클라우드 확인
            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            // When a shared version already exists, it is downloaded to webdown\ first so the
            // dialog can show it beside the new local file. If that download fails, the block is
            // skipped and the upload below runs without a dialog.
            if (fxweb.file_exist(fromwebfolder + gajungtong))
            {
                //webdown 에 복사
                if (fxweb.down_one_file_fromweb(fromwebfolder, @".\webdown\", gajungtong, gajungtong, true, "0"))
                {
                    pop_gajungtong downcopy = new pop_gajungtong();
                    downcopy.copy_nae(@"webdown\" + localfn);
                    pop_gajungtong upview = new pop_gajungtong(@"webdown\" + gajungtong, savedsite);
                    if (upview.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // By this point save_upfile has already consumed the copied text, so clearing the
                // clipboard only affects later pastes.
                Clipboard.Clear();
                pop_gajungtong upview = new pop_gajungtong(@"webdown\" + gajungtong, savedsite);
                if (upview.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
            }
            // Uploads the locally saved file under the shared name gy_{term}_{week} into the
            // ga{year} folder that every class of the grade reads.
            bool rst = fxweb.up_one_file_zip(
                fromwebfolder,
                savedsite,
                "0",
                gajungtong,
                "클라우드에 자료를 올리고 있습니다", "성공적으로 자료를 올렸습니다.");
            if (rst)
            {
                show_popup_message("성공적으로 가정통신 학년공유 내용을 클라우드에 올렸습니다.", kjuclass.Form1.image_selection.image0);
            }
            else
            {
                show_popup_message("가정통신 학년공유 내용을 클라우드에 올리는 데 실패했습니다.", kjuclass.Form1.image_selection.image2);
            }
            return rst;
            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        }

        private void 내려받기ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (download_gajungtong())
            {
                // The page height is adjusted only after a successful download, since only that
                // path changes the field's contents.
                adjust_height_page();
            }
            axHwpCtrl1.Focus();
        }

        private bool download_gajungtong()
        {
            bool rst = false;
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            if (ayear == "0" || ayear == "7" || ayear.Length > 1)
            {
                return false;//1~6지 아우르도록 수정
            }

            string nowfld = "#$g3";
            // The current field text is read up front; whether it is empty decides if the
            // overwrite/append question is asked.
            string nowhwpmemo = axHwpCtrl1.GetFieldText(nowfld).ToString();

            bool isloginpriv = new smhamsu.Class1().loginuserok();
            if (!isloginpriv)
            {
                return false;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            //이 페이지는 공유인 gy_로 시작해야 한다.
            //각 페이지의 오른쪽 가정통신문 내용은 
            //그 페이지 해당 기준으로 가져옴, 모두 공유함.

            string fromwebfolder = "jugan/" + week_hakgi + "/ga" + ayear + "/";

            string gajungtong = "gy_" + this.week_hakgi + "_" + this.week_weekt;
            string localfn = gajungtong + "_" + ayear;

            //클라우드 확인
            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            if (!fxweb.file_exist(fromwebfolder + gajungtong))
            {
                show_popup_message("학년공유로 클라우드에 올려진 " + this.Week_hakgi + "학기 " + week_weekt +
                    "주의 가정통신내용이 없습니다.", kjuclass.Form1.image_selection.image5);
                return false;
            }

            // Removes webdown\{shared}_{year}, the local name that copy_nae reads below, before
            // downloading the remote file.
            if (File.Exists(Path.GetFullPath(@"webdown\" + localfn)))
            {
                File.Delete(@"webdown\" + localfn);
            }
            rst = fxweb.down_one_file_fromweb(fromwebfolder, @".\webdown\", gajungtong, gajungtong, true, "0");

            if (!rst)
            {
                show_popup_message("가정통신 학년공유 내용을 클라우드에서 내려받는 데 실패했습니다.", kjuclass.Form1.image_selection.image2);
                return false;
            }

            // "0" means overwrite and "1" means append. An empty field skips the question and
            // takes the overwrite path, which simply pastes into the empty field.
            string susim = "0";
            if (nowhwpmemo != "")
            {
                //학년공유 내용을 가져오기 전에 다음 중 한 가지를 선택해주시기바랍니다.
                kjuclass.Form1 editform = new kjuclass.Form1(3, true,
                    "지금 선생님반 주간학습에 입력된 가정통신 내용이 있습니다.\r\n불러온 가정통신내용을 기존내용에 덮어쓸까요?",
                    "덮어쓰기", "이어붙이기", "취소", kjuclass.Form1.poptext_aligion.리치);
                editform.kju_margin_x = 20;
                editform.kju_image_view = true;
                editform.kju_image_size = new System.Drawing.Size(40, 40);
                editform.kju_image = kjuclass.Form1.image_selection.image6;
                editform.kju_Parent_location = this.Location;
                editform.kju_Parent_size = this.Size;
                editform.kju_X_move = -10;
                editform.kju_button_width = 100;
                DialogResult dlg_rst = editform.ShowDialog();
                // The second button (append) returns No, and Cancel aborts. Any other result, such
                // as the first button, keeps overwrite.
                if (dlg_rst == DialogResult.No)
                {
                    susim = "1";
                }
                else if (dlg_rst == DialogResult.Cancel)
                {
                    editform.Dispose();
                    return false;
                }
                editform.Dispose();
            }
            // The Paste commands below take their content from the clipboard, so copy_nae has to
            // run before them.
            pop_gajungtong child = new pop_gajungtong();
            child.copy_nae(@"webdown\" + localfn);

            if (susim == "0")
            {
                // Overwrite: the field's contents are selected, deleted, and replaced by the
                // pasted shared text.
                axHwpCtrl1.MoveToField(nowfld);
                axHwpCtrl1.Run("SelectAll");
                axHwpCtrl1.Run("Delete");
                axHwpCtrl1.Run("Paste");
            }
            else
            {
                // Append: Cancel drops the selection, and a line break is inserted through the
                // InsertText action, so the shared text is pasted at the caret on a new line.
                axHwpCtrl1.MoveToField(nowfld);
                axHwpCtrl1.Run("SelectAll");
                axHwpCtrl1.Run("Cancel");
                DHwpAction act_TextTemp = (DHwpAction)axHwpCtrl1.CreateAction("InsertText");
                DHwpParameterSet set_TextTemp = (DHwpParameterSet)act_TextTemp.CreateSet();
                act_TextTemp.GetDefault(set_TextTemp);
                set_TextTemp.SetItem("Text", "\r\n");
                act_TextTemp.Execute(set_TextTemp);

                axHwpCtrl1.Run("Paste");
            }

            // Shown once the paste commands have run; rst is true on every path that reaches this
            // line.
            show_popup_message("성공적으로 가정통신 학년공유 내용을 가져왔습니다.", kjuclass.Form1.image_selection.image0);
            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            return rst;
        }
        /// <summary>
        /// Fills the notice field from a shared file that is already in webdown\, with no login
        /// check and no cloud access. It does nothing unless week_add_gajungtong is set and the
        /// year passes the filter.
        /// </summary>
        private void add__down_gajungtong(string syear, string hakgi, string weekt, bool overwrite)
        {
            if(!this.week_add_gajungtong)
            {
                return;
            }
            if (syear == "0" || syear == "7" || syear.Length > 1)
            {
                return;//1~6지 아우르도록 수정
            }
            // The local name follows the gy_{term}_{week}_{year} pattern, e.g. term "2", week "7",
            // year "4" gives webdown\gy_2_7_4.
            string gajungtong = @"webdown\gy_" + hakgi + "_" + weekt + "_" + syear;

            if (!File.Exists(Path.GetFullPath(gajungtong)))
            {
                return;
            }
            string nowfld = "#$g3";

            string nowhwpmemo = axHwpCtrl1.GetFieldText(nowfld).ToString();
            pop_gajungtong child = new pop_gajungtong();
            child.copy_nae(gajungtong);
            // Three cases: a filled field with overwrite true is replaced, an empty field always
            // receives the paste, and a filled field with overwrite false is left untouched. Both
            // operands of & are bool, so it gives the same result as &&.
            if (nowhwpmemo != "" & overwrite)
            {
                axHwpCtrl1.MoveToField(nowfld);
                axHwpCtrl1.Run("SelectAll");
                axHwpCtrl1.Run("Delete");
                axHwpCtrl1.Run("Paste");
            }
            else if (nowhwpmemo == "")
            {
                axHwpCtrl1.MoveToField(nowfld);
                axHwpCtrl1.Run("Paste");
            }
        }

        /// <summary>
        /// Previews the grade-shared notice for this week. If the preview dialog returns OK, the
        /// local copy is uploaded back under the shared name. No year filter applies here, so ayear
        /// "12" looks in ga12/.
        /// </summary>
        private void 미리보기ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            bool isloginpriv = new smhamsu.Class1().loginuserok(true);
            if (!isloginpriv)
            {
                return;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~

            //이 페이지는 공유인 gy_로 시작해야 한다.
            //각 페이지의 오른쪽 가정통신문 내용은 
            //그 페이지 해당 기준으로 가져옴, 모두 공유함.

            string fromwebfolder = "jugan/" + week_hakgi + "/ga" + ayear + "/";

            string gajungtong = "gy_" + this.week_hakgi + "_" + this.week_weekt;
            string localfn = gajungtong + "_" + ayear;

            //클라우드 확인
            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            if (!fxweb.file_exist(fromwebfolder + gajungtong))
            {
                show_popup_message("클라우드에 올려진 " + this.Week_hakgi + "학기 " + week_weekt +
                    "주의 " + ayear + "학년공유-가정통신내용이 없습니다.", kjuclass.Form1.image_selection.image5);
                return;
            }

            // Clears the old local copy so the preview cannot show a previous download.
            if (File.Exists(Path.GetFullPath(@"webdown\" + localfn)))
            {
                File.Delete(@"webdown\" + localfn);
            }
            bool rst = fxweb.down_one_file_fromweb(fromwebfolder, @".\webdown\", gajungtong, gajungtong, true, "0");

            if (!rst)
            {
                show_popup_message("가정통신 학년공유 내용을 클라우드에서 내려받는 데 실패했습니다.", kjuclass.Form1.image_selection.image2);
                return;
            }

            //가정통신 미리보기 띄우기
            pop_gajungtong child = new pop_gajungtong();
            child.Preview = @"webdown\" + localfn;
            // Preview_jj "2" is passed for the shared notice, where the class file preview passes
            // "1".
            child.Preview_jj = "2";
            child.Text = "가정통신 미리보기 《" + this.Week_hakgi + "학기 " + week_weekt + "주》";
            if (child.ShowDialog() == DialogResult.OK)
            {
                // The local copy shown in the preview is uploaded again under the shared name only
                // when the dialog returns OK.
                if (fxweb.up_one_file_zip(
                    fromwebfolder,
                    @"webdown\" + localfn, "0", gajungtong, "클라우드에 자료를 올리고 있습니다", "성공적으로 자료를 올렸습니다."))
                {
                    show_popup_message("성공적으로 가정통신 학년공유 내용을 클라우드에 올렸습니다.", kjuclass.Form1.image_selection.image0);
                }
                else
                {
                    show_popup_message("가정통신 학년공유 내용을 클라우드에 올리는 데 실패했습니다.", kjuclass.Form1.image_selection.image2);
                }
            }

            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        }

        /// <summary>
        /// Deletes this week's grade-shared notice from the cloud after confirmation, then resets
        /// button_gaup to white.
        /// </summary>
        private void 삭제ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
            bool isloginpriv = new smhamsu.Class1().loginuserok(true);
            if (!isloginpriv)
            {
                return;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            string fromwebfolder = "jugan/" + week_hakgi + "/ga" + ayear + "/";

            string gajungtong = "gy_" + this.week_hakgi + "_" + this.week_weekt;

            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            //클라우드상에 파일이 있는지 확인할것
            if (!fxweb.file_exist(fromwebfolder + gajungtong))
            {
                show_popup_message("클라우드에 올려진 " + this.Week_hakgi + "학기 " + week_weekt +
                    "주의 " + ayear + "학년공유-가정통신내용이 없습니다.", kjuclass.Form1.image_selection.image5);
            }
            else
            {
                kjuclass.Form1 child = new kjuclass.Form1(2, true,
                    this.Week_hakgi + "학기 " + week_weekt + "주의 " +
                    ayear + "학년공유-가정통신을 클라우드에서 삭제하겠습니까?",
                    "예", "아니오", "취소", kjuclass.Form1.poptext_aligion.리치);
                child.kju_margin_x = 20;
                child.kju_image_view = true;
                child.kju_image_size = new System.Drawing.Size(40, 40);
                child.kju_image = kjuclass.Form1.image_selection.image6;
                child.kju_Parent_location = this.Location;
                child.kju_Parent_size = this.Size;
                child.kju_X_move = -10;
                DialogResult rst = child.ShowDialog();
                // No or Cancel returns early, so the button keeps its colour when the user
                // declines.
                if (rst == DialogResult.No || rst == DialogResult.Cancel)
                {
                    child.Dispose();
                    return;
                }
                child.Dispose();
                // A failed delete shows no message, but the button is still reset below.
                if (fxweb.del_file(fromwebfolder, gajungtong))
                {
                    show_popup_message("성공적으로 " + this.Week_hakgi + "학기 " + week_weekt +
                        "주의 " + ayear + "학년공유-가정통신을 클라우드에서 삭제했습니다.", kjuclass.Form1.image_selection.image0);
                }
            }
            //버튼 모양 처리 코드는 여기!
            button_gaup.ForeColor = Color.White;
            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        }
    }
}
