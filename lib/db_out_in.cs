/*
 * Shows a save dialog and returns the chosen path, or an empty string when the user cancels, while
 * leaving the process's current directory as it was.
 */
using System;
using System.Windows.Forms;

namespace dravalio.schoolmaster.db_out_in
{
    public class Form1 : Form
    {
        public Form1(int n)
        {
        }

        /// <summary>
        /// 저장 대화상자: 고른 경로, 취소하면 "". 대화상자가 바꾼 현재 폴더는 되돌린다.
        /// </summary>
        public string save_file_dialoguebox_fix_64hangul(string filename, string filter, string title)
        {
            // The dialog may change the current directory to the folder the user picked. Restoring
            // it in finally, even on an exception, keeps relative paths such as ".\\web.ini"
            // pointing at the working folder.
            string curDir = Environment.CurrentDirectory;
            try
            {
                using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
                {
                    saveFileDialog1.Title = title;
                    saveFileDialog1.Filter = filter;
                    saveFileDialog1.FileName = filename;
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        return saveFileDialog1.FileName;
                    }
                    return "";
                }
            }
            finally { Environment.CurrentDirectory = curDir; }
        }
    }
}
