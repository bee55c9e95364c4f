/*
 * Builds a small SQLite school year in db/ and checks what layout 0 writes for week 5.
 * make_week_db makes the year, sm_md and subject databases before every test. Tests then either
 * open the window on week 5 and read its live control, or set Week_savefilename and call do_print
 * to read the saved file. Some tests first change one table to cover a gap: too few supply rows,
 * an empty start for the second term, a day missing from the calendar, an own notice, or a missing
 * sm_md.mdb.
 */
using System.IO;
using AxHWPCONTROLLib;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 양식 1: 5주. 월 3.30 (국, 수), 화 3.31 (행의 국, 수), 수 4.1 (국, 빈, 수, 수, 빈), 금 4.3 (수).
    /// 2학기는 ano 100 부터 (월 8.31 과). binn 메모 셋, 준비물은 학기마다 요일마다 한 줄.
    /// </summary>
    public class Layout1Tests
    {
        static void make_week_db()
        {
            TestEnv.make_workdir();
            // year_table.mdb holds time_table, year_table, binn and junbimul.
            TestEnv.make_db("db", "year_table.mdb",
                "insert into time_table values ('2', '100'), ('1', '50')",
                "insert into year_table values (10,'21','5','월','3.30','1','국','0'), (11,'22','5','월','3.30','1','수','1'), (12,'23','5','화','3.31','4','국','0')," +
                " (13,'24','5','화','3.31','1','수','1'), (14,'25','5','수','4.1','1','국','0'), (15,'','5','수','4.1','1','','1'), (16,'24','5','수','4.1','1','수','2')," +
                " (17,'24','5','수','4.1','1','수','3'), (18,'','5','수','4.1','1','','4'), (19,'25','5','금','4.3','1','수','0'), (110,'31','5','월','8.31','1','과','0')",
                "insert into binn values ('5','12','독서 시간'), ('5','01','덮지 않는 메모'), ('5','21','빈 교시 메모')",
                "insert into junbimul values (5,'1','1','색연필','',''), (5,'1','2','','',''), (5,'1','3','','',''), (5,'1','4','','',''), (5,'1','5','','','')",
                "insert into junbimul select aweekt, '2', yuil, '', '', '' from junbimul");
            // sm_md.mdb is made with no rows added; the last test shows the week is drawn only if
            // the file exists.
            TestEnv.make_db("db", "sm_md.mdb");
            // sj1.mdb holds the first-term subject tables and the activity table 행; the year_table
            // rows point into them through the lesson number.
            TestEnv.make_db("db", "sj1.mdb",
                "insert into 국 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('1. 시','느낌 말하기','3','10','12','15','21'), ('1. 시','시 쓰기','4','10','16','','25')",
                "insert into 수 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('2. 덧셈','받아올림','1','8','30','31','22'), ('2. 덧셈','세 수의 덧셈','2','8','32','','24')",
                "insert into 행 (sgno, sub, nae, subj, sgs, sgt, scs, sct) values ('23','안전 교육','교통안전 체험','국','20','','1','1')");
            // sj2.mdb holds the subject table that the second-term week reads.
            TestEnv.make_db("db", "sj2.mdb", "insert into 과 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('1. 탐구','관찰하기','1','8','10','13','31')");
        }

        static AxHwpCtrl show(string hakgi)
        {
            make_week_db();
            // The arguments to show_form are the layout, the database folder, the term and the
            // week.
            return TestEnv.get<AxHwpCtrl>(TestEnv.show_form(0, "db/", hakgi, "5"), "axHwpCtrl1");
        }

        [Fact]
        public void layout1_writes_dates_subjects_contents_and_pages_of_the_week_into_the_saved_document()
        {
            make_week_db();
            var f = TestEnv.show_form(0, "db/", "1", "5");
            f.Week_savefilename = "out1";
            // do_print saves under Week_savefilename, so out1 can be opened after the form closes.
            f.do_print();
            f.Close();
            var ax = new AxHwpCtrl();
            Assert.True(ax.Open("out1"));
            Assert.Equal("<1학기> 3월 30일 ~ 4월 3일 (5주)\x02월 (30일)\x02화 (31일)", ax.GetFieldText("##10\x02##2_0\x02##2_1"));
            // Traced from the first 국 row: unit, then (order/total), then a line break and ☞ with
            // the lesson name; the pages are start(end)쪽.
            Assert.Equal("국어\x02" + "1. 시(3/10)\r\n☞느낌 말하기\x02" + "12(15)쪽", ax.GetFieldText("##2_00\x02##2_00n\x02##2_00p"));
            Assert.Equal("수학\x02" + "2. 덧셈(1/8)\r\n☞받아올림\x02" + "30(31)쪽", ax.GetFieldText("##2_01\x02##2_01n\x02##2_01p"));
            // An activity-table lesson is marked with ◈, and its empty end page leaves only 20쪽.
            Assert.Equal("국어\x02◈안전 교육(1/1)\r\n☞교통안전 체험\x02" + "20쪽", ax.GetFieldText("##2_10\x02##2_10n\x02##2_10p"));
            // The binn note coded 12 fills Tuesday's third period, and Monday's supply shows in
            // ##j_0.
            Assert.Equal("독서 시간\x02색연필", ax.GetFieldText("##2_12n\x02##j_0"));
        }

        [Fact]
        public void second_term_takes_the_rows_from_time_table_st2_on()
        {
            var ax = show("2");
            Assert.Equal("월 (31일)\x02과학\x02" + "1. 탐구(1/8)\r\n☞관찰하기", ax.GetFieldText("##2_0\x02##2_00\x02##2_00n"));
        }

        [Fact]
        public void blank_subjects_are_dropped_from_the_day_end_only()
        {
            var ax = show("1");
            // Wednesday is 국, blank, 수, 수, blank: the inner blank stays as an empty field, while
            // the trailing blank gets no field at all.
            Assert.Equal("국어\x02\x02수학\x02수학", ax.GetFieldText("##2_20\x02##2_21\x02##2_22\x02##2_23"));
            Assert.False(ax.FieldExist("##2_24"));
        }

        [Fact]
        public void binn_note_fills_only_an_empty_or_missing_period()
        {
            var ax = show("1");
            // The note coded 01 does not overwrite Monday's filled second period, while the note
            // coded 21 fills Wednesday's empty second period.
            Assert.Equal("2. 덧셈(1/8)\r\n☞받아올림\x02빈 교시 메모\x02독서 시간", ax.GetFieldText("##2_01n\x02##2_21n\x02##2_12n"));
        }

        // 아직 채우지 않은 주: 준비물이 요일보다 적거나, 2학기 시작(st2)이 비어 있어도 주간학습은 그려진다
        [Theory]
        [InlineData("delete from junbimul where yuil <> '1'")]
        [InlineData("update time_table set st2 = '' where u1 = '2'")]
        public void week_is_drawn_with_fewer_supply_rows_or_an_empty_second_term_start(string sql)
        {
            make_week_db();
            using (var c = new SqliteConnection("Data Source=db/year_table.mdb"))
            {
                c.Open();
                // The scenario's change is applied before the window reads the database.
                new SqliteCommand(sql, c).ExecuteNonQuery();
            }
            var ax = TestEnv.get<AxHwpCtrl>(TestEnv.show_form(0, "db/", "1", "5"), "axHwpCtrl1");
            Assert.Equal("국어\x02색연필\x02", ax.GetFieldText("##2_00\x02##j_0\x02##j_4"));
        }

        // 화요일이 휴업일이고 목요일은 달력에 없으면: 목요일 칸을 합쳐 이름 짓고, 화요일 칸은 그대로
        [Fact]
        public void day_without_calendar_row_is_merged_in_its_own_column()
        {
            make_week_db();
            using (var c = new SqliteConnection("Data Source=db/year_table.mdb"))
            {
                c.Open();
                // An extra Tuesday row with 0 in the flag column is added next to Tuesday's
                // lessons.
                new SqliteCommand("insert into year_table values (9,'','5','화','3.31','0','','')", c).ExecuteNonQuery();
            }
            var ax = TestEnv.get<AxHwpCtrl>(TestEnv.show_form(0, "db/", "1", "5"), "axHwpCtrl1");
            Assert.True(ax.FieldExist("##2_1hap"));
            Assert.Equal(" ", ax.GetFieldText("##2_3hap"));
        }

        // 내려받아 둔 학년공유 가정통신은 그린 주간학습의 빈 #$g3 에만 붙는다 (덮어쓰기가 꺼져 있으면).
        [Theory]
        [InlineData("", "학년 공유 알림")]
        [InlineData("우리 반 알림", "우리 반 알림")]
        public void downloaded_grade_notice_is_pasted_into_an_empty_notice_when_shown(string own, string notice)
        {
            make_week_db();
            // An own notice for term 1 week 5 goes into gajung only in the second case.
            if (own != "")
                using (var c = new SqliteConnection("Data Source=db/year_table.mdb"))
                {
                    c.Open();
                    new SqliteCommand("insert into gajung values ('1', '5', '" + own + "')", c).ExecuteNonQuery();
                }
            // The grade-shared notice that the window finds already downloaded.
            File.WriteAllText("webdown/gy_1_5_3", "<HWPDOC><FIELD Name=\"#$g3\">학년 공유 알림</FIELD></HWPDOC>");
            // The form is built with its properties set directly, so that Week_add_gajungtong can
            // be turned on before Show.
            var f = new dravalio.schoolmaster.hmake_week.Form1
            {
                Week_mainform = true, Week_syear = "3", Week_aban = "2", Week_dbpath = "db/", Week_hakgi = "1", Week_weekt = "5", Week_add_gajungtong = true
            };
            f.Show();
            Assert.Equal(notice, TestEnv.get<AxHwpCtrl>(f, "axHwpCtrl1").GetFieldText("#$g3"));
            f.Close();
        }

        [Fact]
        public void without_sm_md_nothing_is_drawn()
        {
            make_week_db();
            File.Delete("db/sm_md.mdb");
            var ax = TestEnv.get<AxHwpCtrl>(TestEnv.show_form(0, "db/", "1", "5"), "axHwpCtrl1");
            // Without sm_md.mdb the document has no fields at all.
            Assert.Equal("", ax.GetFieldList());
        }
    }
}
