/*
 * Checks layouts 2, 3 and 3t, passed to show_form as 1, 2 and 3, against one week-1 database that
 * includes a whole-day event, two activity lessons and two events in huhangsa. print_saved and
 * print_3t_with save with do_print and reopen the file; show_after reads the live control and
 * closes any modal box that opens while the window builds. Most assertions read several fields
 * joined with \x02, while TestEnv.lessons gives the lesson texts in document order, so that each
 * lesson can be checked to appear once and in the expected order. Further tests call the subject
 * sort and the page-text helper directly.
 */
using System.Collections.Generic;
using AxHWPCONTROLLib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 양식 2, 3, 3t: 한 DB 폴더로 do_print 하고 저장된 문서의 필드를 읽는다.
    /// 월(국, 수, 행의 자), 화(수, 국, 과), 수(온종일 행사), 목(국, 행의 봉), 금(사, 체). huhangsa 행사 둘.
    /// </summary>
    public class Layout2And3Tests
    {
        static void make_week_db()
        {
            TestEnv.make_workdir();
            // Both term rows of time_table hold 1000, and the week's lessons are numbered 1 to 11.
            TestEnv.make_db("db", "year_table.mdb",
                "insert into time_table values ('2', '1000'), ('1', '1000')",
                "insert into year_table values (1,'1','1','월','3.2','1','국','0'), (2,'2','1','월','3.2','1','수','1'), (3,'3','1','월','3.2','4','자','2')," +
                " (4,'4','1','화','3.3','1','수','0'), (5,'5','1','화','3.3','1','국','1'), (6,'6','1','화','3.3','1','과','2'), (7,'7','1','수','3.4','6','현장체험학습','0')," +
                " (8,'8','1','목','3.5','1','국','0'), (9,'9','1','목','3.5','4','봉','1'), (10,'10','1','금','3.6','1','사','0'), (11,'11','1','금','3.6','1','체','1')",
                "insert into junbimul values (1,'1','1','색연필','독서',''), (1,'1','2','','',''), (1,'1','3','','',''), (1,'1','4','','',''), (1,'1','5','','','')");
            // The two events that layouts 2 and 3 list together in one line.
            TestEnv.make_db("db", "sm_md.mdb",
                "insert into huhangsa values (1,'1','3.4','현장체험학습','수','3','6',''), (2,'1','3.2','안전교육','월','3,4','4','2')");
            TestEnv.make_db("db", "sj1.mdb",
                "insert into 국 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('1. 비유','감각적 표현 알기','1','10','12','15','1'), ('1. 비유','비유 찾기','2','10','16','19','5'), ('1. 비유','시 쓰기','3','10','20','21','8')",
                "insert into 수 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('1. 덧셈','세 자리 수의 덧셈','1','12','8','9','2'), ('1. 덧셈','받아올림','2','12','10','11','4')",
                "insert into 과 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('1. 탐구','관찰하기','1','8','10','13','6')",
                "insert into 사 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('1. 고장','고장의 모습','1','14','10','13','10')",
                "insert into 체 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('1. 건강','바른 자세','1','9','','','11')",
                "insert into 행 values ('3','자율활동','학급 규칙 정하기','자','','','','','','','1','34'), ('9','봉사활동','교실 정리하기','봉','','','','','','12','2','10')");
        }

        /// <summary>양식 3, 3t 의 수업 글: 과목 차례로 한 번씩</summary>
        static readonly string[] by_subject = { "☞감각적 표현 알기", "☞비유 찾기", "☞시 쓰기", "☞고장의 모습", "☞세 자리 수의 덧셈", "☞받아올림", "☞관찰하기", "☞바른 자세", "☞학급 규칙 정하기", "☞교실 정리하기" };

        /// <summary>창을 띄운 뒤 저장 파일 이름을 주고 do_print 를 다시 불러 저장된 문서를 연다.</summary>
        static AxHwpCtrl print_saved(int jj)
        {
            make_week_db();
            var f = TestEnv.show_form(jj, "db/", "1", "1");
            f.Week_savefilename = "out" + jj;
            // do_print is called again after the window has drawn, so that out + jj gets saved.
            f.do_print();
            f.Close();
            var ax = new AxHwpCtrl();
            Assert.True(ax.Open("out" + jj));
            return ax;
        }

        [Fact]
        public void layout2_fills_each_day_with_subjects_contents_pages_and_names_the_whole_day_event()
        {
            var ax = print_saved(1);
            // smm.ini: 아침활동 줄(check7)이 첫 줄, 단원 칸(check5)이 nd, 준비물 칸(check2)이 ##j_
            Assert.Equal("2일\r\n(월)\x02아침활동\x02독서\x02색연필", ax.GetFieldText("#$00\x02##2_00\x02##2_00n\x02##j_0"));
            // In layout 2 one period fills separate cells: subject, unit (nd), lesson (n),
            // order/total (c), and pages (p).
            Assert.Equal("국어\x02" + "1. 비유\x02☞감각적 표현 알기\x02" + "1/10\x02" + "12(15)", ax.GetFieldText("##2_01\x02##2_01nd\x02##2_01n\x02##2_01c\x02##2_01p"));
            Assert.Equal("창체\x02☞학급 규칙 정하기\x02자율활동", ax.GetFieldText("##2_03\x02##2_03n\x02##2_03p"));
            Assert.Equal("☞받아올림\x02☞관찰하기", ax.GetFieldText("##2_11n\x02##2_13n"));
            // The whole-day event is written with its letters spaced out.
            Assert.Equal("현 장 체 험 학 습", ax.GetFieldText("##2_20"));
            Assert.Equal("☞교실 정리하기\x02봉사(12)", ax.GetFieldText("##2_32n\x02##2_32p"));
            // The events are joined with ", ", each one marked with ◈.
            Assert.Equal("월요일\x02금요일\x02◈3.4(수) 현장체험학습, ◈3.2(월) 안전교육(3교시)", ax.GetFieldText("##b_y0\x02##b_y4\x02#$0s71"));
            // 수업 글은 문서에 한 번씩
            Assert.Equal(new[] { "☞감각적 표현 알기", "☞세 자리 수의 덧셈", "☞학급 규칙 정하기", "☞받아올림", "☞비유 찾기", "☞관찰하기", "☞시 쓰기", "☞교실 정리하기", "☞고장의 모습", "☞바른 자세" },
                TestEnv.lessons(ax));
        }

        [Fact]
        public void layout3_groups_lessons_by_subject_in_the_configured_order_with_the_week_events()
        {
            var ax = print_saved(2);
            // The subject headings follow the configured order, with the activities last as 창체.
            Assert.Equal("국어\x02사회\x02수학\x02과학\x02체육\x02창체", ax.GetFieldText("#$00\x02#$01\x02#$02\x02#$03\x02#$04\x02#$05"));
            // A field name carries the subject index and then the lesson index, both in two
            // digits: 0002 is the third 국 lesson.
            Assert.Equal("☞감각적 표현 알기\x02☞비유 찾기\x02" + "1. 비유\x02☞시 쓰기\x02" + "3/10\x02" + "20(21)",
                ax.GetFieldText("##2_0000n\x02##2_0001n\x02##2_0002nd\x02##2_0002n\x02##2_0002c\x02##2_0002p"));
            Assert.Equal("☞학급 규칙 정하기\x02자율활동\x02☞교실 정리하기\x02봉사(12)", ax.GetFieldText("##2_0500n\x02##2_0500p\x02##2_0501n\x02##2_0501p"));
            // Layout 3 puts the week's events in #$g1.
            Assert.Equal("◈3.4(수) 현장체험학습, ◈3.2(월) 안전교육(3교시)", ax.GetFieldText("#$g1"));
            Assert.Equal(by_subject, TestEnv.lessons(ax));
        }

        /// <summary>make_week_db 뒤 db 의 file 에 sql 을 하고 양식 jj 를 띄운 컨트롤. 뜨는 메시지 상자는 닫는다.</summary>
        static AxHwpCtrl show_after(int jj, string file, string sql)
        {
            make_week_db();
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=db/" + file))
            {
                c.Open();
                new Mono.Data.Sqlite.SqliteCommand(sql, c).ExecuteNonQuery();
            }
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            // OpenForms is copied first, because closing a form changes the collection during the
            // loop; every modal form open at a tick is closed.
            t.Tick += (s, e) => { foreach (System.Windows.Forms.Form f in new System.Collections.ArrayList(System.Windows.Forms.Application.OpenForms)) if (f.Modal) f.Close(); };
            t.Start();
            var ax = TestEnv.get<AxHwpCtrl>(TestEnv.show_form(jj, "db/", "1", "1"), "axHwpCtrl1");
            // The timer is disposed only after show_form returns, so any box that opened while
            // building has been dealt with.
            t.Dispose();
            return ax;
        }

        // 과목 표에 없는 차시(월 1교시 국어): 그 칸들만 비고, 그날 나머지 차시는 제자리에 채워진다
        [Fact]
        public void layout2_lesson_missing_from_its_subject_table_leaves_only_its_own_cells_empty()
        {
            var ax = show_after(1, "sj1.mdb", "delete from 국 where sgno = '1'");
            // Monday's first lesson loses only its own cells; the second period still shows 1/12
            // and 8(9), and the fourth still shows 자율활동.
            Assert.Equal("\x02" + "1/12\x02" + "8(9)\x02자율활동", ax.GetFieldText("##2_01c\x02##2_02c\x02##2_02p\x02##2_03p"));
        }

        // 찾지 못한 차시는 단원 칸에 못찾음으로, 준비물이 요일보다 적은 주(아직 채우지 않은 주)도 끝까지 쓴다
        [Theory]
        [InlineData("sj1.mdb", "delete from 국 where sgno = '1'", "못찾음\x02☞못찾음")]
        [InlineData("year_table.mdb", "delete from junbimul where yuil <> '1'", "1. 비유\x02☞감각적 표현 알기")]
        public void layout3_is_written_with_a_lesson_not_found_or_fewer_supply_rows_than_days(string file, string sql, string first)
        {
            var ax = show_after(2, file, sql);
            // ##b_4, the Friday supply field, is empty in both cases.
            Assert.Equal(first + "\x02☞교실 정리하기\x02", ax.GetFieldText("##2_0000nd\x02##2_0000n\x02##2_0501n\x02##b_4"));
        }

        // 금요일이 11 (교시별로 그리는 날)이어도, 2학기 시작이 비어 학기를 나누지 않아도 수업 글은 과목 차례로 한 번씩
        [Theory]
        [InlineData(2, "update year_table set ailsu = '11' where aday = '금'")]
        [InlineData(3, "update time_table set st2 = ''")]
        public void layout3_and_3t_list_the_lessons_of_a_day_of_code_11_and_of_an_unsplit_year(int jj, string sql)
        {
            // Both changes leave each lesson listed once, in subject order.
            Assert.Equal(by_subject, TestEnv.lessons(show_after(jj, "year_table.mdb", sql)));
        }

        [Fact]
        public void layout3t_adds_the_week_timetable_with_the_whole_day_event_in_one_merged_cell()
        {
            var ax = print_saved(3);
            // 요일 칸은 ##t0_0월 로 이름 짓고 글자를 쓴 뒤, ##t0월 로 이름을 바꾼다 (set_wtime_table)
            Assert.Equal("월\x02금", ax.GetFieldText("##t0월\x02##t0금"));
            // The period labels run from 1 to 4.
            Assert.Equal("1\x02" + "4", ax.GetFieldText("##t0time_0\x02##t0time_3"));
            // Monday's periods: 국, 수 and the 자 activity as 창체, with the fourth left empty.
            Assert.Equal("국어\x02수학\x02창체\x02", ax.GetFieldText("##t0_1_0\x02##t0_1_1\x02##t0_1_2\x02##t0_1_3"));
            // Wednesday's whole-day event fills the single merged cell ##t0_3 rather than a cell
            // per period.
            Assert.Equal("과학\x02현장체험학습\x02창체", ax.GetFieldText("##t0_2_2\x02##t0_3\x02##t0_4_1"));
            Assert.Equal("사회\x02☞고장의 모습\x02" + "10(13)", ax.GetFieldText("#$01\x02##2_0100n\x02##2_0100p"));
            Assert.Equal(by_subject, TestEnv.lessons(ax));
        }

        [Fact]
        public void sort_list_own2_puts_the_subjects_in_the_given_order_and_unknown_ones_last()
        {
            var list = new List<string> { "수학", "창체", "기타", "국어", "과학" };
            // Sorts the list in place: subjects found in the order come first in that order, and
            // 기타, which the order lacks, goes last.
            new dravalio.schoolmaster.g_siilsu_get.Form1(1).sort_list_own2(list, "국어,수학,과학,창체,A,B".Split(','));
            Assert.Equal(new[] { "국어", "수학", "과학", "창체", "기타" }, list.ToArray());
        }

        [Theory]
        [InlineData("", "", "자", "3", "자율활동")]
        [InlineData("", "12", "봉", "3", "봉사(12)")]
        [InlineData("", "", "안", "1", "안전한생활")]
        [InlineData("", "", "안", "5", "안전교육")]
        [InlineData("4", "5", "국", "3", "4(5)")]
        public void creative_activity_pages_come_from_the_activity_name_other_subjects_from_the_pages(string p1, string p2, string subj, string syear, string page)
        {
            var f = new dravalio.schoolmaster.hmake_week.Form1(1);
            // Traced from the cases: 자 gives 자율활동; 봉 with a second page gives 봉사(12); 안 gives
            // 안전한생활 for year 1 but 안전교육 for year 5; any other subject gives first(second).
            Assert.Equal(page, f.GetType().GetMethod("get_h_page2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(f, new object[] { p1, p2, subj, syear }));
        }

        /// <summary>make_week_db 의 DB 에 sql 을 더 실행하고 양식 3t 를 저장해 연다.</summary>
        static AxHwpCtrl print_3t_with(string sql)
        {
            make_week_db();
            using (var conn = new Mono.Data.Sqlite.SqliteConnection("Data Source=db/year_table.mdb"))
            {
                conn.Open();
                new Mono.Data.Sqlite.SqliteCommand(sql, conn).ExecuteNonQuery();
            }
            var f = TestEnv.show_form(3, "db/", "1", "1");
            f.Week_savefilename = "out3";
            f.do_print();
            f.Close();
            var ax = new AxHwpCtrl();
            Assert.True(ax.Open("out3"));
            return ax;
        }

        [Fact]
        public void layout3t_shows_a_lesson_not_found_as_its_unit()
        {
            // 도 표에 없는 수업은 못찾음 (단원 칸이 있을 때)
            var ax = print_3t_with("insert into year_table values (12,'12','1','금','3.6','1','도','3')");
            Assert.Equal("도덕\x02못찾음\x02☞못찾음", ax.GetFieldText("#$01\x02##2_0100nd\x02##2_0100n"));
        }

        [Fact]
        public void layout3t_leaves_the_supplies_of_a_week_not_yet_filled_in_empty()
        {
            var ax = print_3t_with("delete from junbimul");
            // With no supply rows, the day label is still written and the supply fields stay
            // empty.
            Assert.Equal("월요일\x02\x02", ax.GetFieldText("##b_y0\x02##b_0\x02##b_4"));
        }

        [Fact]
        public void layout3t_fills_a_day_of_code_11_period_by_period()
        {
            var ax = print_3t_with("update year_table set ailsu = '11' where aday = '금'");
            // With code 11, Friday's periods are written one by one into ##t0_5_0 and ##t0_5_1,
            // and each lesson is still listed once.
            Assert.Equal("사회\x02체육", ax.GetFieldText("##t0_5_0\x02##t0_5_1"));
            Assert.Equal(by_subject, TestEnv.lessons(ax));
        }
    }
}
