using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster;
using System.Data.OleDb;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : System.Windows.Forms.Form
	{

        // 주별 학급 시간표를 생성함
        // ============================================
        public void weektable3(string syear, string aban, string hakgi, string weekt, string gigan,
                bool adjust_height, string dbpath, string savefilename, bool yangsicmy) {
            // Without the main database file nothing is generated and no error is raised; the
            // caller gets no sign that generation was skipped. dbpath is joined to file names as
            // is, so it must already end with a path separator.
            if(!System.IO.File.Exists(dbpath + "sm_md.mdb")) {
                return;
            }
            
            // The timetable database is chosen by term, e.g. hakgi "1" opens sj1.mdb.
            string conStrDbSj = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb";
            string conStrYt = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb";
            string conStrSm = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb";
            OleDbConnection conYt = new OleDbConnection(conStrYt);
            OleDbConnection conSm = new OleDbConnection(conStrSm);
            OleDbConnection conSj = new OleDbConnection(conStrDbSj);
            try {
                conYt.Open();
                conSm.Open();
                conSj.Open();
                weektable3(syear, aban, hakgi, weekt, gigan,
                    adjust_height, dbpath, savefilename, yangsicmy, 
                        conSj, conYt, conSm);
            } finally {
                // If any open or generation step throws, the connections are still closed.
                conSj.Close();
                conYt.Close();
                conSm.Close();
            }
        } //function 주간창_학급 = weektable3
	}
}
