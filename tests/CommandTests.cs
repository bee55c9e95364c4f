/*
 * Drives the week-plan window's buttons through their private handlers and checks what reaches the
 * disk or the document: saving as a document, a PDF or a PNG, cancelling, fitting the table
 * height, merging the files in bin, copying the notice into gat on close, the notice pop-up, and
 * window placement. Most tests start with open, which prepares the work folder and loads a
 * one-table document with a notice field. Save dialogs are answered by answer_save, whose timer
 * polls the open forms while the handler waits in the dialog's modal loop. A message box is
 * answered the same way, by a second timer started before answer_save.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;
using Microsoft.Win32;
using Xunit;
using dravalio.schoolmaster.hmake_week;

namespace Tests
{
    /// <summary>
    /// 창의 단추들(저장, 그림, 높이 맞춤, 합치기), 가정통신, 창 위치. 대화상자는 테스트가 직접 답한다.
    /// </summary>
    public class CommandTests
    {
        /// <summary>
        /// A two-row table whose top-left cell is named 0_0 and holds 월, plus the #$g3 notice field
        /// filled through string.Format's {0}, so any literal brace added to this template must be
        /// doubled.
        /// </summary>
        const string doc = "<HWPDOC><TABLE>" +
            "<CELL Name=\"0_0\" RowAddr=\"0\" ColAddr=\"0\" RowSpan=\"1\" ColSpan=\"1\" Width=\"48000\" Height=\"10000\">월</CELL>" +
            "<CELL RowAddr=\"1\" ColAddr=\"0\" RowSpan=\"1\" ColSpan=\"1\" Width=\"48000\" Height=\"20000\"/>" +
            "</TABLE><FIELD Name=\"#$g3\">{0}</FIELD></HWPDOC>";

        /// <summary>창을 띄우고 #$g3 에 notice 가 든 문서를 연다.</summary>
        static Form1 open(string notice = "준비물: 색연필")
        {
            // The work folder is prepared before anything is written into bin2.
            TestEnv.make_workdir();
            var f = TestEnv.show_form(0, "nodb\\");
            // The notice text replaces {0}, so each test chooses what #$g3 holds before the form
            // reads it.
            File.WriteAllText("bin2\\doc", string.Format(doc, notice));
            // The form's own control opens the file, so the buttons act on this document.
            ax(f).Open("bin2\\doc");
            return f;
        }

        /// <summary>
        /// Looks up the form's document control by its field name, so tests can read and drive it
        /// directly.
        /// </summary>
        static AxHwpCtrl ax(Form f) { return TestEnv.get<AxHwpCtrl>(f, "axHwpCtrl1"); }

        static void click(Form f, string handler)
        {
            // Calls the private handler with a null sender and empty args, as a click would; a
            // misspelled name makes GetMethod return null and the Invoke throws, failing the test.
            f.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(f, new object[] { null, EventArgs.Empty });
        }

        static string field(string file, string name)
        {
            // Uses a separate control rather than the form's, so the value comes from what was
            // written to disk; name may join several field names with \x02, and the texts come
            // back joined the same way.
            var a = new AxHwpCtrl();
            Assert.True(a.Open(file));
            return a.GetFieldText(name);
        }

        static IEnumerable<Control> all(Control c)
        {
            // Pre-order walk: each child, then all of its descendants, recursively, so controls
            // nested inside panels of the dialog are found.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
        }

        /// <summary>
        /// act 가 띄운 저장 대화상자에 path 를 넣어 저장한다 (null 이면 취소). 대화상자가 제안한 이름을 돌려준다.
        /// </summary>
        static string answer_save(string path, Action act)
        {
            // Stays null if no dialog ever appeared.
            string suggested = null;
            // A WinForms timer ticks on the UI thread; because the dialog runs its own message
            // loop while act is blocked, ticks still arrive during the dialog.
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // Until the dialog is open, each tick returns and the timer keeps polling.
                Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "DialogForm");
                if (d == null) return;
                // Stopped before acting so the dialog is answered only once.
                t.Stop();
                // The file name box is an exact ComboBox, not a subclass, with the editable
                // DropDown style.
                var name = all(d).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                suggested = name.Text;
                if (path != null) name.Text = path;
                // To save, the first visible button whose DialogResult is None is clicked; to
                // cancel, the first visible one whose DialogResult is Cancel.
                all(d).OfType<Button>().First(b => b.Visible && b.DialogResult == (path == null ? DialogResult.Cancel : DialogResult.None)).PerformClick();
            };
            t.Start();
            act();
            // Disposed here as well, since the timer is still running if no dialog appeared.
            t.Dispose();
            return suggested;
        }

        [Fact]
        public void button_save_writes_hwp_named_from_savefilename_many()
        {
            var f = open();
            // Traced through the assertion below: the angle brackets become parentheses, and the
            // spaces and the colon are dropped, giving (1학기)3주계획 as the suggested name.
            f.Savefilename_many = "<1학기> 3주:계획";
            string p = Path.GetFullPath("week.hwp");
            Assert.Equal("(1학기)3주계획", answer_save(p, () => click(f, "button_save_Click")));
            // The saved file keeps the notice text from #$g3.
            Assert.Equal("준비물: 색연필", field(p, "#$g3"));
            f.Close();
        }

        [Fact]
        public void button_pdf_writes_pdf()
        {
            var f = open();
            string p = Path.GetFullPath("week.pdf");
            answer_save(p, () => click(f, "button_pdf_Click"));
            // The PDF is read back through a fresh control, and cell 0_0 still holds 월.
            Assert.Equal("월", field(p, "0_0"));
            f.Close();
        }

        [Fact]
        public void failed_pdf_save_shows_one_button_message()
        {
            var f = open();
            string shown = null;
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // The failure message is a form from another namespace; the test records its first
                // label's text followed by its button count, so the expected string ends in 1.
                var box = Application.OpenForms.OfType<dravalio.schoolmaster.kjuclass.Form1>().FirstOrDefault();
                if (box == null) return;
                t.Stop();
                var buttons = all(box).OfType<Button>().ToList();
                shown = all(box).OfType<Label>().First().Text + buttons.Count;
                // Clicking the only button closes the message so the handler can return and
                // answer_save can finish.
                buttons[0].PerformClick();
            };
            t.Start();
            // The save is expected to fail on this path, which is what brings up the message.
            answer_save("/proc/week.pdf", () => click(f, "button_pdf_Click"));
            t.Dispose();
            Assert.Equal("파일로 저장하는 데 실패했습니다1", shown);
            f.Close();
        }

        [Fact]
        public void button_pic_writes_png()
        {
            var f = open();
            string p = Path.GetFullPath("week.png");
            answer_save(p, () => click(f, "button_pic_Click"));
            // Checks the decoded image format, not just the file extension.
            using (var img = System.Drawing.Image.FromFile(p)) Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, img.RawFormat);
            f.Close();
        }

        [Fact]
        public void cancelled_save_writes_nothing()
        {
            var f = open();
            // A snapshot of every file under the current folder, recursively, compared as one
            // joined string after both cancels.
            string before = string.Join(",", Directory.GetFiles(".", "*", SearchOption.AllDirectories));
            answer_save(null, () => click(f, "button_save_Click"));
            answer_save(null, () => click(f, "button_pic_Click"));
            Assert.Equal(before, string.Join(",", Directory.GetFiles(".", "*", SearchOption.AllDirectories)));
            f.Close();
        }

        [Fact]
        public void button3_fits_table_to_usable_page_height()
        {
            var f = open();
            // Fitting uses the page's usable height; the table's height is read back from the
            // defaults of the table property action with the cursor in 0_0.
            click(f, "button3_Click");
            var a = ax(f);
            Assert.True(a.MoveToField("0_0"));
            var act = (DHwpAction)a.CreateAction("TablePropertyDialog");
            var s = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(s);
            // A4 84188 - 위 5668 - 아래 4252, 표 바깥 여백 283 + 283
            Assert.Equal(84188 - 5668 - 4252 - 566, (int)s.Item("Height"));
            // Fitting the height leaves the notice text untouched.
            Assert.Equal("준비물: 색연필", a.GetFieldText("#$g3"));
            f.Close();
        }

        [Fact]
        public void button1_merges_files_in_bin()
        {
            var f = open();
            // bin is emptied first, so only a and b take part in the merge.
            foreach (string x in Directory.GetFiles("bin")) File.Delete(x);
            File.WriteAllText("bin\\a", "<HWPDOC><FIELD Name=\"##a\">가</FIELD></HWPDOC>");
            File.WriteAllText("bin\\b", "<HWPDOC><FIELD Name=\"##b\">나</FIELD></HWPDOC>");
            click(f, "button1_Click_1");
            // Both fields are present after the merge, and 0_0 from the earlier document is gone,
            // so the merged files replace what was shown.
            Assert.Equal("가\x02나", ax(f).GetFieldText("##a\x02##b"));
            Assert.False(ax(f).FieldExist("0_0"));
            f.Close();
        }

        [Fact]
        public void closing_pastes_changed_notice_into_gat()
        {
            var f = open("새 가정통신");
            // gat has two fields; only 1-1 is expected to change.
            File.WriteAllText("gat", "<HWPDOC><FIELD Name=\"1-1\">옛 내용</FIELD><FIELD Name=\"1-2\">다음 주</FIELD></HWPDOC>");
            // With this flag set before Close, closing writes the changed #$g3 text into 1-1 of
            // gat and leaves 1-2 as it was.
            f.Week_copy_clipboard_gajungtong = true;
            f.Close();
            Assert.True(f.Week_gat_changed);
            Assert.Equal("새 가정통신\x02다음 주", field("gat", "1-1\u00021-2"));
        }

        [Fact]
        public void closing_leaves_gat_when_notice_unchanged()
        {
            var f = open("");
            File.WriteAllText("gat", "<HWPDOC><FIELD Name=\"1-1\">옛 내용</FIELD></HWPDOC>");
            // 가정통신 파일의 1학기 1주 내용을 #$g3 에 붙여 넣고 그대로 닫는다.
            f.GetType().GetMethod("copy__paste_gajungtongsin_clipboard", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(f, new object[] { "1", "1", "", true });
            // The pasted text equals gat's 1-1, so the notice counts as unchanged when the form
            // closes.
            Assert.Equal("옛 내용", ax(f).GetFieldText("#$g3"));
            // The write time is taken so the test can show that gat was not rewritten on close.
            DateTime t = File.GetLastWriteTimeUtc("gat");
            f.Week_copy_clipboard_gajungtong = true;
            f.Close();
            Assert.False(f.Week_gat_changed);
            Assert.Equal(t, File.GetLastWriteTimeUtc("gat"));
        }

        [Fact]
        public void pop_gajungtong_copies_saves_upload_file_and_previews()
        {
            TestEnv.make_workdir();
            Directory.CreateDirectory("db");
            File.WriteAllText("db/gat", "<HWPDOC><FIELD Name=\"2-5\">현장학습 안내</FIELD></HWPDOC>");
            var p = new pop_gajungtong();
            // Copies field 2-5 of db/gat; save_upfile then writes a file under bin whose #$g3
            // holds that text.
            Assert.True(p.copy_gajungtongsin_clipboard("2", "5", "db/"));
            Assert.Equal("bin\\gy_2_5_3", p.save_upfile("gy_2_5_3"));
            Assert.Equal("현장학습 안내", field("bin\\gy_2_5_3", "#$g3"));

            // A second pop-up, opened only to preview the saved file.
            var v = new pop_gajungtong { Preview = "bin\\gy_2_5_3", Preview_jj = "2" };
            string head = null;
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // There is no null check: the first tick already runs inside ShowDialog's loop,
                // once the preview is up.
                t.Stop();
                head = ax(v).GetFieldText("#$0s3");
                // button2 closes the preview, and ShowDialog returns Cancel.
                TestEnv.get<Button>(v, "button2").PerformClick();
            };
            t.Start();
            Assert.Equal(DialogResult.Cancel, v.ShowDialog());
            // The header field of the preview holds a line break.
            Assert.Equal("가정\r\n통신", head);
        }

        [Fact]
        public void windows_reopen_where_they_closed()
        {
            TestEnv.make_workdir();
            var f = TestEnv.show_form(0, "nodb\\");
            // Set while shown, so that closing stores this position.
            f.Location = new System.Drawing.Point(123, 45);
            f.Close();
            var p = new pop_gajungtong();
            p.Show();
            p.Location = new System.Drawing.Point(67, 89);
            p.Close();

            // Fresh instances of both windows come back where the previous ones closed.
            f = TestEnv.show_form(0, "nodb\\");
            Assert.Equal(new System.Drawing.Point(123, 45), f.Location);
            f.Close();
            p = new pop_gajungtong();
            p.Show();
            Assert.Equal(new System.Drawing.Point(67, 89), p.Location);
            p.Close();
        }

        [Fact]
        public void stored_placement_off_the_screen_is_not_restored()
        {
            TestEnv.make_workdir();
            using (var k = Registry.CurrentUser.CreateSubKey(@"Software\BelbeVel\SchoolMaster\2012\hmake_week"))
            {
                // A stored X of 3000 is written next to a Y of 45.
                k.SetValue("positionX", 3000, RegistryValueKind.DWord);
                k.SetValue("positionY", 45, RegistryValueKind.DWord);
            }
            var f = TestEnv.show_form(0, "nodb\\");
            // The stored X is not applied, and the window opens with its left edge inside the
            // primary screen.
            Assert.True(f.Location.X < Screen.PrimaryScreen.Bounds.Width);
            f.Close();
        }
    }
}
