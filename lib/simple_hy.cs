using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.simple_hy
{
    public class Form1 : Form
    {
        public Form1(int n)
        {
        }

        public List<string>[] get_yunchasiset(string tables, OleDbConnection Connsj) { throw new NotImplementedException("issue #3"); }
        public List<string>[] get_yunchasiset_jd(string tables, string hakgi) { throw new NotImplementedException("issue #5"); }
    }
}
