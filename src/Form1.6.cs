using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.web_hamsu;
namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Opens the term, yearly-timetable and main databases and passes them to the overload that
        /// writes the document. dbpath is joined to file names directly, so it must end with a path
        /// separator.
        /// </summary>
        public void weektable2(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy)
        {
            // Only the main database is checked. If the term or yearly-timetable file is missing,
            // Open throws instead of returning quietly.
            if (!File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            // The term number picks the file, for example hakgi "1" gives "sj1.mdb".
            string sjConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb";
            string yearTableConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb";
            string mdConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb";
            System.Data.OleDb.OleDbConnection yearTableConnection = new System.Data.OleDb.OleDbConnection(yearTableConnectionString);
            System.Data.OleDb.OleDbConnection mdb_connection = new System.Data.OleDb.OleDbConnection(mdConnectionString);
            System.Data.OleDb.OleDbConnection sjConnection = new System.Data.OleDb.OleDbConnection(sjConnectionString);
            try
            {
                yearTableConnection.Open();
                mdb_connection.Open();
                sjConnection.Open();
                this.weektable2(syear, aban, hakgi, weekt, gigan, adjust_height, dbpath, savefilename, yangsicmy, sjConnection, yearTableConnection, mdb_connection);
            }
            finally
            {
                // The connections are closed even if an Open or the overload throws.
                sjConnection.Close();
                yearTableConnection.Close();
                mdb_connection.Close();
            }
        }
    }
}
