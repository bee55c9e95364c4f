using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// 작업 폴더 복사본, 스키마로 만든 DB, 예제처럼 띄운 창
    /// </summary>
    public static class TestEnv
    {
        /// <summary>
        /// 출력 폴더의 workdir 를 임시 폴더에 복사하고 현재 폴더로 삼는다.
        /// </summary>
        public static string make_workdir()
        {
            string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "workdir");
            string to = Path.Combine(Path.GetTempPath(), "hw_" + Guid.NewGuid().ToString("N"));
            foreach (string d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(d.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(f, f.Replace(from, to));
            Environment.CurrentDirectory = to;
            return to;
        }

        /// <summary>
        /// 현재 폴더 아래 dbdir 에 스키마로 DB 파일을 만들고 sql 문들을 실행한다.
        /// </summary>
        public static void make_db(string dbdir, string file, params string[] sqls)
        {
            Directory.CreateDirectory(dbdir);
            using (var conn = new SqliteConnection("Data Source=" + Path.Combine(dbdir, file)))
            {
                conn.Open();
                foreach (string sql in new[] { File.ReadAllText("schema.sql") }.Concat(sqls))
                    using (var cmd = new SqliteCommand(sql, conn)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 예제 프로그램처럼 Form1 을 만들어 띄우고 Shown 까지 처리한다.
        /// </summary>
        public static dravalio.schoolmaster.hmake_week.Form1 show_form(int jj, string dbpath, string hakgi = "1", string weekt = "1")
        {
            var f = new dravalio.schoolmaster.hmake_week.Form1();
            f.Week_mainform = true;
            f.Week_jj = jj;
            f.Week_syear = "3";
            f.Week_aban = "2";
            f.Week_dbpath = dbpath;
            f.Week_hakgi = hakgi;
            f.Week_weekt = weekt;
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// 저장된 문서의 table 번째 표를 줄마다 "셀|셀|…" 로 (RowAddr 차례).
        /// </summary>
        public static string[] rows(string file, int table)
        {
            var d = new System.Xml.XmlDocument();
            d.Load(file);
            return d.SelectNodes("//TABLE")[table].SelectNodes("CELL").Cast<System.Xml.XmlElement>()
                .GroupBy(c => int.Parse(c.GetAttribute("RowAddr"))).OrderBy(g => g.Key)
                .Select(g => string.Join("|", g.Select(c => c.InnerText))).ToArray();
        }

        /// <summary>
        /// 문서의 수업 내용(☞) 글들을 필드 차례로. 같은 이름의 필드는 "이름{{n}}" 으로 하나씩 읽는다.
        /// </summary>
        public static string[] lessons(AxHWPCONTROLLib.AxHwpCtrl ax)
        {
            string[] names = ax.GetFieldList().Split('\x02');
            return names.Select((n, i) => ax.GetFieldText(n + "{{" + names.Take(i).Count(x => x == n) + "}}")).Where(t => t.StartsWith("☞")).ToArray();
        }

        public static T get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        }
    }
}
