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
        private void adjust_height_page()
        {
            throw new NotImplementedException("issue #6");
        }
    }
}
