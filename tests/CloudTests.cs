/*
 * Runs the form's cloud menu handlers against the local file-store server and checks the results
 * as files in the cloud folder that the server serves. The constructor writes usd.ini (year 3,
 * class 2) and web.ini pointing at a free loopback port. It then starts the server and a 50 ms UI
 * timer that answers each modal window once. Message windows are recorded in shown and closed with
 * answer; any other modal window gets its button1 clicked. Dispose stops the timer and the server
 * and resets refuse_login, which is static and would otherwise carry into later tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using Xunit;
using cloud = dravalio.schoolmaster.web_hamsu.cloud_server;

namespace Tests
{
    /// <summary>
    /// 클라우드: 서버 대역을 띄우고, 등록 확인으로 꺼진 단추 뒤의 처리기를 직접 부른다.
    /// </summary>
    public class CloudTests : IDisposable
    {
        /// <summary>
        /// Joined control texts of each answered message window, in the order they appeared; tests
        /// read the last entry or check that the list stayed empty.
        /// </summary>
        readonly List<string> shown = new List<string>();
        /// <summary>
        /// Add returns false for a form seen before, so a window still open on the next tick is not
        /// answered twice.
        /// </summary>
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Result given to message windows; the notice test sets it to No to append and back to Yes
        /// to overwrite.
        /// </summary>
        DialogResult answer = DialogResult.Yes;
        const string plan = "cloud/jugan/1/h_1_5_3_2", notice = "cloud/jugan/1/ga3/gy_1_5";

        public CloudTests()
        {
            TestEnv.make_workdir();
            File.WriteAllText("usd.ini", "[login]\r\nayear=3\r\naban=2\r\n");
            // Binding port 0 lets the system pick a free port; the listener is stopped so that the
            // server can bind that port next.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            File.WriteAllText("web.ini", "[web]\r\nurl=http://127.0.0.1:" + port + "/\r\n");
            cloud.Start("cloud", port);
            // 선생님 대신: 메시지 상자에는 answer, 가정통신 창에는 올리기
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToArray())
                {
                    if (f is dravalio.schoolmaster.kjuclass.Form1)
                    {
                        shown.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.DialogResult = answer;
                    }
                    else
                    {
                        TestEnv.get<Button>(f, "button1").PerformClick();
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            cloud.Stop();
            dravalio.schoolmaster.smhamsu.Class1.refuse_login = false;
        }

        static void click(object f, string handler)
        {
            // Handlers are private instance methods, so they are reached by reflection whatever
            // the button state, with a null sender.
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        }

        static AxHwpCtrl field(Form f, string name, string text)
        {
            var hwp = TestEnv.get<AxHwpCtrl>(f, "axHwpCtrl1");
            hwp.SetCurFieldName(name);
            hwp.PutFieldText(name, text);
            return hwp;
        }

        static void put(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Writes a placeholder straight into the server's store, as if it had been uploaded
            // earlier.
            File.WriteAllText(path, "x");
        }

        [Fact]
        public void class_plan_uploaded_from_the_window_downloads_back_with_its_fields()
        {
            var f = TestEnv.show_form(0, "nodb\\", "1", "5");
            var hwp = field(f, "##00", "3학년 2반 주간학습");
            click(f, "주간학습올리기ToolStripMenuItem_Click");
            Assert.True(File.Exists(plan));
            Assert.Equal(Color.LightPink, TestEnv.get<Button>(f, "button_cloudweek").ForeColor);

            // The field is changed after the upload, so the download must bring back the uploaded
            // text rather than keep this edit.
            hwp.PutFieldText("##00", "고친 내용");
            File.Delete("bin/3_2");
            click(f, "주간학습내려받기ToolStripMenuItem_Click");
            Assert.Equal("3학년 2반 주간학습", hwp.GetFieldText("##00"));
            f.Close();
        }

        [Fact]
        public void delete_removes_the_plan_so_the_next_download_reports_it_missing()
        {
            put(plan);
            var f = TestEnv.show_form(0, "nodb\\", "1", "5");
            click(f, "삭제ToolStripMenuItem_Click");
            Assert.False(File.Exists(plan));
            click(f, "주간학습내려받기ToolStripMenuItem_Click");
            // The timer captures the download's message window, and shown.Last() holds its text.
            Assert.Contains("주간학습파일이 없습니다", shown.Last());
            f.Close();
        }

        static Form notice_form()
        {
            // A template with two fields, #$g3w and #$g3; the notice text goes in #$g3.
            File.WriteAllText("hdb/weektable_ga", "<HWPDOC><FIELD Name=\"#$g3w\"/><FIELD Name=\"#$g3\"/></HWPDOC>");
            var f = TestEnv.show_form(0, "nodb\\", "1", "5");
            field(f, "#$g3", "학년 공유 알림");
            return f;
        }

        [Fact]
        public void grade_notice_uploaded_is_added_to_and_then_overwrites_the_local_notice()
        {
            var f = notice_form();
            click(f, "올리기ToolStripMenuItem_Click");
            Assert.True(File.Exists(notice));
            Assert.Equal(Color.LightPink, TestEnv.get<Button>(f, "button_gaup").ForeColor);

            var hwp = field(f, "#$g3", "우리반 알림");
            answer = DialogResult.No; // 이어붙이기
            click(f, "내려받기ToolStripMenuItem_Click");
            // With No, the downloaded text is added after the local text on a new line.
            Assert.Equal("우리반 알림\r\n학년 공유 알림", hwp.GetFieldText("#$g3"));
            answer = DialogResult.Yes; // 덮어쓰기
            click(f, "내려받기ToolStripMenuItem_Click");
            Assert.Equal("학년 공유 알림", hwp.GetFieldText("#$g3"));
            f.Close();
        }

        [Fact]
        public void autodownload_check_colours_only_the_button_whose_file_exists()
        {
            put(notice);
            var f = new dravalio.schoolmaster.hmake_week.Form1
            {
                Week_mainform = true, Week_dbpath = "nodb\\", Week_hakgi = "1", Week_weekt = "5", Week_autodownga = true
            };
            f.Show();
            var gaup = TestEnv.get<Button>(f, "button_gaup");
            // The colour change comes after Show returns, so events are pumped for up to 100 × 50
            // ms, about five seconds.
            for (int i = 0; i < 100 && gaup.ForeColor != Color.LightPink; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.Equal(Color.LightPink, gaup.ForeColor);
            // Only the notice file was put, so the week-plan button must stay uncoloured.
            Assert.NotEqual(Color.LightPink, TestEnv.get<Button>(f, "button_cloudweek").ForeColor);
            f.Close();
        }

        [Theory, InlineData("0"), InlineData("7"), InlineData("10")]
        public void notice_upload_refuses_a_year_of_0_7_or_more_than_one_character(string year)
        {
            File.WriteAllText("usd.ini", "[login]\r\nayear=" + year + "\r\naban=2\r\n");
            var f = notice_form();
            click(f, "올리기ToolStripMenuItem_Click");
            // The server creates folders only on PUT, so a missing cloud/jugan means nothing was
            // uploaded, and an empty shown means no message window opened.
            Assert.False(Directory.Exists("cloud/jugan"));
            Assert.Empty(shown);
            f.Close();
        }

        [Fact]
        public void refused_sign_in_stops_the_delete()
        {
            put(plan);
            dravalio.schoolmaster.smhamsu.Class1.refuse_login = true;
            var f = TestEnv.show_form(0, "nodb\\", "1", "5");
            click(f, "삭제ToolStripMenuItem_Click");
            // With sign-in refused, the plan stays on the server and no message window appears.
            Assert.True(File.Exists(plan));
            Assert.Empty(shown);
            f.Close();
        }
    }
}
