/*
 * Builds one weekly lesson-plan document for a grade, class, term and week, filling an HWP
 * template table from Jet databases and ini settings. The first overload opens the term database
 * sj<hakgi>.mdb, year_table.mdb and sm_md.mdb, then closes all three in a finally block. The
 * second overload does the work in four stages. It reads calendar rows per weekday, the lesson
 * rows for each date, and one detail row per lesson into parallel lists indexed by weekday and
 * period. It pads those lists to a common row count. It copies the template to a free file, opens
 * it in the control, and reshapes and formats the table. Last, it fills and colours the cells,
 * merges non-school days, optionally fits the table to one page, and saves. The fields st2num1,
 * summer_bang_last_anow, haa and haa1 are shared with the rest of the form; the first two are
 * computed once and then reused across calls.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using HWPCONTROLLib;
using dravalio.schoolmaster.inicls;
using System.Collections.Generic;
using System.Data.OleDb;

namespace dravalio.schoolmaster.hmake_week
{
	public sealed partial class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// weektable2 와 같이 학기, 연간시간표, 주 자료 DB를 열어 양식1을 작성하는 쪽으로 넘긴다.
        /// </summary>
        public void weektable1(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy)
        {
            // Nothing is opened when sm_md.mdb is missing, so the caller gets no document and no
            // error.
            if (!System.IO.File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            // dbpath is joined directly to the file name, so it must end with a path separator;
            // the term database file name is built from hakgi, for example sj2.mdb for the second
            // term.
            OleDbConnection Connsj = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb");
            OleDbConnection Conny = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb");
            OleDbConnection Connsmmd = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb");
            try
            {
                // All three connections are opened before the worker runs. If any Open throws, the
                // finally block still closes all three, and Close on a connection that never
                // opened does nothing.
                Conny.Open();
                Connsmmd.Open();
                Connsj.Open();
                // The connections stay open for the whole document build, because the worker
                // issues every query on them directly.
                weektable1(syear, aban, hakgi, weekt, gigan, adjust_height, dbpath, savefilename, yangsicmy, Connsj, Conny, Connsmmd);
            }
            finally
            {
                Connsj.Close();
                Conny.Close();
                Connsmmd.Close();
            }
        }

		/// <summary>
		/// Does the whole build on connections the caller has already opened; it never opens or
		/// closes them itself. It repeats the sm_md.mdb file check, so callers that use this
		/// overload directly get the same early return.
		/// </summary>
		public void weektable1(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy, OleDbConnection Connsj, OleDbConnection Conny, OleDbConnection Connsmmd)
		{
            // tt_adj, tt_green and tt_dd collect cell keys made of the weekday index followed by
            // the period index. After the table is filled, these keys are turned back into
            // note-cell field names and the cells are coloured.
            List<string> tt_adj = new List<string>();
            List<string> tt_green = new List<string>();
            List<string> tt_dd = new List<string>();

            if (File.Exists(dbpath + "sm_md.mdb") == false) return;

            // The boolean returned here gates every header and format block further down: the
            // format-difference pass, the background pictures, the sign-off labels and the
            // placeholder row cleanup.
            bool hederyn = applyset_yangsic(dbpath, yangsicmy);
            
            // The wait cursor stays until the last line of the method. The early return when no
            // free copy name is found leaves it set.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // The one gsg instance is reused for every helper call on it in this method, so any
            // state it holds carries from one call to the next.
            g_siilsu_get.Form1 gsg = new g_siilsu_get.Form1(1);
            // wk is the numeric week and is used as the aweekt parameter of the junbimul query; a
            // weekt that is not an integer throws here before any document work starts.
            int wk =int.Parse(weekt);
            if (hakgi == "2")
            {
                // st2num1 is a form field; -1 means not yet computed, so the value is fetched once
                // on the first second-term run and kept for later calls.
                if(st2num1==-1)
                st2num1 = gsg.banghak2st1(Connsmmd);
                int wknow = int.Parse(weekt);
            }  
            // st2 for u1 = '2' is read as the ano where the second term begins, and st2 for u1 =
            // '1' is passed later to get_week_hangsa. Each query reads only the first row
            // returned.
            OleDbCommand comd = new OleDbCommand("Select st2 From time_table Where u1 = '2'", Conny);
            OleDbDataReader odr = comd.ExecuteReader();
            odr.Read();
            string st2_2 = odr[0].ToString();
            odr.Close();

            comd = new OleDbCommand("Select st2 From time_table Where u1 = '1'", Conny);
            odr = comd.ExecuteReader();
            odr.Read();
            string st2_1 = odr[0].ToString();
            odr.Close();
            
            string bsj = "";

            // summer_bang_last_anow is fetched only while it is still 0. It takes anow of the
            // year_table row just before the second-term start. For example, st2_2 = "120" looks
            // up ano = 119, and that row's anow becomes the value compared against when vacation
            // days are labelled.
            if (summer_bang_last_anow == 0 && st2_2 != "")
            {
                int prev_ano = (int.Parse(st2_2) - 1);
                comd = new OleDbCommand("Select anow From year_table Where ano = " + prev_ano.ToString(), Conny);
                odr = comd.ExecuteReader();
                // The loop breaks after the first row, so when several rows share that ano, only
                // the first one read sets the value.
                while (odr.Read())
                {
                    summer_bang_last_anow = int.Parse(odr[0].ToString());
                    break;
                }
                odr.Close();
            }

            bool vd = false;
            // view_dongtime decides two things together: the template weektable1d is used instead
            // of weektable1, and the #$0s6 row is filled by set_dban_timetable instead of being
            // deleted.
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "view_dongtime") == "1") vd = true;

            Graphics g = null;
            // Progress text is drawn straight onto panel_progress only when edit_filename is
            // empty; in every other case g stays null and each drawing step below checks for that.
            if (edit_filename == "") g = panel_progress.CreateGraphics();
            string file = "weektable1";
            if (vd) file = "weektable1d";
            string s = "주간학습";
            // The default save name is built only when savefilename_many is empty. For example,
            // syear 3, aban 2 and gigan X give 주간학습_3학년_2반_X.
            if (savefilename_many == "") savefilenameonly = "주간학습_" + syear + "학년_" + aban + "반_" + gigan;
            this.progressBar1.Value = 0;
            panel_progress.Visible = true;
            // week_now and week_all are form fields, so the same message shows the position of
            // this week in a multi-week run.
            s = "《 "+s+" 》양식1을 작성하고 있습니다. (" + week_now + "/" + week_all +")";
            if (g != null) g.DrawString(s, Font, Brushes.Black, 5, 8);

            // An empty syear is read from the usd.ini inside dbpath. The ini path is built as .\
            // plus dbpath, so dbpath is treated as relative here.
            if (syear == "") syear = IniControl.getIni(@".\" + dbpath + "usd.ini", "login", "ayear");
            bsj = IniControl.getIni(@".\smm.ini", "jugan", "bsj");

            string file_abs = "hdb\\" + file;
            // The working template under hdb is created from hdb2 only when it is missing. An
            // existing hdb copy is kept as it is, so edits made to it persist across runs.
            if (!File.Exists(Path.GetFullPath(file_abs))) File.Copy("hdb2\\" + file, file_abs, true);
            string[] yuils = { "월", "화", "수", "목", "금" };
            // With toyoil set to 6, a Saturday column is added and gigan is used unchanged.
            // Otherwise the week has five days and gigan is replaced by whatever fix_gigan
            // returns.
            if (IniControl.getIni(@".\weektable.ini", "weektable", "toyoil") == "6") yuils = new string[] { "월", "화", "수", "목", "금", "토" };
            else gigan = fix_gigan(gigan, weekt, Conny);

            List<string> list_adate = new List<string>();
            List<string> list_anow = new List<string>();
            bool by_jundam = false;
            List<string> list_ailsu = new List<string>();
            List<string> gno1 = new List<string>();
            List<string> gno2 = new List<string>();
            List<string> gno3 = new List<string>();
            List<string> gno4 = new List<string>();
            List<string> gno5 = new List<string>();
            List<string> gno6 = new List<string>();
            // gnos, subjl, sanos, undrs and pages each hold six lists, one per possible weekday
            // column. For a given weekday and period, the same index in every list belongs to the
            // same cell, so any code that adds or removes an entry must do so in all of them
            // together.
            List<string>[] gnos = new List<string>[] { gno1, gno2, gno3, gno4, gno5, gno6 };
            List<string> subj = new List<string>();
            List<string> subj1 = new List<string>();
            List<string> subj2 = new List<string>();
            List<string> subj3 = new List<string>();
            List<string> subj4 = new List<string>();
            List<string> subj5 = new List<string>();
            List<string>[] subjl = new List<string>[] { subj, subj1, subj2, subj3, subj4, subj5 };
            List<string> sano1 = new List<string>();
            List<string> sano2 = new List<string>();
            List<string> sano3 = new List<string>();
            List<string> sano4 = new List<string>();
            List<string> sano5 = new List<string>();
            List<string> sano6 = new List<string>();
            List<string>[] sanos = new List<string>[] { sano1, sano2, sano3, sano4, sano5, sano6 };
            // rows starts at 4, so the table keeps at least four period rows even when every day
            // has fewer lessons.
            int rows = 4;
            
            List<string> w1 = new List<string>();
            List<string> w2 = new List<string>();
            List<string> w3 = new List<string>();
            List<string> w4 = new List<string>();
            List<string> w5 = new List<string>();
            List<string> w6 = new List<string>();
            List<string>[] undrs = new List<string>[] { w1, w2, w3, w4, w5, w6 };

            List<string> page1 = new List<string>();
            List<string> page2 = new List<string>();
            List<string> page3 = new List<string>();
            List<string> page4 = new List<string>();
            List<string> page5 = new List<string>();
            List<string> page6 = new List<string>();
            List<string>[] pages = new List<string>[] { page1, page2, page3, page4, page5, page6 };

            bool byungjul_view = false;
            string bsew_color = "0";
            string bigop = "0";
            bool junbimulcmy = false;
            bool junbimulc = false;
            bool junbimulbcmy = false;
            bool junbimulb = false;
            bool junbimulscmy = false;
            bool junbimuls = false;
            bool junbimulw = false;
            bool junbimulm = false;
            bool jimdm = false;
            bool hangsa_view = false;
            string sungchi_x = "";
            List<string> jundam_color_arr = new List<string>();
            // Each option is read from the jugan section of smm.ini and is switched on only by the
            // exact text 1. Most reads are wrapped so that an exception leaves the option at its
            // default.
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check4") == "1") jimdm = true;
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check1") == "1") junbimulcmy = true;
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "jujaetong") == "1") byungjul_view = true;
            }
            catch { }
            try
            {
                // jundam_color_nn is a comma list of subject values, and empty items are dropped.
                // A cell whose subject is in this list is later given the tt_dd background.
                if (IniControl.getIni(".\\smm.ini", "jugan", "jundam_color") == "1")
                    foreach (string nt in IniControl.getIni(".\\smm.ini", "jugan", "jundam_color_nn").Split(','))
                        if (nt != "") jundam_color_arr.Add(nt);
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "hangsa_color") == "1") bsew_color = "1";
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "suhview") == "1") junbimuls = true;
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check3") == "1") junbimulw = true;
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check8") == "1") junbimulb = true;
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check2") == "1") junbimulbcmy = true;
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check9") == "1") junbimulscmy = true;
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check7") == "1") junbimulm = true;
            }
            catch { }
            if (IniControl.getIni(".\\smm.ini", "jugan", "check5") == "1") junbimulc = true;
            try
            {
                // bigop keeps the raw setting. Only "1" and "2" change the lesson text later, and
                // the ini reader's "error" result is mapped to "0".
                bigop = IniControl.getIni(@".\sett.ini", "set", "bigop");
                if (bigop == "error") bigop = "0";
            }
            catch { }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "viewhangsa") == "1") hangsa_view = true;
            }
            catch { }
            // sungchi_x stays empty when the option is off. It is "1" when it is on, or "2" when
            // printhml.ini also sets sungchicode, and the value is passed to get_sungchi_view for
            // each lesson.
            if (IniControl.getIni(".\\smm.ini", "jugan", "viewsungchi") == "1")
            {
                sungchi_x = "1";
                if (IniControl.getIni(".\\printhml.ini", "set", "sungchicode") == "1") sungchi_x = "2";
            }

            // This call on Connsj runs before any lesson rows are read from that connection, so
            // whatever it sets up is in place for the detail queries below.
            if (byungjul_view) gsg.hangsa_jujaeyonghap_setting(Connsj);

            // st2_2 is the ano at which the second term starts. First-term queries take rows below
            // it and second-term queries take rows from it on. If st2_2 is empty the terms are not
            // split and every row is taken.
            string cd = " and ano < "+st2_2;
            // Example: with st2_2 = "120", first-term queries add "and ano < 120" and second-term
            // queries add "and ano >= 120".
            if (hakgi == "2") cd = " and ano >= " + st2_2;
            if (st2_2 == "") cd = "";
            // Each weekday name is matched against the aday column, so the order of yuils fixes
            // the column order of every list built after it.
            foreach (string yuil in yuils)
            {
                OleDbCommand comd11= new OleDbCommand("Select adate, ailsu, anow From year_table Where aweekt = ? and aday = ?" + cd + " order by ano", Conny);
                comd11.Parameters.AddWithValue("@aweekt", weekt);
                comd11.Parameters.AddWithValue("@aday", yuil);
                odr = comd11.ExecuteReader();
                // Only the first row for each weekday is used. A day with no row still adds "" to
                // list_adate and list_ailsu and "0" to list_anow. This keeps index i equal to the weekday column
                // for every later list.
                if (odr.HasRows)
                {
                    odr.Read();
                    list_adate.Add(odr[0].ToString());
                    list_anow.Add(odr[2].ToString());
                    string ailsu = odr[1].ToString();
                    list_ailsu.Add(ailsu);
                    // Any of these ailsu codes on any day sets by_jundam, and that turns on the
                    // column-merging pass at the end. A day with no calendar row never sets it by
                    // itself.
                    if (ailsu == "0" || ailsu == "3" || ailsu == "7" || ailsu == "31" || ailsu == "50" || ailsu=="6" || ailsu=="9" || ailsu=="19") by_jundam = true;
                }
                else
                {
                    list_adate.Add("");
                    list_ailsu.Add("");
                    list_anow.Add("0");
                }
                odr.Close();
            }
            
            for (int i = 0; i < list_adate.Count; i++)
            {
                // list_adate[i] may be "" for a day with no calendar row. The query then matches no dates
                // and the day stays empty.
                OleDbCommand comd12 = new OleDbCommand("Select anow, asubj, ailsu From year_table Where adate = ? and ailsu in ('1', '5', '4', '11')" + cd + " order by ano", Conny);
                comd12.Parameters.AddWithValue("@adate", list_adate[i]);
                odr = comd12.ExecuteReader();
                while (odr.Read())
                {
                    string sano = odr[2].ToString();
                    string sasubj = odr[1].ToString();
                    gnos[i].Add(odr[0].ToString());
                    subjl[i].Add(sasubj);
                    sanos[i].Add(sano);
                }
                odr.Close();
                // Trailing periods with an empty subject are removed from the end, and removal
                // stops at the first non-empty one. For example, subjects A, "", B, "", "" become
                // A, "", B; the blank between A and B stays as an empty period.
                for (int j = subjl[i].Count - 1; j >= 0; j--)
                    if (subjl[i][j] == "")
                    {
                        subjl[i].RemoveAt(j);
                        gnos[i].RemoveAt(j);
                        sanos[i].RemoveAt(j);
                    }
                    else break;
            }
            bool yunchasi_simpleview = false;
            if (IniControl.getIni(".\\printhml.ini", "set", "yunchasifix") == "1") yunchasi_simpleview = true;
            List<string>[] yunchasi_table = null;
            // When yunchasifix is on, every distinct non-empty subject from all days is gathered
            // once. For example, A, B, A gives "A,B" after the final comma is trimmed. The table
            // built from that list is passed to get_yunchasi_conv for each lesson.
            if (yunchasi_simpleview)
            {
                string subjnames = "";
                List<string> list_dist = new List<string>();
                for (int u = 0; u < subjl.Length; u++)
                {
                    foreach (string asubj in subjl[u])
                    {
                        string sj = fixsj_subj(asubj);
                        if (sj != "" && !list_dist.Contains(sj))
                        {
                            list_dist.Add(sj);
                            subjnames = subjnames + sj + ",";
                        }
                    }
                }
                yunchasi_table = new simple_hy.Form1(1).get_yunchasiset(subjnames.TrimEnd(','), Connsj);
            }
            
            for (int i = 0; i < yuils.Length; i++)
            {
                // Every pass of this loop adds exactly one entry to undrs[i] and one to pages[i].
                // The havesay flag covers the case where the query returns no row, so these two
                // lists stay the same length as subjl[i].
                for (int j = 0; j < subjl[i].Count; j++)
                {
                    bool havesay = false;
                    // Lessons whose ailsu is 4 are looked up in table 행 by sgno. All others are
                    // looked up in the table whose name is the subject mapped by fixsj_subj.
                    if (sanos[i][j] == "4")
                    {
                        OleDbCommand comd21 = new OleDbCommand("Select sub, nae, subj, sp_t, sil, sdan, allnae, sgs, sgt, scs, sct From 행 Where sgno = ?", Connsj);
                        comd21.Parameters.AddWithValue("@sgno", gnos[i][j]);
                        odr = comd21.ExecuteReader();
                        // Only the first detail row is used; the break at the end of the loop body
                        // stops any further reads.
                        while (odr.Read()) 
                        {
                            string value = odr[1].ToString();
                            if (yunchasi_simpleview && value != "")
                            {
                                string dan = odr[5].ToString();
                                if (dan == "") dan = odr[0].ToString();
                                value = get_yunchasi_conv(fixsj_subj(odr[2].ToString()), dan, value, yunchasi_table);
                            }
                            if (junbimulc)
                            {
                                string dan = odr[5].ToString();
                                // With junbimulc on, the heading is sdan, or ◈ plus sub when sdan
                                // is empty, followed by (scs/sct). For example, sdan 3, scs 2 and
                                // sct 10 give 3(2/10). An empty nae replaces the whole text with ◈
                                // plus sub.
                                if (dan == "") dan = "◈" + odr[0].ToString();
                                dan = dan + "(" + odr[9].ToString() + "/" + odr[10].ToString() + ")";
                                if(odr[1].ToString()=="") value = "◈" + odr[0].ToString();
                                else value = dan + "\r\n"+weekc + value;
                            }
                            // A lesson that still has no text after these steps shows ◈ followed
                            // by its sub column, so its cell is never blank.
                            if (value == "") value = "◈" + odr[0].ToString();
                            if (junbimulscmy)
                            {
                                string value1 = odr[3].ToString();
                                if (value1 != "") value = value + "【"+value1+"】";
                            }
                            if (sungchi_x!="") value = value + get_sungchi_view(odr[6].ToString(), sungchi_x);
                            if (byungjul_view)
                            {
                                try
                                {
                                    // Keys are the weekday index followed by the period index. For
                                    // example, i = 1 and j = 12 gives "112". The fill loop later
                                    // builds field names in the same way, so each key maps back to
                                    // one note cell.
                                    if (odr[4].ToString() == "2") tt_adj.Add(i.ToString() + j.ToString());
                                }
                                catch { }
                            }
                            // With the event colour option on, every lesson read from table 행 is
                            // marked for the LightCyan background.
                            if (bsew_color == "1") tt_green.Add(i.ToString() + j.ToString());
                            if (jundam_color_arr.Count > 0 && jundam_color_arr.Contains(odr[2].ToString())) tt_dd.Add(i.ToString() + j.ToString());
                            undrs[i].Add(value);
                            // The page text comes from sgs and sgt after trimming, together with
                            // the subject and the grade.
                            string cjl = get_h_page(odr[7].ToString().Trim(), odr[8].ToString().Trim(), odr[2].ToString(), syear);
                            pages[i].Add(cjl);
                            havesay = true;
                            break;
                        }
                        odr.Close();
                    }
                    else
                    {
                        string grpnm = fixsj_subj(subjl[i][j]).Trim();
                        if (grpnm != "")
                        {
                            OleDbCommand comd22 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_i, sp_t, ayoung, sp3 From " + grpnm
                                                               + " Where sgno = ?", Connsj);
                            comd22.Parameters.AddWithValue("@sgno", gnos[i][j]);
                            odr = comd22.ExecuteReader();
                            while (odr.Read())
                            {
                                string value = odr[1].ToString();
                                if (yunchasi_simpleview && value != "")
                                {
                                    value = get_yunchasi_conv(grpnm, odr[0].ToString(), value, yunchasi_table);
                                }
                                if (bsj == "1")
                                {
                                    // With bsj set to 1, lessons in these four subject tables get
                                    // their ayoung column prefixed in parentheses. For example,
                                    // ayoung X and text Y give (X)Y.
                                    if (grpnm == "통" || grpnm == "바" || grpnm == "슬" || grpnm == "즐")
                                        value = "(" + odr[10].ToString() + ")" + value;
                                }
                                if (junbimulc)
                                {
                                    string dan = odr[0].ToString() + "(" + odr[2].ToString() + "/" + odr[3].ToString() + ")";
                                    // bigop 1 puts stjun before the heading and bigop 2 puts it
                                    // after; any other value leaves the heading as sdan(scs/sct).
                                    if (bigop == "1") dan = odr[7].ToString()+dan;
                                    else if (bigop == "2") dan = dan + odr[7].ToString();
                                    value = dan + "\r\n" + weekc + value;
                                }
                                if (junbimulscmy)
                                {
                                    string value1 = odr[9].ToString();
                                    if (value1 != "") value = value + "【" + value1 + "】";
                                }
                                if (sungchi_x!="") value = value + get_sungchi_view(odr[11].ToString(), sungchi_x);
                                undrs[i].Add(value);
                                string cjl = "";
                                // grpnm is known to be non-empty here, so taking its first
                                // character cannot fail. Names starting with 창 use ch_an for the
                                // page text; all others use page_text.
                                if(grpnm[0].ToString()=="창") cjl = ch_an(odr[4].ToString().Trim(), odr[5].ToString().Trim());
                                else cjl = page_text(odr[4].ToString().Trim(), odr[5].ToString().Trim());
                                pages[i].Add(cjl);
                                if (byungjul_view)
                                {
                                    try
                                    {
                                        // Here the adjust mark is any non-empty sp_i, unlike table
                                        // 행, where only sil = "2" marks the cell.
                                        if (odr[8].ToString() != "") tt_adj.Add(i.ToString() + j.ToString());
                                    }
                                    catch { }
                                }
                                // This branch compares the raw subject code in subjl with the
                                // colour list, while the 행 branch compares that table's subj
                                // column.
                                if (jundam_color_arr.Count > 0 && jundam_color_arr.Contains(subjl[i][j])) tt_dd.Add(i.ToString() + j.ToString());
                                havesay = true;
                                break;
                            }
                            odr.Close();
                        }
                        else
                        {
                            // A subject that fixsj_subj maps to an empty name cannot be looked up
                            // in any table, so it gets an empty note and an empty page.
                            havesay = true;
                            pages[i].Add("");
                            undrs[i].Add("");
                        }
                    }
                    if(!havesay)
                    {
                        undrs[i].Add("");
                        pages[i].Add("");
                    }
                }

            }

            // binn entries put free text into a single cell chosen by tagn. Rows whose nae is
            // empty are skipped by both the query and the check below.
            OleDbCommand comd1 = new OleDbCommand("Select tagn, nae From binn Where weekt = ? and nae <> ''", Conny);
            comd1.Parameters.AddWithValue("@weekt", weekt);
            odr = comd1.ExecuteReader();
            while (odr.Read())
            {
                string snm = odr[1].ToString();
                if (snm != "")
                {
                    int[] xy = w_gyosi_binn(odr[0].ToString());
                    int x = xy[0];
                    int y = xy[1];
                    // A binn text is written only where the cell is empty or past the end of the
                    // day. It never replaces lesson text. The short-circuit test keeps the index
                    // inside the list.
                    if (undrs[x].Count <= y || undrs[x][y] == "")
                    {
                        // Example: if undrs[x] has 4 entries and y is 5, then aba = 2, two empty
                        // entries are added to all five lists, and index 5 receives the text.
                        int aba = y + 1 - undrs[x].Count;
                        if (aba > 0)
                        {
                            for (int ii = 0; ii < aba; ii++)
                            {
                                undrs[x].Add("");
                                subjl[x].Add("");
                                pages[x].Add("");
                                gnos[x].Add("");
                                sanos[x].Add("");
                            }
                        }
                        undrs[x][y] = snm;
                    }
                }
            }

            odr.Close();

            for (int i = 0; i < subjl.Length; i++)
            {
                // rows becomes the longest day across all six lists, with 4 as the floor. Every
                // day is then padded to that length, so each list can be read at indexes 0 to rows
                // - 1.
                if (subjl[i].Count > rows) rows = subjl[i].Count;
            }
            for (int i = 0; i < subjl.Length; i++)
            {
                int aba = rows - subjl[i].Count;
                if (aba > 0)
                {
                    for (int ii = 0; ii < aba; ii++)
                    {
                        undrs[i].Add("");
                        subjl[i].Add("");
                        pages[i].Add("");
                        gnos[i].Add("");
                        sanos[i].Add("");
                    }
                }
            }

            string path = "";
            // When testfile is set, that file is opened directly and no template copy is made.
            if (testfile != "")
            {
                path = testfile;
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(path);
            }
            else
            {
                string fname = System.IO.Path.GetFileName(file);
                string yhdb = "";
                // file never contains a directory, so fname equals file, and the copy source is
                // hdb\ plus the template name.
                if (fname == file) yhdb = "hdb\\";
                string ddd = "bin2\\";
                // The template is copied to the first free name from bin2\weektable10 to 199 and
                // opened there. The file in hdb is never edited. If all 200 names exist, path is
                // left empty and nothing is opened.
                for (int p = 0; p < 200; p++)
                {
                    path = ddd + fname + p.ToString();
                    if (!File.Exists(Path.GetFullPath(path)))
                    {
                        System.IO.File.Copy(yhdb + file, path, true);
                        break;
                    }
                    path = "";
                }
                // When no free name is left, the method stops before touching the document. The
                // progress panel stays visible in that case.
                if (path == "") return;
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(path);
            }

            // Starting at the first day header, the current line is deleted in that cell and in
            // the next 35 cells down the column. This runs before any field text is written.
            axHwpCtrl1.MoveToField("##2_0");
            axHwpCtrl1.Run("DeleteLine");
            for (int hh = 0; hh < 35; hh++)
            {
                axHwpCtrl1.Run("TableLowerCell");
                axHwpCtrl1.Run("DeleteLine");
            }
            // Format differences are applied only when the header flag is set. The defaults in
            // weektableini.ini are compared with the user or database weektable.ini, and only the
            // settings that differ are pushed into the document.
            if (hederyn)
            {

                List<string> bookmarkList = new List<string>();
                List<string> bookmarkListALL = new List<string>();
                List<string> bookmarkList2 = new List<string>();
                List<string> bookmarkList3 = new List<string>();
                List<string> bookmarkList4 = new List<string>();
                List<string> bookmarkList5 = new List<string>();
                List<string> bookmarkList5a = new List<string>();
                List<string> bookmarkList6 = new List<string>();
                List<string> bookmarkList7 = new List<string>();
                List<string> bookmarkList8 = new List<string>();
                List<string> bookmarkList9 = new List<string>();
                List<string> bookmarkList11 = new List<string>();
                bool m0_m2 = true;
                bookmarkList.Add("##02");
                bookmarkList2.Add("##2_0");
                bookmarkList2.Add("0_0");

                // bookmarkListALL keeps only the period fields #$01 to #$0rows, so the font-size
                // step can tell those fields apart from the optional rows added to the same group.
                for (int p = 1; p <= rows; p++)
                {
                    string xx = "#$0" + p;
                    bookmarkList3.Add(xx);
                    bookmarkListALL.Add(xx);
                }
                if (junbimulm) bookmarkList3.Add("#$0m");
                if (junbimulbcmy) bookmarkList3.Add("#$0s1");
                if (junbimulb) bookmarkList3.Add("#$0s2");
                if (junbimulw) bookmarkList3.Add("#$0s3");
                if (junbimuls) bookmarkList3.Add("#$0s4");
                if (jimdm) bookmarkList3.Add("#$0s5");
                if (hangsa_view) bookmarkList3.Add("#$0s7");
                // For each period p, the groups at indexes 3, 4 and 5 get the fields #$p1, #$p2
                // and #$p3. For example, p = 2 gives #$21, #$22 and #$23.
                for (int p = 1; p <= rows; p++)
                {
                    bookmarkList4.Add("#$" + p + "1");
                    bookmarkList5.Add("#$" + p + "2");
                    bookmarkList5a.Add("#$" + p + "3");

                }
                if (junbimulm ) bookmarkList5.Add("#$0m_n");
                bookmarkList6.Add("##10");
                bookmarkList6.Add("##11");

                bookmarkList7.Add("#$g1");
                bookmarkList8.Add("#$g2");
                bookmarkList9.Add("#$g3");
                bookmarkList11.Add("#$g4");
                bookmarkList11.Add("#$g7");
                // The index of each group in bookmarksum must match the index of its setting in
                // wle and wl. The colour step also uses groups 1, 2 and 3 directly.
                List<string>[] bookmarksum = new List<string>[]{
                        bookmarkList,
                        bookmarkList2,
                        bookmarkList3,
                        bookmarkList4,
                        bookmarkList5,
                        bookmarkList5a,
                        bookmarkList6,
                        bookmarkList7,
                        bookmarkList8,
                        bookmarkList9,
                        bookmarkList11
                    };
                List<string> wle = new List<string>(20);
                List<string> wle1 = new List<string>(20);
                List<string> wl = new List<string>(20);
                List<string> wl1 = new List<string>(20);
                string[] wln = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "weekset").Split('ロ');
                string[] wln1 = null;
                // yangsicmy chooses the weektable.ini next to the program; otherwise the copy
                // inside dbpath is used. wln always holds the defaults to compare against.
                if (yangsicmy) wln1 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split('ロ');
                else wln1 = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split('ロ');

                // Both weekset arrays need at least 13 parts, because indexes up to 12 are read.
                // With fewer parts, the whole format-difference step is skipped.
                if (wln.Length >= 13 && wln1.Length >= 13)
                {
                    if (wln1[12] == "Justify") m0_m2 = false;
                    for (int i = 3; i <= 7; i++)
                    {
                        wle.Add(wln[i]);
                        wle1.Add(wln1[i]);
                    }
                    // wle receives entries 3 to 7, then 7 again, then 8, which makes seven
                    // entries. The four font entries below bring it to 11, the same as the number
                    // of groups in bookmarksum.
                    wle.Add(wln[7]);
                    wle1.Add(wln1[7]);
                    wle.Add(wln[8]);
                    wle1.Add(wln1[8]);

                    string[] fi = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontset").Split('ロ');
                    string[] fi1 = null;
                    if (yangsicmy) fi1 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontset").Split('ロ');
                    else fi1 = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontset").Split('ロ');
                    // When a fontset has fewer than four parts, entry 7 of the matching weekset is
                    // used for all four fonts.
                    if (fi.Length < 4) fi = new string[] { wln[7], wln[7], wln[7], wln[7] };
                    if (fi1.Length < 4) fi1 = new string[] { wln1[7], wln1[7], wln1[7], wln1[7] };
                    for (int i = 0; i < fi.Length; i++)
                    {
                        wle.Add(fi[i]);
                        wle1.Add(fi1[i]);
                    }
                    // weekset entries 9, 10 and 11 are applied as the background of groups 1, 2
                    // and 3, and only where the chosen value differs from the default. A value
                    // that does not parse as an int is skipped for that field.
                    int[] setne = new int[] { 9, 10, 11 };
                    int[] ints = new int[] { 1, 2, 3 };
                    for (int i = 0; i < setne.Length; i++)
                    {
                        if (wln[setne[i]] != wln1[setne[i]])
                        {
                            foreach (string fd in bookmarksum[ints[i]])
                            {
                                try { set_field_backcolor(fd, int.Parse(wln1[setne[i]]), axHwpCtrl1); }
                                catch { }
                            }
                        }
                    }
                    wln = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontsize").Split('ロ');
                    if (yangsicmy) wln1 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontsize").Split('ロ');
                    else wln1 = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontsize").Split('ロ');
                    // A fontsize setting with fewer than 11 parts is replaced by the built-in list
                    // of 11, so both lists end up with 11 entries.
                    if (wln.Length < 11)
                    {
                        wln = new string[11] { "28", "10", "10", "9", "8", "7", "10", "8", "8", "8", "8" };
                    }
                    if (wln1.Length < 11)
                    {
                        wln1 = new string[11] { "28", "10", "10", "9", "8", "7", "10", "8", "8", "8", "8" };
                    }
                    for (int i = 0; i < wln.Length; i++)
                    {
                        wl.Add(wln[i]);
                        wl1.Add(wln1[i]);
                    }
                    int count = bookmarksum.Length;
                    // Fonts and sizes are applied only when both chosen lists have exactly 11
                    // entries. A fontsize setting with more than 11 parts therefore skips this
                    // whole step.
                    if (wle1.Count == count && wl1.Count == count)
                    {
                        try
                        {
                            for (int i = 0; i < bookmarksum.Length; i++)
                            {
                                if (wle[i] != wle1[i])
                                {
                                    foreach (string fd in bookmarksum[i])
                                    {
                                        set_fieldsell_font(fd, wle1[i], 0, false, false, false, axHwpCtrl1);
                                    }
                                }
                                // When weekset entry 12 of the chosen file is Justify, every field
                                // of group 4 (the #$p2 fields) is set to justified alignment.
                                if (i == 4 && m0_m2 == false)
                                {
                                    foreach (string fd in bookmarksum[i])
                                    {
                                        if (axHwpCtrl1.MoveToField(fd))
                                            axHwpCtrl1.Run("ParagraphShapeAlignJustify");
                                    }
                                }
                                try
                                {
                                    if (wl[i] != wl1[i])
                                    {
                                        foreach (string fd in bookmarksum[i])
                                        {
                                            if (fd != "" && fd != "#$0m")
                                            {
                                                // Sizes are passed as the setting with 00 appended,
                                                // so "10" becomes 1000. The period fields of group 2
                                                // use set_firstline_fontsize; every other field uses
                                                // set_fieldsell_fontsize.
                                                if (i != 2 || !bookmarkListALL.Contains(fd)) set_fieldsell_fontsize(fd, int.Parse(wl1[i] + "00"), false, axHwpCtrl1);
                                                else set_firstline_fontsize(fd, int.Parse(wl1[i] + "00"), axHwpCtrl1);
                                            }
                                        }
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }

            // From the first day header, the block selection is stretched 33 cells down before
            // seperate_col splits the column by the number of weekdays.
            axHwpCtrl1.MoveToField("##2_0");
            axHwpCtrl1.Run("TableCellBlockExtendAbs");
            // The selection is extended over the header column before it is split into yuils.Length
            // day columns.
            for (int hh = 0; hh < 33; hh++)
            {
                axHwpCtrl1.Run("TableLowerCell");
            }
            seperate_col(yuils.Length);
            // The template has period rows #$01 to #$010. Rows past the needed count are deleted,
            // so for rows = 6 the rows #$07 to #$010 are removed. With more than 10 rows, nothing
            // is deleted.
            for (int i = rows + 1; i <= 10; i++)
            {
                string qqa = "#$0" + i;
                axHwpCtrl1.MoveToField(qqa);
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                axHwpCtrl1.Run("TableDeleteRow");
            }
            axHwpCtrl1.MoveToField("##2_0");
            // The first header keeps the field ##2_0. Each next header is reached by moving one
            // cell right and is named ##2_1, ##2_2 and so on, with the day name followed by getdd
            // of its date.
            axHwpCtrl1.PutFieldText("##2_0", yuils[0] + getdd(list_adate[0]));
            for (int i = 1; i < yuils.Length; i++)
            {
                axHwpCtrl1.Run("TableRightCell");
                axHwpCtrl1.SetCurFieldName("##2_" + i);
                axHwpCtrl1.PutFieldText("##2_" + i, yuils[i] + getdd(list_adate[i]));
            }
            // haa and haa1 are form fields cleared here for this document. They collect the fields
            // whose rows the height-adjust pass later grows: haa1 for the broader passes and haa
            // for the rest.
            haa1.Clear();
            haa.Clear();
            haa1.Add("##2_0");

            List<string> stringbox = new List<string>();
            List<string> stringboxed = new List<string>();
            bool bybyeong = false;
            string[] timeset = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "timeset").Split('ロ');
            // A timeset that does not split into exactly 41 parts is replaced by the built-in
            // 41-part list.
            if (timeset.Length != 41)
                timeset = "1ロ09ロ00ロ09ロ40ロ09ロ50ロ10ロ30ロ10ロ40ロ11ロ20ロ11ロ30ロ12ロ10ロ01ロ00ロ01ロ40ロ01ロ50ロ02ロ30ロ02ロ40ロ03ロ20ロ03ロ30ロ04ロ10ロロロロロロロロ".Split('ロ');
            if (timeset.Length >= 41)
            {
                if (timeset[0] == "1")
                {
                    int hh = 1;
                    // Each period uses four consecutive entries, starting at index 1. For period
                    // i, the placeholder i1:○○ becomes the first two entries joined by a colon,
                    // and i2:○○ the next two. Period 1 uses entries 1 to 4 and period 10 uses 37
                    // to 40. A period past 10 overruns the array, and the catch skips it.
                    for (int i = 1; i <= rows; i++)
                    {
                        try
                        {
                            if (timeset[hh] != "" && timeset[hh + 1] != "" && timeset[hh + 2] != "" && timeset[hh + 3] != "")
                            {
                                stringbox.Add(i.ToString() + "1:○○");
                                stringboxed.Add(timeset[hh] + ":" + timeset[hh + 1]);
                                hh++; hh++;
                                stringbox.Add(i.ToString() + "2:○○");
                                stringboxed.Add(timeset[hh] + ":" + timeset[hh + 1]);
                                hh++; hh++;
                            }
                            else
                            {
                                // When any of the four entries is empty, the placeholders in their
                                // parenthesised forms are matched instead and replaced with empty
                                // text. hh still advances by four so that later periods keep their
                                // own entries.
                                stringbox.Add("(" + i.ToString() + "1:○○∼");
                                stringbox.Add(i.ToString() + "2:○○)");
                                stringboxed.Add("");
                                stringboxed.Add("");
                                hh++; hh++; hh++; hh++;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // With timeset[0] other than 1, every period's parenthesised placeholders are
                    // cleared, and bybyeong triggers the character cleanup further down.
                    bybyeong = true;
                    for (int i = 1; i <= rows; i++)
                    {
                        stringbox.Add("(" + i.ToString() + "1:○○∼");
                        stringbox.Add(i.ToString() + "2:○○)");
                        stringboxed.Add("");
                        stringboxed.Add("");
                    }
                }
            }

            string[] my_weekset = null;
            if (yangsicmy) my_weekset = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split('ロ');
            else my_weekset = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split('ロ');

            if (hederyn)
            {
                if (my_weekset.Length >= 1)
                {
                    // Entry 0 of the chosen weekset is the title text put into ##02.
                    axHwpCtrl1.PutFieldText("##02", my_weekset[0]);
                }
                try
                {
                    string wgpl = "";
                    // Entry 1 equal to 1 sets the wbg picture from the logged-in user's folder as
                    // the ##00 background. Entry 2 other than 0 picks imd\wbg plus that entry for
                    // ##02. A short array throws, and the catch skips the rest.
                    if (my_weekset[1] == "1")
                    {
                        wgpl = inicls.IniControl.getIni(".\\usd.ini", "login", "user") + @"\wbg";
                        axHwpCtrl1.MoveToField("##00");
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.InsertBackgroundPicture("SelectedCell", wgpl);
                    }
                    if (my_weekset[2] != "0")
                    {
                        wgpl = @"imd\wbg" + my_weekset[2];
                        axHwpCtrl1.MoveToField("##02");
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.InsertBackgroundPicture("SelectedCell", wgpl);
                    }
                }
                catch { }
            }
            if (junbimulcmy)
            {
                if (hederyn)
                {
                    // gulds holds the default sign-off labels. Labels from the gul setting are
                    // written into ##g0 onward only when at least one of the first maxgul labels
                    // differs from the defaults.
                    string[] gulds = new string[] { "담 임", "부 장", "교 감", "교 장" };
                    string[] gulds1 = new string[] { "담 임", "부 장", "교 감", "교 장" };
                    string kkgg = IniControl.getIni(".\\weektable.ini", "weektable", "gul");
                    if (kkgg != "error") gulds1 = kkgg.Split('ロ');
                    kkgg = IniControl.getIni(".\\weektable.ini", "weektable", "gulm");
                    int maxgul = 4;
                    if (kkgg != "error")
                    {
                        try { maxgul = int.Parse(kkgg); }
                        catch { }
                    }
                    bool ddok = false;
                    for (int i = 0; i < maxgul; i++)
                        if (gulds[i] != gulds1[i])
                        {
                            ddok = true;
                            break;
                        }
                    if (ddok)
                    {
                        for (int i = 0; i < maxgul; i++)
                        {
                            axHwpCtrl1.PutFieldText("##g" + i, gulds1[i]);
                        }
                    }
                    // With fewer than four labels, the unused ##g3, or ##g2 and ##g3, lines are
                    // deleted. The cells are then merged and the row widths evened out.
                    if (maxgul < 4)
                    {
                        if (maxgul == 3)
                        {
                                axHwpCtrl1.MoveToField("##g3");
                                axHwpCtrl1.Run("DeleteLine");
                        }
                        else if (maxgul == 2)
                        {
                                axHwpCtrl1.MoveToField("##g2");
                                axHwpCtrl1.Run("DeleteLine");
                                axHwpCtrl1.MoveToField("##g3");
                                axHwpCtrl1.Run("DeleteLine");
                        }
                    }
                    if (maxgul != 4)
                    {
                        if (maxgul == 2)
                        {
                            axHwpCtrl1.MoveToField("##g1");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableMergeCell");

                            axHwpCtrl1.MoveToField("##gg1");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableMergeCell");
                        }
                        else if (maxgul == 3)
                        {
                            axHwpCtrl1.MoveToField("##g2");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            axHwpCtrl1.MoveToField("##gg2");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableMergeCell");
                        }
                        axHwpCtrl1.MoveToField("##g1");
                        axHwpCtrl1.Run("TableCellBlockRow");
                        axHwpCtrl1.Run("TableDistributeCellWidth");
                        axHwpCtrl1.MoveToField("##gg1");
                        axHwpCtrl1.Run("TableCellBlockRow");
                        axHwpCtrl1.Run("TableDistributeCellWidth");
                    }
                }
            }
            else
            {
                // Without the sign-off option, when ##g0 exists, the control in front of it is
                // deleted, ##00 is left-aligned, and the ##01 cell is widened by 22 resize steps.
                if (!axHwpCtrl1.MoveToField("##g0")) { }
                else
                {
                    axHwpCtrl1.Run("SelectCtrlFront");
                    axHwpCtrl1.Run("Delete");

                    axHwpCtrl1.MoveToField("##00");

                    axHwpCtrl1.Run("MoveLeft");
                    axHwpCtrl1.Run("ParagraphShapeAlignLeft");
                    axHwpCtrl1.MoveToField("##01");
                    axHwpCtrl1.Run("TableCellBlock");

                    for (int hh = 0; hh < 22; hh++)
                        axHwpCtrl1.Run("TableResizeRight");
                }
            }
            string ssgarr = inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
            string ss4 = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
            // ahak2 is used when present, otherwise ahak. The ini reader's "error" text marks a
            // missing key throughout this method.
            if (ss4 == "error") ss4 = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
            if (aban == "") aban = inicls.IniControl.getIni(@".\" + dbpath + "usd.ini", "login", "aban");
            string ntxt = "";
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6") == "1") ntxt = ss4 + "초등학교 ";
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6a") == "1") ntxt = ntxt + syear + "학년 ";
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6b") == "1") ntxt = ntxt + aban + "반 ";
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check_name") == "1") ntxt = ntxt + "담임 " + inicls.IniControl.getIni(@".\" + dbpath + "usd.ini", "login", "aname");
            ntxt = ntxt.Trim();
            // When every heading option is off, ##11 receives a single space instead of empty
            // text.
            if (ntxt == "") ntxt = " ";
            axHwpCtrl1.PutFieldText("##10", gigan);
            axHwpCtrl1.PutFieldText("##11", ntxt);
            
            if (stringbox != null && stringbox.Count > 0)
            {
                DHwpAction act = (DHwpAction)axHwpCtrl1.CreateAction("AllReplace");
                DHwpParameterSet pset = (DHwpParameterSet)act.CreateSet();
                // stringbox and stringboxed are parallel: each placeholder is replaced with the
                // text at the same index, everywhere in the document.
                for (int hh = 0; hh < stringbox.Count; hh++)
                {
                    pset.SetItem("FindString", stringbox[hh]);
                    pset.SetItem("ReplaceString", stringboxed[hh]);
                    pset.SetItem("Direction", 2);
                    pset.SetItem("IgnoreMessage", 1);
                    act.Execute(pset);
                }
            }
            if (bybyeong)
            {
                if (hederyn)
                {
                    // For each period field, the cursor moves two lines down to the end of that
                    // paragraph and deletes two characters before it.
                    for (int i = 1; i <= rows; i++)
                    {
                        axHwpCtrl1.MoveToField("#$0" + i);
                        axHwpCtrl1.Run("MoveLineDown");
                        axHwpCtrl1.Run("MoveLineDown");
                        axHwpCtrl1.Run("MoveParaEnd");
                        axHwpCtrl1.Run("DeleteBack");
                        axHwpCtrl1.Run("DeleteBack");
                    }
                }
            }
            List<string> junbi_hang = new List<string>();
            List<string> junbi_nae = new List<string>();
            List<string> junbi_bang = new List<string>();
            // These rows are ordered by yuil, and junbi_hang, junbi_nae and junbi_bang are indexed by weekday
            // below. A weekday without a row gets an empty cell.
            OleDbCommand comd14 = new OleDbCommand("Select naeyoung, hang, bang From junbimul where aweekt= ? and hakgi = ? order by yuil", Conny);
            comd14.Parameters.AddWithValue("@aweekt", wk);
            comd14.Parameters.AddWithValue("@hakgi", hakgi);
            odr = comd14.ExecuteReader();
            while (odr.Read())
            {
                junbi_nae.Add(odr[0].ToString());
                junbi_hang.Add(odr[1].ToString());
                junbi_bang.Add(odr[2].ToString());
                
            }
            odr.Close();

            // Each optional row follows the same pattern. If its marker field exists and its
            // option is on, the cells to its right get per-day text; otherwise the row is deleted.
            // A missing marker does nothing.
            string macroField = "#$0m";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (junbimulm)
                {
                    axHwpCtrl1.MoveToField(macroField);
                    for (int i = 0; i < yuils.Length; i++)
                    {
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName("##m_" + i);
                        // Weekday cells are named ##m_0, ##m_1 and so on. A weekday index past the
                        // junbimul rows read gets empty text.
                        axHwpCtrl1.PutFieldText("##m_" + i, i < junbi_hang.Count ? junbi_hang[i] : "");
                    }
                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }

            }
            macroField = "#$0s1";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (junbimulbcmy)
                {
                    axHwpCtrl1.MoveToField(macroField);
                    for (int i = 0; i < yuils.Length; i++)
                    {
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName("##j_" + i);
                        axHwpCtrl1.PutFieldText("##j_" + i, i < junbi_nae.Count ? junbi_nae[i] : "");
                    }
                    // Only the rows that are filled are added to haa1, so deleted rows are never
                    // resized later.
                    haa1.Add(macroField);
                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            macroField = "#$0s2";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (junbimulb)
                {
                    axHwpCtrl1.MoveToField(macroField);
                    for (int i = 0; i < yuils.Length; i++)
                    {
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName("##b_" + i);
                        axHwpCtrl1.PutFieldText("##b_" + i, i < junbi_bang.Count ? junbi_bang[i] : "");
                    }
                    haa1.Add(macroField);
                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }

            macroField = "#$0s3";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (junbimulw)
                {
                    // The text from get_gajungtongsin goes into #$g3 when non-empty. The row is
                    // kept and added to both resize lists even when the text is empty.
                    string hkgt = get_gajungtongsin(hakgi, weekt, Conny);
                    if (hkgt != "")
                    {
                        axHwpCtrl1.PutFieldText("#$g3", hkgt);
                    }
                    haa.Add(macroField);
                    haa1.Add(macroField);

                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            macroField = "#$0s4";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (junbimuls)
                {
                    string suhnae = "";
                    List<string> jx4 = new List<string>();
                    jx4 = gsg.suh_nae(weekt, dbpath);

                    // The current font size of #$g4 is read and passed to get_suhnae2 with the
                    // suh_nae result. An empty result deletes the row instead of filling it.
                    int fszsz = get_fieldfont_size("#$g4", axHwpCtrl1);
                    suhnae = get_suhnae2(jx4, fszsz);
                    if (suhnae != "")
                    {
                        axHwpCtrl1.MoveToField(macroField);
                        axHwpCtrl1.Run("TableRightCell");
                        string fd = macroField + "1";
                        axHwpCtrl1.SetCurFieldName(fd);
                        axHwpCtrl1.PutFieldText(fd, suhnae);
                        haa1.Add(macroField);
                    }
                    else
                    {
                        axHwpCtrl1.MoveToField(macroField);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableDeleteRow");
                    }
                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            macroField = "#$0s7";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (hangsa_view)
                {
                    // st2_1 from the first-term time_table row is passed here along with the week;
                    // an empty result deletes the row.
                    string hhgg = get_week_hangsa( syear, hakgi, st2_1, weekt, Connsmmd);
                    if (hhgg != "")
                    {
                        axHwpCtrl1.MoveToField(macroField);
                        axHwpCtrl1.Run("TableRightCell");
                        string fd = macroField + "1";
                        axHwpCtrl1.SetCurFieldName(fd);
                        axHwpCtrl1.PutFieldText(fd, hhgg);
                        haa1.Add(macroField);
                    }
                    else
                    {
                        axHwpCtrl1.MoveToField(macroField);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableDeleteRow");
                    }
                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            macroField = "#$0s6";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (vd)
                {
                    set_dban_timetable(syear, weekt, hakgi, axHwpCtrl1);
                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            
            set_sisu_table(jimdm, syear, hederyn, hakgi, gsg, weekt, dbpath, Conny);
            
            // Each day starts at its header field. With the #$0m row present, the cursor first
            // steps past it. Each period then takes three cells going down: subject, note and
            // page.
            for (int i = 0; i < yuils.Length; i++)
            {
                try
                {
                    axHwpCtrl1.MoveToField("##2_" + i);
                    if (junbimulm) axHwpCtrl1.Run("TableLowerCell");

                    for (int j = 0; j < subjl[i].Count; j++)
                    {
                        string value = subj_fullname(subjl[i][j]);
                        // For grades 1 and 2, these four subject codes take their cell text from
                        // ch_tong1 with the period's page text instead of from subj_fullname.
                        if (syear == "1" || syear == "2")
                        {
                            if (subjl[i][j] == "바" || subjl[i][j] == "슬" || subjl[i][j] == "즐" || subjl[i][j] == "통")
                                value = ch_tong1(pages[i][j], subjl[i][j]);
                        }
                        axHwpCtrl1.Run("TableLowerCell");
                        // Field names join the weekday and period indexes. For example, weekday 1
                        // and period 2 give ##2_12, ##2_12n and ##2_12p. The colouring loops below
                        // rebuild the n names from the stored keys.
                        string qx = "##2_" + i.ToString() + j.ToString();
                        axHwpCtrl1.SetCurFieldName(qx);
                        axHwpCtrl1.PutFieldText(qx, conv_hakja_subjname(value, syear, 10));
                        // Only the first weekday's fields join the resize lists, because growing
                        // one cell in a row grows that whole table row.
                        if (i == 0) haa1.Add(qx);
                        axHwpCtrl1.Run("TableLowerCell");
                        qx = "##2_" + i.ToString() + j.ToString() + "n";
                        axHwpCtrl1.SetCurFieldName(qx);
                        axHwpCtrl1.PutFieldText(qx, undrs[i][j]);
                        if (i == 0)
                        {
                            haa1.Add(qx);
                            haa.Add(qx);
                        }

                        axHwpCtrl1.Run("TableLowerCell");
                        qx = "##2_" + i.ToString() + j.ToString() + "p";
                        axHwpCtrl1.SetCurFieldName(qx);
                        axHwpCtrl1.PutFieldText(qx, pages[i][j]);
                        if (i == 0) haa1.Add(qx);
                    }
                }
                catch
                {
                    // An error shows a message and ends only that weekday; later days are still
                    // filled.
                    MessageBox.Show("진도표 데이터 에러 발생");
                }
            }
            // The three colour passes run in this order, so a note cell in more than one list gets
            // its PeachPuff, packed-value and LightCyan calls in sequence.
            if (byungjul_view && tt_adj.Count > 0)
            {
                foreach (string oo in tt_adj)
                {
                    string field = "##2_" + oo + "n";
                    axHwpCtrl1.MoveToField(field);
                    set_field_backcolor("", Color.PeachPuff, 0, axHwpCtrl1);
                }
            }
            if (tt_dd.Count > 0)
            {
                foreach (string oo in tt_dd)
                {
                    string field = "##2_" + oo + "n";
                    axHwpCtrl1.MoveToField(field);
                    // The background is passed as the int built from 254, 253 and 203 as the low,
                    // middle and high bytes.
                    set_field_backcolor("", 254 + 253 * 256 + 203 * 256 * 256, 0, axHwpCtrl1);
                }
            }
            if (bsew_color == "1" && tt_green.Count > 0)
            {
                foreach (string oo in tt_green)
                {
                    string field = "##2_" + oo + "n";
                    axHwpCtrl1.MoveToField(field);
                    set_field_backcolor("", Color.LightCyan, 0, axHwpCtrl1);
                }
            }
            if (adjust_height)
            {
                int aa = 0;
                int pn = axHwpCtrl1.PageCount;
                // A one-page table is grown row by row; a table that already spans more pages has
                // its page margins reduced instead.
                if (pn == 1)
                {
                    List<string> lio = new List<string>();

                    for (int ia = 0; ia < adj_max; ia++)
                    {
                        List<string> hhaa = haa1;
                        // Passes 0 and 5 grow the broader haa1 set and the other passes grow only
                        // haa. adj_max sets how many passes run.
                        if (ia >= 1 && ia != 5) hhaa = haa;
                        for (int ix = 0; ix < hhaa.Count; ix++)
                        {
                            string ss1 = hhaa[ix];
                            lio.Add(ss1);
                            axHwpCtrl1.MoveToField(ss1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableResizeDown");
                            // When a grow spills onto a new page, every field grown so far is
                            // shrunk again, newest first. After four shrinks that bring the count
                            // back to the original pages, the whole adjustment ends at lostwind.
                            if (axHwpCtrl1.PageCount != pn)
                            {
                                int bbb = 0;
                                for (int qss = (lio.Count - 1); qss >= 0; qss--)
                                {
                                    axHwpCtrl1.MoveToField(lio[qss]);
                                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl1.Run("TableResizeUp");
                                    if (axHwpCtrl1.PageCount == pn)
                                    {
                                        bbb++;
                                        if (bbb >= 4) goto lostwind;
                                    }
                                }
                            }
                            // While progress drawing is active, each resized field appends one dot
                            // to the message.
                            if (s != "" && edit_filename == "")
                            {
                                s = s + ".";
                                panel_progress.Refresh();
                                g.DrawString(s, Font, Brushes.Black, 5, 8);
                            }
                            aa++;
                        }
                    }
                }
                else
                {
                    // Bottom margin and footer length are set first; the top margin and header
                    // length are changed only when that still leaves more than one page.
                    // page_margin_edit records that margins were changed.
                    DHwpAction dha = (DHwpAction)axHwpCtrl1.CreateAction("PageSetup");
                    DHwpParameterSet dhp = (DHwpParameterSet)dha.CreateSet();
                    dha.GetDefault(dhp);
                    dhp.SetItem("ApplyTo", 3);
                    DHwpParameterSet dhp1 = (DHwpParameterSet)dhp.CreateItemSet("PageDef", "PageDef");
                    dhp1.SetItem("BottomMargin", 500);
                    dhp1.SetItem("FooterLen", 0);
                    dha.Execute(dhp);
                    if (axHwpCtrl1.PageCount > 1)
                    {
                        dhp1.SetItem("TopMargin", 1000);
                        dhp1.SetItem("HeaderLen", 0);
                        dha.Execute(dhp);
                    }
                    page_margin_edit = true;
                }
            }
        lostwind:
            ;

            string fields = "";
            if (by_jundam)
            {
                // Each period occupies three cells, so a non-school day's column is merged over
                // rows times 3 cells below its header. For example, 6 rows give 18 cells.
                int maxrow = rows * 3;
                for (int i = 0; i < yuils.Length; i++)
                {
                    fields = "##2_";
                    string ss = list_ailsu[i];
                    // Codes 0, 3, 7, 31 and 50 get a holiday label: a fixed label for code 7, and
                    // the get_hhname text for the date in the other cases.
                    if (ss == "0" || ss == "3" || ss == "7" || ss == "31" || ss == "50")
                    {
                        fields = fields + i.ToString();
                        axHwpCtrl1.MoveToField(fields);
                        if (junbimulm) axHwpCtrl1.Run("TableLowerCell");
                        for (int j = 0; j < maxrow; j++)
                        {
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        }
                        axHwpCtrl1.Run("TableMergeCell");
                        set_field_backcolor("", Color.WhiteSmoke, 0, axHwpCtrl1);
                        // The merged cell is renamed ##2_ihap, the hap field for day i. Its text
                        // is set vertical through vertical_text after font_set_cellhap has run on
                        // it.
                        fields = "##2_" + i.ToString() + "hap";
                        axHwpCtrl1.SetCurFieldName(fields);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        font_set_cellhap();
                        string keystr = "휴업일";
                        if (ss == "7") keystr = "토요휴업일";
                        else keystr = get_hhname(list_adate[i], Connsmmd);
                        axHwpCtrl1.PutFieldText(fields, vertical_text(keystr));
                    }
                    else if (ss == "6")
                    {
                        fields = fields + i.ToString();
                        axHwpCtrl1.MoveToField(fields);
                        if (junbimulm) axHwpCtrl1.Run("TableLowerCell");
                        for (int j = 0; j < maxrow; j++)
                        {
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        }
                        axHwpCtrl1.Run("TableMergeCell");
                        set_field_backcolor("", Color.WhiteSmoke, 0, axHwpCtrl1);
                        fields = "##2_" + i.ToString() + "hap";
                        axHwpCtrl1.SetCurFieldName(fields);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        font_set_cellhap();
                        string keystr = "행사일";
                        // For code 6, the label is whatever get_hhname returns for that date.
                        keystr = get_hhname(list_adate[i], Connsmmd);
                        axHwpCtrl1.PutFieldText(fields, vertical_text(keystr));
                    }
                    else if (ss == "9" || ss=="19")
                    {
                        fields = fields + i.ToString();
                        axHwpCtrl1.MoveToField(fields);
                        if (junbimulm) axHwpCtrl1.Run("TableLowerCell");
                        for (int j = 0; j < maxrow; j++)
                        {
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        }
                        axHwpCtrl1.Run("TableMergeCell");
                        set_field_backcolor("", Color.WhiteSmoke, 0, axHwpCtrl1);
                        fields = "##2_" + i.ToString() + "hap";
                        axHwpCtrl1.SetCurFieldName(fields);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        font_set_cellhap();
                        // Code 19 gets the end-of-year label, and code 9 gets winter or summer by
                        // comparing the day's anow with summer_bang_last_anow.
                        string keystr = "여름방학";
                        try
                        {
                            // A vacation counts as winter when its anow is above the last anow
                            // recorded for the summer vacation. A list_anow value that cannot be parsed
                            // gives the plain 방학 label.
                            if (ss == "19") keystr = "학년말방학";
                            else if (int.Parse(list_anow[i]) > summer_bang_last_anow) keystr = "겨울방학";
                        }
                        catch { keystr = "방학"; }
                        axHwpCtrl1.PutFieldText(fields, vertical_text(keystr));
                    }
                    else if (ss == "")
                    {
                        // A day with no calendar row is merged like the others and left blank.
                        fields = fields + i.ToString();
                        axHwpCtrl1.MoveToField(fields);
                        if (junbimulm) axHwpCtrl1.Run("TableLowerCell");
                        for (int j = 0; j < maxrow; j++)
                        {
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        }
                        axHwpCtrl1.Run("TableMergeCell");
                        set_field_backcolor("", Color.WhiteSmoke, 0, axHwpCtrl1);
                        fields = "##2_" + i.ToString() + "hap";
                        axHwpCtrl1.SetCurFieldName(fields);
                        axHwpCtrl1.PutFieldText(fields, " ");
                    }
                }
            }
            // g exists only when progress drawing was enabled, and it is released before saving.
            if (g != null)
                g.Dispose();
            axHwpCtrl1.MoveToField("##02");
            // The cursor is placed at ##02 before saving. An empty savefilename leaves the
            // document open in the control, unsaved.
            if (savefilename != "") axHwpCtrl1.SaveAs(savefilename);
            this.progressBar1.Value = this.progressBar1.Maximum;
            panel_progress.Visible = false;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
	}
}
