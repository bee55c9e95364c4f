using System;
using System.Windows.Forms;

namespace dravalio.schoolmaster.db_out_in
{
    public class Form1 : Form
    {
        public Form1(int n)
        {
        }

        public string save_file_dialoguebox_fix_64hangul(string filename, string filter, string title)
        {
            throw new NotImplementedException("issue #6");
        }
    }
}
