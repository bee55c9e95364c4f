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
        private bool is_changche(string subj)
        {
            throw new NotImplementedException("issue #4");
        }

        private string gg_cyy(string subj, string syear)
        {
            throw new NotImplementedException("issue #4");
        }

        private string gg_cyy2(string subj, string syear)
        {
            throw new NotImplementedException("issue #4");
        }

        private string conv_4sgno(string sgno)
        {
            throw new NotImplementedException("issue #4");
        }

        private string conv_2num(string nn)
        {
            throw new NotImplementedException("issue #4");
        }

        private bool is_hangsa_by_sgno(string sgno, OleDbConnection Connsj)
        {
            throw new NotImplementedException("issue #4");
        }

        private void seperate_col(int num, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #4");
        }

        private void seperate_col_row(int col, int row, AxHwpCtrl axHwpCtrl)
        {
            throw new NotImplementedException("issue #4");
        }

        private void seperate_row(int num)
        {
            throw new NotImplementedException("issue #4");
        }

        private int yuilidx(string aday)
        {
            throw new NotImplementedException("issue #4");
        }

        private string conv_dd_young(string asubj)
        {
            throw new NotImplementedException("issue #4");
        }
    }
}
