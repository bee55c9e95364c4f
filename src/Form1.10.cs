using AxHWPCONTROLLib;
using HWPCONTROLLib;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the three Jet databases under dbpath and hands them to the overload that builds
        /// the timetable. dbpath is joined directly to file names, so it must end with a path
        /// separator.
        /// </summary>
        public void weektable3t(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy)
        {
            // Only sm_md.mdb is checked; if it is absent the method returns silently without
            // producing a document.
            if (!File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            // The term store is chosen by hakgi, so hakgi "1" opens sj1.mdb.
            string text = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb";
            string text2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb";
            string text3 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb";
            OleDbConnection oleDbConnection = new OleDbConnection(text2);
            OleDbConnection oleDbConnection2 = new OleDbConnection(text3);
            OleDbConnection oleDbConnection3 = new OleDbConnection(text);
            try
            {
                oleDbConnection.Open();
                oleDbConnection2.Open();
                oleDbConnection3.Open();
                weektable3t(syear, aban, hakgi, weekt, gigan, adjust_height, dbpath, savefilename, yangsicmy, oleDbConnection3, oleDbConnection, oleDbConnection2);
            }
            finally
            {
                // The closes also run when an Open or the overload throws, so no connection is
                // left open.
                oleDbConnection3.Close();
                oleDbConnection.Close();
                oleDbConnection2.Close();
            }
        }
    }
}
