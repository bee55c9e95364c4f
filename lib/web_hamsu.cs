using System;

namespace dravalio.schoolmaster.web_hamsu
{
    /// <summary>
    /// 클라우드
    /// </summary>
    public class Form1
    {
        public Form1(int n)
        {
        }

        public bool file_exist(string path) { throw new NotImplementedException("issue #7"); }
        public string file_exist2_withoutlodingform(string path1, string path2) { throw new NotImplementedException("issue #7"); }
        public bool down_one_file_fromweb(string folder, string localdir, string filename, string localname, bool b, string s) { throw new NotImplementedException("issue #7"); }
        public bool up_one_file_zip(string folder, string localfile, string s, string filename, string msg1, string msg2) { throw new NotImplementedException("issue #7"); }
        public bool del_file(string folder, string filename) { throw new NotImplementedException("issue #7"); }
    }
}
