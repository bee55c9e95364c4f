using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        public void weektable3d(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy)
        {
            // Only sm_md.mdb is checked. The other two files are opened unchecked.
            if (!File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            // dbpath is joined as is, so it must end with a separator. Example: "C:\db\" with term
            // "1" opens "C:\db\sj1.mdb".
            var Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb");
            var Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            var Connsmmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb");
            try
            {
                Conny.Open();
                Connsmmd.Open();
                Connsj.Open();
                // All three connections are open before the overload runs and closed after it
                // returns or throws.
                weektable3d(syear, aban, hakgi, weekt, gigan, adjust_height, dbpath, savefilename, yangsicmy, Connsj, Conny, Connsmmd);
            }
            finally
            {
                Connsj.Close();
                Conny.Close();
                Connsmmd.Close();
            }
        }

        /// <summary>
        /// 양식3 에 요일마다 동아리 시간 줄(#$0s6, set_dban_timetable)을 더한 양식 3d.
        /// weektable3d 양식의 복사본에 시간표를 먼저 채우고, 그 파일을 testfile 로 하여 양식3 을 작성한다.
        /// </summary>
        public void weektable3d(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy, OleDbConnection Connsj, OleDbConnection Conny, OleDbConnection Connsmmd)
        {
            if (!File.Exists(dbpath + "sm_md.mdb")) return;

            string tfile = testfile;
            string dfile = tfile;
            if (dfile == "")
            {
                dfile = "hdb\\weektable3d";
                if (!File.Exists(Path.GetFullPath(dfile))) File.Copy("hdb2\\weektable3d", dfile, true);
            }
            string fname = "";
            for (int i = 0; i < 200; i++)
            {
                fname = "bin2\\weektable3d" + i.ToString();
                if (!File.Exists(Path.GetFullPath(fname)))
                {
                    File.Copy(dfile, fname, true);
                    break;
                }
                fname = "";
            }
            if (fname == "") return;

            if (syear == "") syear = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "ayear");
            this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
            this.axHwpCtrl1.Open(fname);
            if (this.axHwpCtrl1.FieldExist("#$0s6")) set_dban_timetable(syear, weekt, hakgi, this.axHwpCtrl1);
            this.axHwpCtrl1.Save();

            testfile = fname;
            weektable3(syear, aban, hakgi, weekt, gigan, adjust_height, dbpath, savefilename, yangsicmy, Connsj, Conny, Connsmmd);
            testfile = tfile;
        }

        /// <summary>
        /// 선택한 셀(블록)에 num 줄을 더해 num + 1 줄로 나눈다 (시간표의 요일 줄, 교시 줄).
        /// </summary>
        private void seperate_cellline(AxHwpCtrl axHwpCtrl, int num)
        {
            seperate_col_row(0, num + 1, axHwpCtrl);
        }

        /// <summary>
        /// 필드 셀(""이면 현재 셀)의 글자를 굵게 한다.
        /// </summary>
        private void set_fieldsell_bold(string field, AxHwpCtrl axHwpCtrl)
        {
            if (field != "") axHwpCtrl.MoveToField(field);
            axHwpCtrl.Run("TableCellBlockExtendAbs");
            DHwpParameterSet pset = (DHwpParameterSet)axHwpCtrl.CharShape;
            pset.SetItem("Bold", 1);
            axHwpCtrl.CharShape = pset;
            axHwpCtrl.Run("Cancel");
        }

        /// <summary>
        /// 필드 셀(""이면 현재 셀)의 글꼴과 크기(1/100 pt, "1000")를 set_font, set_size 에 따라 바꾼다.
        /// </summary>
        private void set_field_font(string field, string font, string size, bool set_font, bool set_size, AxHwpCtrl axHwpCtrl)
        {
            ff_font_and_size(field, set_font, set_size, 1, false, font, size, false, "", false, "", 0, axHwpCtrl);
        }
    }
}
