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
        public void weektable(List<string> dblist, List<string> alllist, int jj, string hakgi, string weekt, string gigan, bool adjust_height, string savefilename, bool yangsicmy)
        {
            throw new NotImplementedException("issue #5");
        }

        public void weektable3d(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy, OleDbConnection Connsj, OleDbConnection Conny, OleDbConnection Connsmmd)
        {
            throw new NotImplementedException("issue #5");
        }

        private void seperate_cellline(AxHwpCtrl axHwpCtrl, int num)
        {
            throw new NotImplementedException("issue #5");
        }

        private void set_fieldsell_bold(string field, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #5");
        }

        private void set_field_font(string field, string font, string size, bool set_font, bool set_size, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #5");
        }
    }
}
