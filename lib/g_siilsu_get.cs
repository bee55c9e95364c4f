using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public class Form1 : Form
    {
        public Form1(int n)
        {
        }

        /// <summary>
        /// 여름방학(huha 9)이 끝난 뒤 첫 학사 행의 huno (2학기 시작). 없으면 -1
        /// </summary>
        public int banghak2st1(OleDbConnection Connsmmd)
        {
            OleDbCommand comd = new OleDbCommand("Select huno, huha From huhangsa order by huno", Connsmmd);
            OleDbDataReader odr = comd.ExecuteReader();
            int st = -1;
            bool bang = false;
            while (odr.Read())
            {
                if (odr[1].ToString() == "9") bang = true;
                else if (bang)
                {
                    st = int.Parse(odr[0].ToString());
                    break;
                }
            }
            odr.Close();
            return st;
        }

        /// <summary>
        /// 행사 주제 융합: 과목(subj)에 걸린 행사 차시(행)는 융합 차시로 sil 을 "2" 로 해 둔다.
        /// </summary>
        public void hangsa_jujaeyonghap_setting(OleDbConnection Connsj)
        {
            new OleDbCommand("Update 행 Set sil = '2' Where subj <> ''", Connsj).ExecuteReader().Close();
        }

        /// <summary>
        /// 이 주의 수행평가: dbpath 의 year_table.mdb suhang 표에서 "과목レ단원レ평가 내용レ평가 방법" 목록
        /// </summary>
        public List<string> suh_nae(string weekt, string dbpath)
        {
            List<string> li = new List<string>();
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            Conny.Open();
            OleDbCommand comd = new OleDbCommand("Select subj, dan, nae, bang From suhang Where weekt = ?", Conny);
            comd.Parameters.AddWithValue("?", weekt);
            OleDbDataReader odr = comd.ExecuteReader();
            while (odr.Read()) li.Add(odr[0].ToString() + "レ" + odr[1].ToString() + "レ" + odr[2].ToString() + "レ" + odr[3].ToString());
            odr.Close();
            Conny.Close();
            return li;
        }
        /// <summary>
        /// list 를 order 에 적힌 차례로 제자리 정렬한다. order 에 없는 것은 뒤에 원래 차례대로 둔다.
        /// </summary>
        public void sort_list_own2(List<string> list, string[] order)
        {
            List<string> sorted = new List<string>();
            foreach (string ss in order)
            {
                if (!sorted.Contains(ss))
                {
                    sorted.AddRange(list.FindAll(x => x == ss));
                }
            }
            sorted.AddRange(list.FindAll(x => Array.IndexOf(order, x) < 0));
            list.Clear();
            list.AddRange(sorted);
        }
        /// <summary>
        /// 과목 일람표: dbpath 의 sm_md.mdb jundam 표(전담교사가 맡은 과목, 학년, 반)에서 반별 과목표 이름
        /// "학년 + 과목 첫 글자 + _ + 반" (영어, 3, 1 → 3영_1)
        /// </summary>
        public List<string> jundam_subj_tablelist(string dbpath)
        {
            List<string> li = new List<string>();
            OleDbConnection Connsmmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb");
            Connsmmd.Open();
            OleDbDataReader odr = new OleDbCommand("Select jsubj, jyear, jban From jundam", Connsmmd).ExecuteReader();
            while (odr.Read()) li.Add(odr[1].ToString() + odr[0].ToString().Substring(0, 1) + "_" + odr[2].ToString());
            odr.Close();
            Connsmmd.Close();
            return li;
        }
    }
}
