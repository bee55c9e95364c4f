/*
 * Builds class databases, ini settings and a fresh work folder, drives Form1 to write weekly-plan
 * documents, then reopens each saved file in the HWP control and checks field texts and table
 * rows. Every test first calls TestEnv.make_workdir, so the relative paths here ("db", "out",
 * "jd", "smm.ini") point inside that copy. make_class_db writes one class folder, set_ini puts a
 * setting ahead of the existing ones, and open loads a saved document. print_jd shows a specialist
 * form and saves one lesson row as "jd".
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AxHWPCONTROLLib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 양식 3d, 여러 반을 한 문서로, 전담교사 주간학습. 저장된 문서의 필드를 읽는다.
    /// </summary>
    public class Layout3dManyClassesSpecialistTests
    {
        /// <summary>반 DB 폴더: 월 1교시 국어(content), 수 5교시 동아리, 요일마다 준비물 줄. usd.ini 의 반은 aban.</summary>
        static void make_class_db(string dir, string aban, string content)
        {
            // The Wednesday row (subject 동) is the one the first test expects to appear as the
            // club period, in the Wednesday day field and in #$0s6.
            TestEnv.make_db(dir, "year_table.mdb",
                "insert into time_table values ('2', '1000'), ('1', '1000')",
                "insert into year_table values (1,'1','1','월','3.2','1','국','0'), (2,'2','1','수','3.4','1','동','4')",
                "insert into junbimul values (1,'1','1','','',''), (1,'1','2','','',''), (1,'1','3','','',''), (1,'1','4','','',''), (1,'1','5','','','')");
            // sm_md.mdb gets only the schema, with no rows.
            TestEnv.make_db(dir, "sm_md.mdb");
            // content becomes the 국 lesson text, which the tests read back with a ☞ prefix.
            TestEnv.make_db(dir, "sj1.mdb",
                "insert into 국 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('1. 비유','" + content + "','1','10','12','15','1')",
                "insert into 창 (sdan, ssub, scs, sct, sgs, sgt, sgno) values ('동아리','보드게임','1','34','','','2')");
            // ayear=3 and aban give the class that the second test expects in the headers "3학년 1반"
            // and "3학년 2반".
            File.WriteAllText(dir + "/usd.ini", "[login]\r\nayear=3\r\naban=" + aban + "\r\n");
        }

        /// <summary>ini 의 [section] 맨 앞에 key=value 를 넣는다 (getIni 는 처음 것을 읽는다).</summary>
        static void set_ini(string file, string section, string keyvalue)
        {
            // Prepending puts the new key before any older one of the same name; the file must
            // already exist, because ReadAllText throws otherwise.
            File.WriteAllText(file, "[" + section + "]\r\n" + keyvalue + "\r\n" + File.ReadAllText(file));
        }

        static AxHwpCtrl open(string file)
        {
            var ax = new AxHwpCtrl();
            // Open returns false when loading fails, so the test stops here instead of reading
            // fields from an empty control.
            Assert.True(ax.Open(file));
            return ax;
        }

        [Fact]
        public void layout3d_is_layout3_with_the_club_periods_of_each_day()
        {
            TestEnv.make_workdir();
            make_class_db("db", "2", "비유 찾기");
            var f = TestEnv.show_form(4, "db/");
            f.Week_savefilename = "out";
            f.do_print();
            f.Close();
            var ax = open("out");
            // GetFieldText with \x02-separated names returns their texts joined by \x02; of the
            // five day fields, only index 2 (Wednesday) holds "5교시".
            Assert.Equal("\x02\x02" + "5교시\x02\x02", ax.GetFieldText("##d_0\x02##d_1\x02##d_2\x02##d_3\x02##d_4"));
            // Period "1/10" comes from scs/sct and pages "12(15)" from sgs/sgt of the 국 row.
            Assert.Equal("1. 비유\x02☞비유 찾기\x02" + "1/10\x02" + "12(15)", ax.GetFieldText("##2_0000nd\x02##2_0000n\x02##2_0000c\x02##2_0000p"));
            Assert.Equal(new[] { "☞비유 찾기", "☞보드게임" }, TestEnv.lessons(ax));
            Assert.Equal("동아리", ax.GetFieldText("#$0s6"));
        }

        [Fact]
        public void several_class_folders_make_one_document_with_a_plan_for_each_class_with_data_and_report_progress()
        {
            TestEnv.make_workdir();
            make_class_db("db1", "1", "비유 찾기");
            make_class_db("db2", "2", "시 쓰기");
            // The list includes "nodb/", which has no database, so three folders are processed but
            // only two plans are produced.
            var f = new dravalio.schoolmaster.hmake_week.Form1();
            f.Week_dblist = new List<string> { "db1/", "nodb/", "db2/" };
            f.Week_jj = 2;
            f.Week_savefilename = "all";
            f.Edit_filename = "x";
            var steps = new List<int>();
            f.FormSendEvent_max += n => steps.Add(-n);
            f.FormSendEvent += n => steps.Add(n);
            f.Show();
            System.Windows.Forms.Application.DoEvents();
            f.Close();
            // Max events are recorded negated, so -3 is the folder count, followed by one progress
            // step of 1 for each folder, including the empty one.
            Assert.Equal(new[] { -3, 1, 1, 1 }, steps.ToArray());
            Assert.Equal(2, f.Week_alllist.Count);
            Assert.Equal("주간학습_1학기_1주", f.Savefilename_many);
            var ax = open("all");
            Assert.Equal("한빛초등학교 3학년 1반\x02한빛초등학교 3학년 2반", ax.GetFieldText("##11{{0}}\x02##11{{1}}"));
            var texts = new List<string>();
            // Fields that share a name are read one at a time with a {{n}} suffix until FieldExist
            // is false.
            for (int n = 0; ax.FieldExist("##2_0000n{{" + n + "}}"); n++) texts.Add(ax.GetFieldText("##2_0000n{{" + n + "}}"));
            // Distinct is needed because each class plan repeats its lesson text across several
            // fields.
            Assert.Equal(new[] { "☞비유 찾기", "☞시 쓰기" }, texts.Distinct());
        }

        [Fact]
        public void specialist_plan_fills_lessons_with_their_lesson_ranges_and_the_hours_table()
        {
            TestEnv.make_workdir();
            set_ini("smm.ini", "jugan", "check4=1");
            set_ini("printhml.ini", "set", "yunchasifix=1");
            TestEnv.make_db(".", "sm_md.mdb", "insert into jundam values ('영어', '3', '1')");
            TestEnv.make_db(".", "sj1.mdb",
                "create table \"3영_1\" (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT)",
                "insert into \"3영_1\" (sdan, ssub, scs) values ('1. Hello', '인사하기', '1'), ('1. Hello', '인사하기', '2'), ('1. Hello', '노래하기', '3')");
            var f = new dravalio.schoolmaster.hmake_week.Form1();
            f.Ee_isjundam = true;
            f.Show();
            System.Windows.Forms.Application.DoEvents();
            // Fields are separated by 'も'. The content is shown as "인사하기(1~2차시)" because the 3영_1
            // table lists 인사하기 for lessons 1 and 2, and the pages are shown as "10\r\n(11)".
            string row = "3/2(월)も1も영어(3-1)も1. Helloも인사하기も1/34も10も11もも색연필もももももも1";
            // The event row is expected to come out with its name spaced letter by letter and
            // every other cell empty.
            string hangsa = "3/4(수)も1ももも현장체험학습" + new string('も', 11) + "6";
            string row3 = "3/5(목)も2も영어(3-2)も1. Helloも노래하기も3/34も12" + new string('も', 9) + "1";
            f.weektable_jd(new List<string> { "영어-3-1", "영어-3-2" }, new List<string>(), new List<int> { 34, 34 }, new List<int> { 1, 2 }, new List<int> { 5, 6 },
                new List<string>(), new List<string> { row, hangsa, row3 }, "1", "3.2~3.6", "김영희", false, "jd", true);
            f.Close();
            var ax = open("jd");
            Assert.Equal("3.2~3.6\x02김영희", ax.GetFieldText("##10\x02##11"));
            // 기록마다 한 줄, 차례대로 (준비물, 가정통신, 알림 줄은 지워진다)
            Assert.Equal(new[] { "날짜|교시|과목|단원|학습내용|차시|쪽수|비고", "3/2\r\n(월)|1|영어(3-1)|1. Hello|인사하기(1~2차시)|1/34|10\r\n(11)|색연필",
                "3/4\r\n(수)|현 장 체 험 학 습||||||", "3/5\r\n(목)|2|영어(3-2)|1. Hello|노래하기|3/34|12|" }, TestEnv.rows("jd", 2));
            // Totals are sums of the per-subject lists: s_t1 is 34+34=68, s_t2 is 1+2=3 and s_t3
            // is 5+6=11.
            Assert.Equal("영어\r\n(3-1)\x02영어\r\n(3-2)\x02" + "34\x02" + "2\x02" + "6\x02" + "68\x02" + "3\x02" + "11", ax.GetFieldText("#$s00\x02#$s01\x02#$si00\x02#$si11\x02#$si21\x02#$s_t1\x02#$s_t2\x02#$s_t3"));
        }

        /// <summary>수업 한 줄로 전담교사 주간학습을 jd 에 저장해 연다 (과목마다 시수 34).</summary>
        static AxHwpCtrl print_jd(string dbpath, List<string> jundam, List<string> binsub)
        {
            var f = new dravalio.schoolmaster.hmake_week.Form1();
            f.Ee_isjundam = true;
            f.Show();
            System.Windows.Forms.Application.DoEvents();
            f.Week_dbpath = dbpath;
            // Each subject gets 34, and this one list is passed for all three int arguments.
            var n = jundam.Select(x => 34).ToList();
            f.weektable_jd(jundam, binsub, n, n, n, new List<string>(), new List<string> { "3/2(월)も1も영어(3-1)も1. Helloも인사하기も1/34も10も11" + new string('も', 9) + "1" },
                "1", "3.2~3.6", "김영희", false, "jd", false);
            f.Close();
            return open("jd");
        }

        [Fact]
        public void specialist_plan_takes_its_title_from_the_db_folder_when_not_personal()
        {
            TestEnv.make_workdir();
            Directory.CreateDirectory("db");
            File.WriteAllText("db/weektable.ini", "[weektable]\r\nweekset=전담 주간학습" + string.Concat(Enumerable.Repeat("ロ0", 12)) + "\r\n");
            // The expected title is the text before the repeated suffix in weekset, read through
            // Week_dbpath "db/".
            Assert.Equal("전담 주간학습", print_jd("db/", new List<string> { "영어-3-1" }, new List<string>()).GetFieldText("##02"));
        }

        [Fact]
        public void specialist_plan_with_every_subject_left_out_of_the_hours_table_keeps_it_empty()
        {
            TestEnv.make_workdir();
            set_ini("smm.ini", "jugan", "check4=1");
            // With 영어-3-1 given in binsub, the test expects the first subject cell to be empty and
            // the first total to be 0.
            var ax = print_jd("", new List<string> { "영어-3-1", "창체-3-1" }, new List<string> { "영어-3-1" });
            Assert.Equal("\x02" + "0", ax.GetFieldText("#$s00\x02#$s_t1"));
        }
    }
}
