using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;

namespace dravalio.schoolmaster.hmake_week
{
    /// <summary>
    /// 용지 크기
    /// </summary>
    public enum paper_size { A4, A3, A5, A6, B4, B5 }

    public sealed partial class Form1 : Form
    {
        private delegate void event_webthred(string strx);

        /// <summary>
        /// weektable2 와 같이 학기, 연간시간표, 주 자료 DB를 열어 양식1을 작성하는 쪽으로 넘긴다.
        /// </summary>
        public void weektable1(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy)
        {
            if (!System.IO.File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb");
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            OleDbConnection Connsmmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb");
            Conny.Open();
            Connsmmd.Open();
            Connsj.Open();
            weektable1(syear, aban, hakgi, weekt, gigan, adjust_height, dbpath, savefilename, yangsicmy, Connsj, Conny, Connsmmd);
            Connsj.Close();
            Conny.Close();
            Connsmmd.Close();
        }

        private bool applyset_yangsic(string dbpath, bool yangsicmy)
        {
            throw new NotImplementedException("issue #3");
        }

        private string fix_gigan(string gigan, string weekt, OleDbConnection Conny)
        {
            throw new NotImplementedException("issue #3");
        }

        private string get_yunchasi_conv(string subj, string dan, string nae, List<string>[] yunchasi_table)
        {
            throw new NotImplementedException("issue #3");
        }

        private string get_sungchi_view(string sungchi, string mode)
        {
            throw new NotImplementedException("issue #3");
        }

        private string get_gajungtongsin(string hakgi, string weekt, OleDbConnection Conny)
        {
            throw new NotImplementedException("issue #3");
        }

        private int get_fieldfont_size(string field, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }

        private string get_week_hangsa(string syear, string hakgi, string st2, string weekt, OleDbConnection Connsmmd)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_sisu_table(bool show, string syear, bool yangsic, string hakgi, g_siilsu_get.Form1 gsg, string weekt, string dbpath, OleDbConnection Conny)
        {
            throw new NotImplementedException("issue #3");
        }

        private string conv_hakja_subjname(string subj, string syear, int n)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_field_backcolor(string field, int color, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_field_backcolor(string field, Color color, int x, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_field_backcolor(string field, int color, int x, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_fieldsell_font(string field, string font, int x, bool bold, bool italic, bool underline, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_fieldsell_font(string field, string font, Color color, bool bold, bool italic, bool underline, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_fieldsell_fontsize(string field, int size, bool oneime, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_firstline_fontsize(string field, int size, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }

        private void seperate_col(int num)
        {
            throw new NotImplementedException("issue #3");
        }

        private void set_dban_timetable(string syear, string weekt, string hakgi, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #3");
        }
    }
}
