using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// 양식(장식) 설정을 쓸지. 쓸 weektable.ini (yangsicmy 이면 .\weektable.ini, 아니면 dbpath 의 것)에 weekset 이 있으면 true.
        /// </summary>
        private bool applyset_yangsic(string dbpath, bool yangsicmy)
        {
            string ini = ".\\" + dbpath + "weektable.ini";
            if (yangsicmy) ini = ".\\weektable.ini";
            return inicls.IniControl.getIni(ini, "weektable", "weekset") != "error";
        }

        /// <summary>
        /// 주 5일 기간: 이 주(week_hakgi 학기)의 월요일과 금요일 날짜 "m.d~m.d" 를 fix_gigan(string, string, string) 으로 쓴다.
        /// 둘 중 하나라도 없으면 받은 기간 그대로.
        /// </summary>
        private string fix_gigan(string gigan, string weekt, OleDbConnection Conny)
        {
            OleDbCommand comd = new OleDbCommand("Select st2 From time_table Where u1 = '2'", Conny);
            OleDbDataReader odr = comd.ExecuteReader();
            string st2 = "";
            if (odr.Read()) st2 = odr[0].ToString();
            odr.Close();
            string cd = " and ano < ?";
            if (week_hakgi == "2") cd = " and ano >= ?";
            comd = new OleDbCommand("Select aday, adate From year_table Where aweekt = ? and aday in ('월', '금')" + cd + " order by ano", Conny);
            comd.Parameters.AddWithValue("?", weekt);
            comd.Parameters.AddWithValue("?", st2);
            odr = comd.ExecuteReader();
            string d1 = "";
            string d5 = "";
            while (odr.Read())
            {
                if (odr[0].ToString() == "월" && d1 == "") d1 = odr[1].ToString();
                if (odr[0].ToString() == "금" && d5 == "") d5 = odr[1].ToString();
            }
            odr.Close();
            if (d1 == "" || d5 == "") return gigan;
            return fix_gigan(d1 + "~" + d5, weekt, week_hakgi);
        }

        /// <summary>
        /// 연차시: 같은 단원에서 같은 내용이 이어지는 차시면 내용 뒤에 차시 범위를 붙인다. 예) "받아쓰기" → "받아쓰기(3~4차시)"
        /// yunchasi_table 은 get_yunchasiset 의 것: [0] 과목표 [1] 단원 [2] 내용 [3] 차시 범위
        /// </summary>
        private string get_yunchasi_conv(string subj, string dan, string nae, List<string>[] yunchasi_table)
        {
            for (int i = 0; i < yunchasi_table[0].Count; i++)
                if (yunchasi_table[0][i] == subj && yunchasi_table[1][i] == dan && yunchasi_table[2][i] == nae)
                    return nae + "(" + yunchasi_table[3][i] + "차시)";
            return nae;
        }

        /// <summary>
        /// 성취기준("[4국01-02] 내용", 줄마다 하나)을 내용 아래 줄에 붙인다. mode "2" 는 [코드]만 쓴다.
        /// </summary>
        private string get_sungchi_view(string sungchi, string mode)
        {
            string ss = sungchi.Trim();
            if (mode == "2")
            {
                ss = "";
                foreach (string s1 in sungchi.Split('\n'))
                {
                    string s2 = s1.Trim();
                    if (s2.StartsWith("[") && s2.Contains("]")) ss = ss + s2.Substring(0, s2.IndexOf(']') + 1);
                }
            }
            if (ss == "") return "";
            return "\r\n" + ss;
        }

        /// <summary>
        /// 가정통신 글: year_table.mdb 의 gajung 표에서 이 학기, 이 주의 글을 #$g3 글자 크기에 맞춰 줄을 나눈다.
        /// </summary>
        private string get_gajungtongsin(string hakgi, string weekt, OleDbConnection Conny)
        {
            string gg = "";
            OleDbCommand comd = new OleDbCommand("Select nae From gajung Where hakgi = ? and weekt = ?", Conny);
            comd.Parameters.AddWithValue("?", hakgi);
            comd.Parameters.AddWithValue("?", weekt);
            OleDbDataReader odr = comd.ExecuteReader();
            while (odr.Read()) gg = gg + odr[0].ToString() + "\r\n";
            odr.Close();
            return get_gajung_linenum2(gg.TrimEnd(), get_fieldfont_size("#$g3", axHwpCtrl1));
        }

        /// <summary>
        /// 필드의 글자 크기(CharShape Height, 800 = 8pt). 알 수 없으면 기본 800.
        /// </summary>
        private int get_fieldfont_size(string field, AxHwpCtrl axHwpCtrl)
        {
            axHwpCtrl.MoveToField(field);
            DHwpParameterSet pset = (DHwpParameterSet)axHwpCtrl.CharShape;
            if (pset.ItemExist("Height")) return int.Parse(pset.Item("Height").ToString());
            return 800;
        }

        /// <summary>
        /// 이 주의 학년 행사 (sm_md.mdb huhangsa, huyear 에 syear 가 든 것): huha 4 는 "◈날짜(요일) 내용(n교시)", 6 은 ◈,
        /// 그 밖은 ◉ 로 ", " 를 사이에 두고 잇는다. st2 는 2학기 행사가 시작하는 huno.
        /// </summary>
        private string get_week_hangsa(string syear, string hakgi, string st2, string weekt, OleDbConnection Connsmmd)
        {
            string cd = "huno < ?";
            if (hakgi == "2") cd = "huno >= ?";
            OleDbCommand comd = new OleDbCommand("Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where " + cd + " and huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno", Connsmmd);
            comd.Parameters.AddWithValue("?", st2);
            comd.Parameters.AddWithValue("?", weekt);
            OleDbDataReader odr = comd.ExecuteReader();
            string gg = "";
            while (odr.Read())
            {
                if (!odr[3].ToString().Contains(syear)) continue;
                string ha = odr[4].ToString();
                string mk = "◉";
                if (ha == "4" || ha == "6") mk = "◈";
                gg = gg + mk + odr[0].ToString() + "(" + odr[2].ToString() + ") " + odr[1].ToString();
                if (ha == "4") gg = gg + "(" + fix_chasi_p1(odr[5].ToString()) + "교시)";
                gg = gg + ", ";
            }
            odr.Close();
            return gg.Trim().TrimEnd(',');
        }

        /// <summary>
        /// 시수표 줄(#$0s5). show 이면 year_table 의 수업(ailsu 1, 5, 4, 11)을 과목마다 세어 기준 시수(smm.ini hsisu 가 1, 2 면 이 학기,
        /// 아니면 한 해), 이번 주 시수, 이번 주까지의 누계를 #$s0n(과목), #$si0n, #$si1n, #$si2n, 계 #$s_t1~3 에 쓴다. 아니면 줄을 지운다.
        /// </summary>
        private void set_sisu_table(bool show, string syear, bool yangsic, string hakgi, g_siilsu_get.Form1 gsg, string weekt, string dbpath, OleDbConnection Conny)
        {
            string fd = "#$0s5";
            if (!axHwpCtrl1.FieldExist(fd)) return;
            if (!show)
            {
                axHwpCtrl1.MoveToField(fd);
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                axHwpCtrl1.Run("TableDeleteRow");
                return;
            }
            OleDbCommand comd = new OleDbCommand("Select st2 From time_table Where u1 = '2'", Conny);
            OleDbDataReader odr = comd.ExecuteReader();
            odr.Read();
            string st2s = odr[0].ToString();
            int st2 = st2s == "" ? 0 : int.Parse(st2s);
            odr.Close();
            string hsisu = inicls.IniControl.getIni(".\\smm.ini", "jugan", "hsisu");
            bool hakgiman = hsisu == "1" || hsisu == "2";
            List<string> subj = new List<string>();
            List<int>[] su = new List<int>[] { new List<int>(), new List<int>(), new List<int>() };
            int[] hap = new int[3];
            bool seen = false;
            bool passed = false;
            comd = new OleDbCommand("Select asubj, aweekt, ano From year_table Where ailsu in ('1', '5', '4', '11') and asubj <> '' order by ano", Conny);
            odr = comd.ExecuteReader();
            while (odr.Read())
            {
                int ano = int.Parse(odr[2].ToString());
                bool inhakgi = ano < st2;
                if (hakgi == "2") inhakgi = ano >= st2;
                // 2학기 시작(st2)이 비어 있으면 학기를 나누지 않는다
                if (st2s == "") inhakgi = true;
                if (hakgiman && !inhakgi) continue;
                string sj = subj_shortname(fixsj_subj(odr[0].ToString()));
                if (!subj.Contains(sj))
                {
                    subj.Add(sj);
                    foreach (List<int> ll in su) ll.Add(0);
                }
                int k = subj.IndexOf(sj);
                bool now = inhakgi && odr[1].ToString() == weekt;
                if (now) seen = true;
                else if (seen) passed = true;
                int[] add = new int[] { 1, now ? 1 : 0, passed ? 0 : 1 };
                for (int r = 0; r < 3; r++)
                {
                    su[r][k] += add[r];
                    hap[r] += add[r];
                }
            }
            odr.Close();

            axHwpCtrl1.MoveToField("#$s00");
            axHwpCtrl1.Run("TableCellBlockExtendAbs");
            for (int r = 0; r < 3; r++) axHwpCtrl1.Run("TableLowerCell");
            seperate_col(subj.Count);
            string[] pre = new string[] { "#$s0", "#$si0", "#$si1", "#$si2" };
            for (int r = 0; r < 4; r++)
            {
                axHwpCtrl1.MoveToField(r == 0 ? "#$s00" : pre[r]);
                for (int p = 0; p < subj.Count; p++)
                {
                    if (r > 0 || p > 0) axHwpCtrl1.Run("TableRightCell");
                    axHwpCtrl1.SetCurFieldName(pre[r] + p);
                    axHwpCtrl1.PutFieldText(pre[r] + p, r == 0 ? subj[p] : su[r - 1][p].ToString());
                }
                if (r > 0) axHwpCtrl1.PutFieldText("#$s_t" + r, hap[r - 1].ToString());
            }
            if (hakgiman) axHwpCtrl1.PutFieldText(fd, "시수표\r\n(" + hakgi + "학기)");
            else axHwpCtrl1.PutFieldText(fd, "시수표\r\n(연간)");
        }

        /// <summary>
        /// 학교자율시간 과목 기호(hakja_a, hakja_b)를 이 학년의 과목명으로 바꾸어 n 자까지 쓴다. 다른 과목은 그대로.
        /// 학년마다 smm.ini [hakja] a학년, b학년 = 기호,과목명 (예: a3=학a,우리고장탐구)
        /// </summary>
        private string conv_hakja_subjname(string subj, string syear, int n)
        {
            if (!hakja_p_load || ddyear != syear)
            {
                string[] aa = (inicls.IniControl.getIni(".\\smm.ini", "hakja", "a" + syear) + ",").Split(',');
                string[] bb = (inicls.IniControl.getIni(".\\smm.ini", "hakja", "b" + syear) + ",").Split(',');
                hakja_a = aa[0];
                hakja_subjname_a = aa[1];
                hakja_b = bb[0];
                hakja_subjname_b = bb[1];
                ddyear = syear;
                hakja_p_load = true;
            }
            string nm = "";
            if (subj == hakja_a) nm = hakja_subjname_a;
            else if (subj == hakja_b) nm = hakja_subjname_b;
            if (nm == "") return subj;
            if (nm.Length > n) nm = nm.Substring(0, n);
            return nm;
        }

        private void set_field_backcolor(string field, int color, AxHwpCtrl axHwpCtrl)
        {
            set_field_backcolor(field, color, 0, axHwpCtrl);
        }

        private void set_field_backcolor(string field, Color color, int x, AxHwpCtrl axHwpCtrl)
        {
            set_field_backcolor(field, ColorTranslator.ToWin32(color), x, axHwpCtrl);
        }

        /// <summary>
        /// 필드 셀(""이면 지금 셀)과 그 오른쪽 x 칸의 배경색. 0 이나 16777215(흰색)이면 채우기를 없앤다.
        /// </summary>
        private void set_field_backcolor(string field, int color, int x, AxHwpCtrl axHwpCtrl)
        {
            if (field != "" && !axHwpCtrl.MoveToField(field)) return;
            axHwpCtrl.Run("TableCellBlockExtendAbs");
            for (int i = 0; i < x; i++) axHwpCtrl.Run("TableRightCell");
            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("CellFill");
            DHwpParameterSet item = (DHwpParameterSet)act.CreateSet();
            DHwpParameterSet par = (DHwpParameterSet)item.CreateItemSet("FillAttr", "DrawFillAttr");
            if (color == 0 || color == 16777215) par.SetItem("Type", 0);
            else
            {
                par.SetItem("Type", 1);
                par.SetItem("WinBrushFaceColor", color);
                par.SetItem("WinBrushHatchColor", color);
                par.SetItem("WinBrushFaceStyle", 6);
            }
            act.Execute(item);
        }

        /// <summary>
        /// 필드 셀(""이면 지금 셀) 글자의 글꼴, 색(Win32 값), 굵게, 기울임, 밑줄
        /// </summary>
        private void set_fieldsell_font(string field, string font, int x, bool bold, bool italic, bool underline, AxHwpCtrl axHwpCtrl)
        {
            if (field != "" && !axHwpCtrl.MoveToField(field)) return;
            axHwpCtrl.Run("TableCellBlockExtendAbs");
            DHwpParameterSet item = (DHwpParameterSet)axHwpCtrl.CharShape;
            foreach (string ff in new string[] { "Hangul", "Latin", "Hanja", "Japanese", "Other", "Symbol", "User" })
                item.SetItem("FaceName" + ff, font);
            item.SetItem("TextColor", x);
            item.SetItem("Bold", bold ? 1 : 0);
            item.SetItem("Italic", italic ? 1 : 0);
            item.SetItem("UnderlineType", underline ? 1 : 0);
            axHwpCtrl.CharShape = item;
        }

        private void set_fieldsell_font(string field, string font, Color color, bool bold, bool italic, bool underline, AxHwpCtrl axHwpCtrl)
        {
            set_fieldsell_font(field, font, ColorTranslator.ToWin32(color), bold, italic, underline, axHwpCtrl);
        }

        /// <summary>
        /// 필드 셀 글자 크기 (1/100 pt, "9"+"00"). oneime 이면 첫 줄만 바꾼다.
        /// </summary>
        private void set_fieldsell_fontsize(string field, int size, bool oneime, AxHwpCtrl axHwpCtrl)
        {
            if (field != "" && !axHwpCtrl.MoveToField(field)) return;
            if (oneime) axHwpCtrl.Run("MoveSelLineEnd");
            else axHwpCtrl.Run("TableCellBlockExtendAbs");
            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("CharShape");
            DHwpParameterSet set = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(set);
            set.SetItem("Height", size);
            act.Execute(set);
        }

        /// <summary>
        /// 교시 칸은 첫 줄(교시)만 크기를 바꾸고 아래 시간 글자는 그대로 둔다.
        /// </summary>
        private void set_firstline_fontsize(string field, int size, AxHwpCtrl axHwpCtrl)
        {
            set_fieldsell_fontsize(field, size, true, axHwpCtrl);
        }

        private void seperate_col(int num)
        {
            seperate_col(num, axHwpCtrl1);
        }

        /// <summary>
        /// 양식1d 의 동아리 시간 줄(#$0s6): 이 주 요일마다 동아리(동) 수업이 든 교시를 오른쪽 칸 ##d_요일번호 에 쓴다.
        /// 주 자료는 이 반 DB 폴더(week_dbpath)의 year_table.mdb 에서 읽는다.
        /// </summary>
        private void set_dban_timetable(string syear, string weekt, string hakgi, AxHwpCtrl axHwpCtrl)
        {
            string[] yuils = { "월", "화", "수", "목", "금", "토" };
            int dd = 5;
            if (inicls.IniControl.getIni(".\\weektable.ini", "weektable", "toyoil") == "6") dd = 6;
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + week_dbpath + "year_table.mdb");
            Conny.Open();
            OleDbCommand comd = new OleDbCommand("Select st2 From time_table Where u1 = '2'", Conny);
            OleDbDataReader odr = comd.ExecuteReader();
            odr.Read();
            string st2 = odr[0].ToString();
            odr.Close();
            string cd = " and ano < ?";
            if (hakgi == "2") cd = " and ano >= ?";
            axHwpCtrl.MoveToField("#$0s6");
            for (int i = 0; i < dd; i++)
            {
                comd = new OleDbCommand("Select achasi From year_table Where aweekt = ? and aday = ? and asubj = '동'" + cd + " order by ano", Conny);
                comd.Parameters.AddWithValue("?", weekt);
                comd.Parameters.AddWithValue("?", yuils[i]);
                comd.Parameters.AddWithValue("?", st2);
                odr = comd.ExecuteReader();
                string cc = "";
                while (odr.Read()) cc = cc + odr[0].ToString() + ",";
                odr.Close();
                cc = fix_chasi_p1(cc.TrimEnd(','));
                if (cc != "") cc = cc + "교시";
                axHwpCtrl.Run("TableRightCell");
                axHwpCtrl.SetCurFieldName("##d_" + i);
                axHwpCtrl.PutFieldText("##d_" + i, cc);
            }
            Conny.Close();
        }

        /// <summary>
        /// 창의적 체험활동(자, 동, 봉, 진, 안, 창)이면 참
        /// </summary>
        private bool is_changche(string subj)
        {
            return fixsj_subj(subj) == "창";
        }

        /// <summary>
        /// 쪽수가 없는 창체 시간의 쪽수 칸: 활동 이름 (자 → 자율활동). 안은 1,2학년이면 교과서 이름
        /// </summary>
        private string gg_cyy(string subj, string syear)
        {
            if (subj == "안")
            {
                return (syear == "1" || syear == "2") ? "안전한생활" : "안전교육";
            }
            return subj == "창" ? "창의적 체험활동" : changche_name(subj);
        }

        /// <summary>
        /// 쪽수 앞에 붙는 창체 활동의 짧은 이름 (자 → 자율). 안은 1,2학년이면 교과서 이름
        /// </summary>
        private string gg_cyy2(string subj, string syear)
        {
            if (subj == "안" && (syear == "1" || syear == "2"))
            {
                return "안전한생활";
            }
            return subj == "창" ? "창체" : get_chyyname(subj);
        }

        /// <summary>
        /// 차시 번호를 네 자리로 (12 → 0012): 글자 정렬이 차시 차례가 되게
        /// </summary>
        private string conv_4sgno(string sgno)
        {
            return sgno.Trim().PadLeft(4, '0');
        }

        /// <summary>
        /// 두 자리로 (3 → 03): 필드 이름과 과목 차례 정렬에 쓴다
        /// </summary>
        private string conv_2num(string nn)
        {
            return nn.Trim().PadLeft(2, '0');
        }

        /// <summary>
        /// 이 차시(sgno, 앞의 0 은 떼고 찾음)가 행 테이블의 행사 시간이면 참
        /// </summary>
        private bool is_hangsa_by_sgno(string sgno, OleDbConnection Connsj)
        {
            OleDbCommand comm = new OleDbCommand("Select sgno From 행 Where sgno = ?", Connsj);
            comm.Parameters.AddWithValue("?", int.Parse(sgno).ToString());
            OleDbDataReader OleReader = comm.ExecuteReader();
            bool hangsa = OleReader.HasRows;
            OleReader.Close();
            return hangsa;
        }

        /// <summary>
        /// 선택한 셀(블록)을 num 칸으로 나눈다.
        /// </summary>
        private void seperate_col(int num, AxHwpCtrl axHwpCtrl)
        {
            seperate_col_row(num, 0, axHwpCtrl);
        }

        /// <summary>
        /// 선택한 셀(블록)을 col 칸, row 줄로 나눈다 (0 이면 그 방향은 나누지 않음).
        /// </summary>
        private void seperate_col_row(int col, int row, AxHwpCtrl axHwpCtrl)
        {
            DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("TableSplitCell");
            DHwpParameterSet pset = (DHwpParameterSet)act.CreateSet();
            act.GetDefault(pset);
            pset.SetItem("Cols", col);
            pset.SetItem("Rows", row);
            pset.SetItem("DistributeHeight", 0);
            pset.SetItem("Merge", 0);
            act.Execute(pset);
        }

        /// <summary>
        /// axHwpCtrl1 에서 선택한 셀(블록)을 num 줄로 나눈다.
        /// </summary>
        private void seperate_row(int num)
        {
            seperate_col_row(0, num, axHwpCtrl1);
        }

        /// <summary>
        /// 요일 글자의 차례 (월 0 … 토 5). 그 밖은 -1
        /// </summary>
        private int yuilidx(string aday)
        {
            return Array.IndexOf(new string[] { "월", "화", "수", "목", "금", "토" }, aday.Trim());
        }

        /// <summary>
        /// 시간표 칸에 쓸 과목 이름 (국 → 국어, 자 → 창체)
        /// </summary>
        private string conv_dd_young(string asubj)
        {
            return subj_shortname(asubj.Trim());
        }
    }
}
