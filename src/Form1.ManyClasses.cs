using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// 여러 반을 한 문서로: dblist 의 반 DB 폴더마다 jj 양식(0~4 = 1, 2, 3, 3t, 3d)을 bin2 에 만들어
        /// alllist 에 담고, 반마다 쪽을 나누어 합친다. 학년과 반은 각 폴더의 usd.ini 에서 읽는다.
        /// </summary>
        public void weektable(List<string> dblist, List<string> alllist, int jj, string hakgi, string weekt, string gigan, bool adjust_height, string savefilename, bool yangsicmy)
        {
            week_all = dblist.Count;
            if (edit_filename != "") FormSendEvent_max(week_all);
            // 저장 대화상자에 줄 이름. 양식마다 학년, 반으로 짓는 이름은 쓰지 않는다.
            if (savefilename_many == "") savefilename_many = "주간학습_" + hakgi + "학기_" + weekt + "주";

            alllist.Clear();
            for (int i = 0; i < dblist.Count; i++)
            {
                week_now = i + 1;
                // 양식 안에서 이 반 폴더를 week_dbpath 로 읽는 곳(set_dban_timetable)을 위해
                week_dbpath = dblist[i];
                string fname = @".\bin2\weektable_many" + i.ToString();
                if (jj == 0) weektable1("", "", hakgi, weekt, gigan, adjust_height, dblist[i], fname, yangsicmy);
                else if (jj == 1) weektable2("", "", hakgi, weekt, gigan, adjust_height, dblist[i], fname, yangsicmy);
                else if (jj == 2) weektable3("", "", hakgi, weekt, gigan, adjust_height, dblist[i], fname, yangsicmy);
                else if (jj == 3) weektable3t("", "", hakgi, weekt, gigan, adjust_height, dblist[i], fname, yangsicmy);
                else if (jj == 4) weektable3d("", "", hakgi, weekt, gigan, adjust_height, dblist[i], fname, yangsicmy);
                // sm_md.mdb 가 없는 폴더는 양식이 만들어지지 않으므로 빠진다.
                if (File.Exists(fname)) alllist.Add(fname);
                add_dbnum_num_progress();
            }
            hapchigi_hfile(alllist, savefilename, "HWP", true, false, true);
        }
    }
}
