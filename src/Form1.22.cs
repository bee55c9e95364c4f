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
        public bool set_font_gongtong(List<string> filename, string fontj, string heightj, int color1, int color2, string aligionj, bool gongtong, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #8");
        }

        private void dell_titelcell(AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #8");
        }

        private void paste_clipboard_top(string field, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #8");
        }

        private void dell_table_top(string field, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #8");
        }
    }
}
