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
        private bool upload_weekhwp()
        {
            throw new NotImplementedException("issue #7");
        }

        private void download_weekhwp_open()
        {
            throw new NotImplementedException("issue #7");
        }

        private string conv_2_isnum(string aban)
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
