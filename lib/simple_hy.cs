using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.simple_hy
{
    public class Form1 : Form
    {
        public Form1(int n)
        {
        }

        /// <summary>
        /// 연차시 표: 과목표마다(tables 는 ',' 로 이은 이름) 같은 단원, 같은 내용이 이어지는 차시 묶음.
        /// [0] 과목표 [1] 단원(sdan) [2] 내용(ssub) [3] "첫 차시~끝 차시"(scs). 과목표는 차시 차례로 적혀 있다.
        /// </summary>
        public List<string>[] get_yunchasiset(string tables, OleDbConnection Connsj)
        {
            List<string>[] yunchasi = new List<string>[] { new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            foreach (string t in tables.Split(','))
            {
                if (t == "") continue;
                OleDbCommand comd = new OleDbCommand("Select sdan, ssub, scs From " + t, Connsj);
                OleDbDataReader odr = comd.ExecuteReader();
                string dan = null, nae = null, chasi_first = "", chasi_last = "";
                int n = 0;
                while (true)
                {
                    bool rd = odr.Read();
                    if (rd && odr[0].ToString() == dan && odr[1].ToString() == nae)
                    {
                        chasi_last = odr[2].ToString();
                        n++;
                        continue;
                    }
                    if (n > 1)
                    {
                        yunchasi[0].Add(t);
                        yunchasi[1].Add(dan);
                        yunchasi[2].Add(nae);
                        yunchasi[3].Add(chasi_first + "~" + chasi_last);
                    }
                    if (!rd) break;
                    dan = odr[0].ToString();
                    nae = odr[1].ToString();
                    chasi_first = chasi_last = odr[2].ToString();
                    n = 1;
                }
                odr.Close();
            }
            return yunchasi;
        }

        /// <summary>
        /// 전담교사의 연차시 표: 작업 폴더의 sj{hakgi}.mdb 에 있는 반별 과목표(예: 3영_1)에서 get_yunchasiset 과 같이 읽는다.
        /// </summary>
        public List<string>[] get_yunchasiset_jd(string tables, string hakgi)
        {
            OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=.\\sj" + hakgi + ".mdb");
            Connsj.Open();
            // 반별 과목표 이름은 학년 숫자로 시작하므로 [] 로 싸서 읽고, 찾을 때 쓰는 이름에서는 다시 뗀다.
            List<string>[] yunchasi = get_yunchasiset(tables == "" ? "" : "[" + tables.Replace(",", "],[") + "]", Connsj);
            Connsj.Close();
            for (int i = 0; i < yunchasi[0].Count; i++) yunchasi[0][i] = yunchasi[0][i].Trim('[', ']');
            return yunchasi;
        }
    }
}
