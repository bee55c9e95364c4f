using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace dravalio.schoolmaster.g_siilsu_get
{
    public class Form1 : Form
    {
        public Form1(int n)
        {
        }

        public int banghak2st1(OleDbConnection Connsmmd) { throw new NotImplementedException("issue #3"); }
        public void hangsa_jujaeyonghap_setting(OleDbConnection Connsj) { throw new NotImplementedException("issue #3"); }
        public List<string> suh_nae(string weekt, string dbpath) { throw new NotImplementedException("issue #3"); }
        public void sort_list_own2(List<string> list, string[] order) { throw new NotImplementedException("issue #4"); }
        public List<string> jundam_subj_tablelist(string s) { throw new NotImplementedException("issue #5"); }
    }
}
