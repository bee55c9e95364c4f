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
