/*
 * Fills a weekly lesson-plan form in the Hwp document control from three Jet databases, then
 * optionally fits it to one page and saves it. The short weektable2 overload opens the year_table,
 * sj<term> and sm_md connections and hands them to the long overload. That overload reads settings
 * from several ini files, gathers each weekday's lesson rows from year_table into six parallel
 * per-day lists, looks up each lesson's unit, counts and pages in the sj database, and merges
 * notes from binn. It then copies a template to a numbered working file, opens it, restyles field
 * groups, fills the header, sign-off, optional rows and day cells, shades flagged cells and grows
 * rows until the page would overflow. Form-level fields carry state across calls: st2num1 and
 * summer_bang_last_anow are cached once loaded, haa and haa1 are rebuilt here as the field lists
 * for height fitting, and progress drawing depends on edit_filename.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.g_siilsu_get;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Returns without doing anything when sm_md.mdb is missing. dbpath is joined to file names
        /// with no separator, so it must be empty or end in a backslash; for example dbpath "db\\"
        /// and hakgi "1" name the lesson database db\\sj1.mdb.
        /// </summary>
        public void weektable2(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy)
        {
            if (!File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            string connstr_sj = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb";
            string connstr_y = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb";
            string connstr_smmd = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb";
            System.Data.OleDb.OleDbConnection Conny = new System.Data.OleDb.OleDbConnection(connstr_y);
            System.Data.OleDb.OleDbConnection Connsmmd = new System.Data.OleDb.OleDbConnection(connstr_smmd);
            System.Data.OleDb.OleDbConnection Connsj = new System.Data.OleDb.OleDbConnection(connstr_sj);
            try
            {
                // The three connections are opened in this order and must all be open before the
                // long overload runs, because it queries each of them without opening it. It never
                // closes them either, so this method owns them and closes them in the finally
                // block.
                Conny.Open();
                Connsmmd.Open();
                Connsj.Open();
                this.weektable2(syear, aban, hakgi, weekt, gigan, adjust_height, dbpath, savefilename, yangsicmy, Connsj, Conny, Connsmmd);
            }
            finally
            {
                // The connections are closed even if an Open or the overload throws.
                Connsj.Close();
                Conny.Close();
                Connsmmd.Close();
            }
        }

        /// <summary>
        /// Expects Connsj, Conny and Connsmmd to be open; they are used throughout and left open
        /// for the caller. It repeats the sm_md.mdb check so direct callers get the same early
        /// return, which happens before the cursor or the progress panel are touched.
        /// </summary>
        public void weektable2(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy, OleDbConnection Connsj, OleDbConnection Conny, OleDbConnection Connsmmd)
        {
            // Cell keys for later shading, each the weekday index followed by the row index as
            // text: tt_adj for PeachPuff, tt_green for LightCyan and tt_dd for a fixed integer
            // color. For weekday 2 and lesson 1 the key is "21", or "22" when the morning row
            // shifts lessons down one row.
            List<string> tt_adj = new List<string>();
            List<string> tt_green = new List<string>();
            List<string> tt_dd = new List<string>();
            if (!System.IO.File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // hederyn, from applyset_yangsic, decides whether the field-group restyling and the
            // title and background-picture step run.
            bool hederyn = applyset_yangsic(dbpath, yangsicmy);
            g_siilsu_get.Form1 gsg = new g_siilsu_get.Form1(1);
            // Only checks that weekt parses as an integer, so an invalid week number throws here
            // before any document work. This matters for the junbimul query further down, which
            // puts weekt into the SQL without quotes.
            int wk = int.Parse(weekt);
            if (hakgi == "2")
            {
                // st2num1 is a form field where -1 means not yet loaded; for term 2 it is filled
                // once from sm_md via banghak2st1 and reused by later calls on the same form.
                if (st2num1 == -1)
                {
                    st2num1 = gsg.banghak2st1(Connsmmd);
                }
            }
            // The st2 values of time_table for u1 '2' and '1' are used as the ano where each term
            // begins: st2_2 splits year_table rows by term below, and st2_1 is passed to
            // get_week_hangsa. Each query is expected to return a row, and the first row's text is
            // taken as is.
            string query = "Select st2 From time_table Where u1 = '2'";
            OleDbCommand comd = new OleDbCommand(query, Conny);
            OleDbDataReader odr = comd.ExecuteReader();
            odr.Read();
            string st2_2 = odr[0].ToString();
            odr.Close();
            comd = new OleDbCommand("Select st2 From time_table Where u1 = '1'", Conny);
            odr = comd.ExecuteReader();
            odr.Read();
            string st2_1 = odr[0].ToString();
            odr.Close();
            // summer_bang_last_anow is loaded once and kept on the form, with 0 meaning not
            // loaded. It is the anow of the year_table row just before term 2 starts, and the
            // vacation labelling uses it to tell the two vacations apart. For example st2_2 "120"
            // reads anow where ano = 119; only the first row is used.
            if (summer_bang_last_anow == 0 && st2_2 != "")
            {
                int prev_ano = int.Parse(st2_2) - 1;
                OleDbCommand comd2 = new OleDbCommand("Select anow From year_table Where ano = " + prev_ano, Conny);
                odr = comd2.ExecuteReader();
                while (odr.Read())
                {
                    summer_bang_last_anow = int.Parse(odr[0].ToString());
                    break;
                }
                odr.Close();
            }
            System.Drawing.Graphics graphics = null;
            // Progress text is drawn straight onto panel_progress only when edit_filename is
            // empty. Otherwise graphics stays null, and the later drawing steps check the same
            // condition.
            if (edit_filename == "")
            {
                graphics = panel_progress.CreateGraphics();
            }
            string file = "weektable2";
            bool junbimulbcmy = false;
            // A failure reading check2 leaves the defaults: template weektable2 and the supplies
            // row off. Any value other than "1" selects the weektable2a template instead.
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check2") == "1")
                {
                    junbimulbcmy = true;
                }
                else
                {
                    file = "weektable2a";
                }
            }
            catch
            {
            }
            string progress_text = "주간학습";
            // savefilenameonly is only set when savefilename_many is empty. It joins grade, class
            // and the period text, for example 주간학습_3학년_2반_ followed by gigan.
            if (savefilename_many == "")
            {
                savefilenameonly = "주간학습_" + syear + "학년_" + aban + "반_" + gigan;
            }
            progressBar1.Value = 0;
            panel_progress.Visible = true;
            progress_text = "《 " + progress_text + " 》양식2를 작성하고 있습니다. (" + week_now + "/" + week_all + ")";
            if (graphics != null)
            {
                graphics.DrawString(progress_text, Font, System.Drawing.Brushes.Black, 5f, 8f);
            }
            // An empty grade is filled from the login section of usd.ini in the database folder.
            if (syear == "")
            {
                syear = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "ayear");
            }
            // bsj is read once here and only affects the subject-table branch, where "1" prefixes
            // the text of four subjects with their ayoung value.
            string bsj = inicls.IniControl.getIni(".\\smm.ini", "jugan", "bsj");
            // The template lives in hdb; when it is missing it is restored from hdb2. Both paths
            // are relative to the current directory, as GetFullPath resolves them.
            string file_abs = "hdb\\" + file;
            if (!System.IO.File.Exists(System.IO.Path.GetFullPath(file_abs)))
            {
                System.IO.File.Copy("hdb2\\" + file, file_abs, overwrite: true);
            }
            // yuils sets how many weekdays the form has: five by default, or six when toyoil in
            // weektable.ini is "6". Its length drives every per-day loop below. gigan is rewritten
            // by fix_gigan only in the five-day case.
            string[] yuils = new string[5] { "월", "화", "수", "목", "금" };
            if (inicls.IniControl.getIni(".\\weektable.ini", "weektable", "toyoil") == "6")
            {
                yuils = new string[6] { "월", "화", "수", "목", "금", "토" };
            }
            else
            {
                gigan = fix_gigan(gigan, weekt, Conny);
            }
            // Per-weekday results, always one entry per element of yuils, in the same order.
            List<string> list_anow = new List<string>();
            List<string> list_adate = new List<string>();
            List<string> list_ailsu = new List<string>();
            // The gnos, subjl, sanos, undrs, pages and chasis arrays are indexed by weekday and
            // hold one entry per lesson row. They are parallel: entry m of each list describes the
            // same row, so every add or remove below touches all lists of that day together. Six
            // slots exist even for a five-day week, and the sixth stays empty until the padding
            // step.
            List<string> gno1 = new List<string>();
            List<string> gno2 = new List<string>();
            List<string> gno3 = new List<string>();
            List<string> gno4 = new List<string>();
            List<string> gno5 = new List<string>();
            List<string> gno6 = new List<string>();
            List<string>[] gnos = new List<string>[6] { gno1, gno2, gno3, gno4, gno5, gno6 };
            List<string> subj1 = new List<string>();
            List<string> subj2 = new List<string>();
            List<string> subj3 = new List<string>();
            List<string> subj4 = new List<string>();
            List<string> subj5 = new List<string>();
            List<string> subj6 = new List<string>();
            List<string>[] subjl = new List<string>[6] { subj1, subj2, subj3, subj4, subj5, subj6 };
            List<string> sano1 = new List<string>();
            List<string> sano2 = new List<string>();
            List<string> sano3 = new List<string>();
            List<string> sano4 = new List<string>();
            List<string> sano5 = new List<string>();
            List<string> sano6 = new List<string>();
            List<string>[] sanos = new List<string>[6] { sano1, sano2, sano3, sano4, sano5, sano6 };
            List<string> undr1 = new List<string>();
            List<string> undr2 = new List<string>();
            List<string> undr3 = new List<string>();
            List<string> undr4 = new List<string>();
            List<string> undr5 = new List<string>();
            List<string> undr6 = new List<string>();
            List<string>[] undrs = new List<string>[6] { undr1, undr2, undr3, undr4, undr5, undr6 };
            List<string> page1 = new List<string>();
            List<string> page2 = new List<string>();
            List<string> page3 = new List<string>();
            List<string> page4 = new List<string>();
            List<string> page5 = new List<string>();
            List<string> page6 = new List<string>();
            List<string>[] pages = new List<string>[6] { page1, page2, page3, page4, page5, page6 };
            List<string> chasi1 = new List<string>();
            List<string> chasi2 = new List<string>();
            List<string> chasi3 = new List<string>();
            List<string> chasi4 = new List<string>();
            List<string> chasi5 = new List<string>();
            List<string> chasi6 = new List<string>();
            List<string>[] chasis = new List<string>[6] { chasi1, chasi2, chasi3, chasi4, chasi5, chasi6 };
            // Switches for optional parts of the form, each off by default. Most are read inside
            // their own try, so a failing read keeps the default. check5 and viewsungchi are read
            // without a try, so an exception there ends the method.
            bool junbimulm = false;
            string bigop = "0";
            bool junbimulscmy = false;
            bool junbimulb = false;
            bool junbimulw = false;
            bool byungjul_view = false;
            bool junbimuls = false;
            bool junbimulcmy = false;
            bool jimdm = false;
            bool junbimulc = false;
            bool hangsa_view = false;
            string sungchi_x = "";
            bool hangsa_color = false;
            List<string> jundam_color_arr = new List<string>();
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check4") == "1")
                {
                    jimdm = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check1") == "1")
                {
                    junbimulcmy = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "jujaetong") == "1")
                {
                    byungjul_view = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "jundam_color") == "1")
                {
                    // jundam_color_nn is a comma list of subject names; empty items are dropped,
                    // so "a,b," yields a and b. A lesson whose subject is in this list gets its
                    // key added to tt_dd.
                    foreach (string jundam_subj in inicls.IniControl.getIni(".\\smm.ini", "jugan", "jundam_color_nn").Split(','))
                    {
                        if (jundam_subj != "")
                        {
                            jundam_color_arr.Add(jundam_subj);
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "hangsa_color") == "1")
                {
                    hangsa_color = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "suhview") == "1")
                {
                    junbimuls = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check3") == "1")
                {
                    junbimulw = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check8") == "1")
                {
                    junbimulb = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check9") == "1")
                {
                    junbimulscmy = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check7") == "1")
                {
                    junbimulm = true;
                }
            }
            catch
            {
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check5") == "1")
            {
                junbimulc = true;
            }
            try
            {
                // bigop comes from sett.ini, and "error" is turned into "0". With the unit column
                // on, "1" puts stjun before sdan and "2" puts it after; any other value leaves
                // sdan alone.
                bigop = inicls.IniControl.getIni(".\\sett.ini", "set", "bigop");
                if (bigop == "error")
                {
                    bigop = "0";
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "viewhangsa") == "1")
                {
                    hangsa_view = true;
                }
            }
            catch
            {
            }
            // sungchi_x stays empty when this option is off. It becomes "1" when viewsungchi is
            // "1", and "2" when sungchicode in printhml.ini is also "1". It is passed to
            // get_sungchi_view for each lesson.
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "viewsungchi") == "1")
            {
                sungchi_x = "1";
                if (inicls.IniControl.getIni(".\\printhml.ini", "set", "sungchicode") == "1")
                {
                    sungchi_x = "2";
                }
            }
            if (byungjul_view)
            {
                gsg.hangsa_jujaeyonghap_setting(Connsj);
            }
            // Limits year_table queries to the current term. With st2_2 "120", term 1 gets " and
            // ano < 120" and term 2 gets " and ano >= 120". Any hakgi other than "2" is treated as
            // term 1.
            string sselect = " and ano < " + st2_2;
            if (hakgi == "2")
            {
                sselect = " and ano >= " + st2_2;
            }
            // With an empty term-2 start the terms are not split.
            if (st2_2 == "")
            {
                sselect = "";
            }
            // Adds exactly one entry per weekday, using empty date and type and a counter of "0"
            // when the day is missing. This keeps list_anow, list_adate and list_ailsu aligned with yuils.
            foreach (string yuil in yuils)
            {
                // Only the first matching row for the week and weekday is used.
                query = "Select adate, ailsu, anow From year_table Where aweekt = '" + weekt + "' and aday = '" + yuil + "'" + sselect;
                comd = new OleDbCommand(query, Conny);
                odr = comd.ExecuteReader();
                if (odr.HasRows)
                {
                    odr.Read();
                    list_adate.Add(odr[0].ToString());
                    list_anow.Add(odr[2].ToString());
                    list_ailsu.Add(odr[1].ToString());
                }
                else
                {
                    list_adate.Add("");
                    list_ailsu.Add("");
                    list_anow.Add("0");
                }
                odr.Close();
            }
            // For each weekday date, reads the lesson rows whose ailsu is 1, 5, 4 or 11, in ano
            // order. gnos gets anow, which is later matched against sgno; subjl gets the subject;
            // sanos gets the ailsu value that chooses the lookup table.
            for (int j = 0; j < list_adate.Count; j++)
            {
                query = "Select anow, asubj, ailsu From year_table Where adate = '" + list_adate[j] + "' and ailsu in ('1', '5', '4', '11')" + sselect + " order by ano";
                comd = new OleDbCommand(query, Conny);
                odr = comd.ExecuteReader();
                while (odr.Read())
                {
                    string sasubj = odr[1].ToString();
                    string sano = odr[2].ToString();
                    gnos[j].Add(odr[0].ToString());
                    subjl[j].Add(sasubj);
                    sanos[j].Add(sano);
                }
                odr.Close();
                // Drops trailing rows with an empty subject from all three lists, stopping at the
                // last non-empty one; empty subjects between lessons stay. For subjects [a, "", b,
                // "", ""] the lists keep three entries.
                for (int k = subjl[j].Count - 1; k >= 0; k--)
                {
                    if (!(subjl[j][k] == ""))
                    {
                        break;
                    }
                    subjl[j].RemoveAt(k);
                    gnos[j].RemoveAt(k);
                    sanos[j].RemoveAt(k);
                }
            }
            bool yunchasi_simpleview = false;
            // yunchasifix in printhml.ini turns on conversion of the content text through a table
            // built per subject.
            if (inicls.IniControl.getIni(".\\printhml.ini", "set", "yunchasifix") == "1")
            {
                yunchasi_simpleview = true;
            }
            List<string>[] yunchasi_table = null;
            if (yunchasi_simpleview)
            {
                // Collects each normalized subject once, in first-seen order across the days, as a
                // comma list such as "a,b,c". It then loads the conversion table for exactly those
                // subjects, which get_yunchasi_conv uses below.
                string subjnames = "";
                List<string> list_dist = new List<string>();
                for (int k = 0; k < subjl.Length; k++)
                {
                    foreach (string asubj in subjl[k])
                    {
                        string sj = fixsj_subj(asubj);
                        if (sj != "" && !list_dist.Contains(sj))
                        {
                            list_dist.Add(sj);
                            subjnames += sj;
                            subjnames += ",";
                        }
                    }
                }
                yunchasi_table = new simple_hy.Form1(1).get_yunchasiset(subjnames.TrimEnd(','), Connsj);
            }
            for (int l = 0; l < yuils.Length; l++)
            {
                for (int m = 0; m < subjl[l].Count; m++)
                {
                    // Type "4" rows are read from table 행; other subjects are read from a table
                    // named after the normalized subject. Only the first matching row is used.
                    // When nothing is found, undrs gets the "not found" text and pages and
                    // chasis get empty entries, so the lists stay aligned.
                    bool havesay = false;
                    if (sanos[l][m] == "4")
                    {
                        // Columns by index: 0 sub, 1 nae, 2 subj, 3 sp_t, 4 sil, 5 sdan, 6 allnae,
                        // 7 sgs, 8 sgt, 9 scs, 10 sct.
                        query = "Select sub, nae, subj, sp_t, sil, sdan, allnae, sgs, sgt, scs, sct From 행 Where sgno = '" + gnos[l][m] + "'";
                        comd = new OleDbCommand(query, Connsj);
                        odr = comd.ExecuteReader();
                        while (odr.Read())
                        {
                            string value = odr[1].ToString();
                            // The content text is built in steps whose order matters. The
                            // conversion uses sdan as the unit, or sub when sdan is empty; the
                            // unit prefix comes next. The "◈" + sub fallback only applies when the
                            // text is still empty, which can only happen with junbimulc off,
                            // because the prefix always adds text.
                            if (yunchasi_simpleview && value != "")
                            {
                                string dan = odr[5].ToString();
                                if (dan == "")
                                {
                                    dan = odr[0].ToString();
                                }
                                value = get_yunchasi_conv(fixsj_subj(odr[2].ToString()), dan, value, yunchasi_table);
                            }
                            if (junbimulc)
                            {
                                string dan = odr[5].ToString();
                                if (dan == "")
                                {
                                    dan = "◈" + odr[0];
                                }
                                value = dan + " " + weekc2 + value;
                            }
                            if (value == "")
                            {
                                value = "◈" + odr[0];
                            }
                            // The sp_t note is added in 【】 brackets after the unit prefix, and the
                            // get_sungchi_view text goes after that.
                            if (junbimulscmy)
                            {
                                string sp_t = odr[3].ToString();
                                if (sp_t != "")
                                {
                                    value = value + "【" + sp_t + "】";
                                }
                            }
                            if (sungchi_x != "")
                            {
                                value += get_sungchi_view(odr[6].ToString(), sungchi_x);
                            }
                            if (byungjul_view)
                            {
                                try
                                {
                                    // A sil of "2" marks the cell for PeachPuff shading when
                                    // byungjul_view is on. The key follows the same morning-row
                                    // shift rule as the other lists.
                                    if (odr[4].ToString() == "2")
                                    {
                                        if (junbimulm)
                                        {
                                            tt_adj.Add(l + (m + 1).ToString());
                                        }
                                        else
                                        {
                                            tt_adj.Add(l + m.ToString());
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (hangsa_color)
                            {
                                if (junbimulm)
                                {
                                    tt_green.Add(l + (m + 1).ToString());
                                }
                                else
                                {
                                    tt_green.Add(l + m.ToString());
                                }
                            }
                            if (jundam_color_arr.Count > 0 && jundam_color_arr.Contains(odr[2].ToString()))
                            {
                                if (junbimulm)
                                {
                                    tt_dd.Add(l + (m + 1).ToString());
                                }
                                else
                                {
                                    tt_dd.Add(l + m.ToString());
                                }
                            }
                            // chasis holds scs and sct joined by a slash, for example "3/5" for
                            // scs 3 and sct 5. pages gets get_h_page2 of the trimmed sgs and sgt,
                            // plus the subject and grade.
                            chasis[l].Add(odr[9].ToString() + "/" + odr[10]);
                            undrs[l].Add(value);
                            pages[l].Add(get_h_page2(odr[7].ToString().Trim(), odr[8].ToString().Trim(), odr[2].ToString(), syear));
                            havesay = true;
                            // Only the first matching row is used; the break skips any further
                            // rows in the reader.
                            break;
                        }
                        odr.Close();
                    }
                    else
                    {
                        // Other lessons are read from a table named after the normalized subject.
                        // An empty name fills blank entries and counts as found, so such a row
                        // never gets the not-found text.
                        string grpnm = fixsj_subj(subjl[l][m]).Trim();
                        if (!(grpnm != ""))
                        {
                            havesay = true;
                            pages[l].Add("");
                            undrs[l].Add("");
                            chasis[l].Add("");
                            continue;
                        }
                        // The table name goes into the SQL as is, so it must exist in the sj
                        // database; otherwise ExecuteReader throws, and nothing in this loop
                        // catches it. Columns by index: 0 sdan, 1 ssub, 2 scs, 3 sct, 4 sgs, 5
                        // sgt, 6 sjun, 7 stjun, 8 sp_i, 9 sp_t, 10 ayoung, 11 sp3.
                        query = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_i, sp_t, ayoung, sp3 From " + grpnm + " Where sgno = '" + gnos[l][m] + "'";
                        comd = new OleDbCommand(query, Connsj);
                        odr = comd.ExecuteReader();
                        while (odr.Read())
                        {
                            string value = odr[1].ToString();
                            if (yunchasi_simpleview && value != "")
                            {
                                value = get_yunchasi_conv(grpnm, odr[0].ToString(), value, yunchasi_table);
                            }
                            // With bsj "1", these four subjects get their ayoung value in
                            // parentheses before the text, for example "(x)text".
                            if (bsj == "1" && (grpnm == "통" || grpnm == "바" || grpnm == "슬" || grpnm == "즐"))
                            {
                                value = "(" + odr[10].ToString() + ")" + value;
                            }
                            if (junbimulc)
                            {
                                string dan = odr[0].ToString();
                                // For unit "3" and stjun "b", bigop "1" gives "b3" and bigop "2"
                                // gives "3b".
                                if (bigop == "1")
                                {
                                    dan = odr[7].ToString() + dan;
                                }
                                else if (bigop == "2")
                                {
                                    dan += odr[7].ToString();
                                }
                                value = dan + " " + weekc2 + value;
                            }
                            if (junbimulscmy)
                            {
                                string sp_t = odr[9].ToString();
                                if (sp_t != "")
                                {
                                    value = value + "【" + sp_t + "】";
                                }
                            }
                            if (sungchi_x != "")
                            {
                                value += get_sungchi_view(odr[11].ToString(), sungchi_x);
                            }
                            undrs[l].Add(value);
                            string sgs = odr[4].ToString().Trim();
                            // Subjects whose normalized name starts with 창 get their page text
                            // from ch_an2, and all others from page_text2; both take the trimmed
                            // sgs and sgt.
                            if (grpnm[0].ToString() == "창")
                            {
                                pages[l].Add(ch_an2(sgs, odr[5].ToString().Trim()));
                            }
                            else
                            {
                                pages[l].Add(page_text2(sgs, odr[5].ToString().Trim()));
                            }
                            chasis[l].Add(odr[2].ToString() + "/" + odr[3]);
                            if (byungjul_view)
                            {
                                try
                                {
                                    // Any non-empty sp_i marks the cell for PeachPuff shading. The
                                    // 행 branch checks sil instead.
                                    if (odr[8].ToString() != "")
                                    {
                                        if (junbimulm)
                                        {
                                            tt_adj.Add(l + (m + 1).ToString());
                                        }
                                        else
                                        {
                                            tt_adj.Add(l + m.ToString());
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // Here the color list is matched against the raw subject from
                            // year_table, whereas the 행 branch matches the subj column.
                            if (jundam_color_arr.Count > 0 && jundam_color_arr.Contains(subjl[l][m]))
                            {
                                if (junbimulm)
                                {
                                    tt_dd.Add(l + (m + 1).ToString());
                                }
                                else
                                {
                                    tt_dd.Add(l + m.ToString());
                                }
                            }
                            havesay = true;
                            break;
                        }
                        odr.Close();
                    }
                    // Adds the not-found text and a blank page and count when the lookup returned
                    // no row, so the lists stay aligned.
                    if (!havesay)
                    {
                        undrs[l].Add("못찾음");
                        pages[l].Add("");
                        chasis[l].Add("");
                    }
                }
            }
            // Notes from binn for this week go into empty cells. w_gyosi_binn turns tagn into a
            // weekday and a row index. A note is skipped when that row already has content;
            // otherwise all six lists of that day are padded up to the row. For xy [2, 4] with
            // three rows, pad is 4 + 1 - 3 = 2: two blank rows are added and the note goes into
            // undrs[2][4], with no subject name on that row.
            string sselect2 = "Select tagn, nae From binn Where weekt = '" + weekt + "' and nae <> ''";
            comd = new OleDbCommand(sselect2, Conny);
            odr = comd.ExecuteReader();
            while (odr.Read())
            {
                string nae = odr[1].ToString();
                if (nae == "")
                {
                    continue;
                }
                int[] xy = w_gyosi_binn(odr[0].ToString());
                int x = xy[0];
                if (undrs[x].Count > xy[1] && undrs[x][xy[1]] != "")
                {
                    continue;
                }
                int pad = xy[1] + 1 - undrs[x].Count;
                if (pad > 0)
                {
                    for (int n = 0; n < pad; n++)
                    {
                        undrs[x].Add("");
                        subjl[x].Add("");
                        pages[x].Add("");
                        gnos[x].Add("");
                        sanos[x].Add("");
                        chasis[x].Add("");
                    }
                }
                undrs[x][xy[1]] = nae;
            }
            odr.Close();
            // Every day gets at least three rows, the number the template has per day as ##2_i0 to
            // ##2_i2. A day with one lesson gets two blank rows added to all six lists, and days
            // with three or more rows are left alone. The loop covers all six slots, so the unused
            // sixth slot of a five-day week also gets three blank rows.
            for (int i = 0; i < subjl.Length; i++)
            {
                int pad = 3 - subjl[i].Count;
                if (pad <= 0)
                {
                    continue;
                }
                for (int p = 0; p < pad; p++)
                {
                    undrs[i].Add("");
                    subjl[i].Add("");
                    pages[i].Add("");
                    gnos[i].Add("");
                    sanos[i].Add("");
                    chasis[i].Add("");
                }
            }
            string path = "";
            // A non-empty testfile is opened directly instead of a working copy of the template.
            if (testfile != "")
            {
                path = testfile;
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(path);
            }
            else
            {
                // hdb_dir is prefixed to the copy source only when file_abs has no folder part.
                string fileName = System.IO.Path.GetFileName(file_abs);
                string hdb_dir = "";
                if (fileName == file_abs)
                {
                    hdb_dir = "hdb\\";
                }
                string bin_dir = "bin2\\";
                // Works on a numbered copy in bin2, using the first unused name among 0 to 199, so
                // the template itself is never changed. If all 200 names exist, path is left
                // empty and nothing is opened.
                for (int p = 0; p < 200; p++)
                {
                    // Names are the template name with the number added directly, for example
                    // bin2\\weektable2a0, then bin2\\weektable2a1.
                    path = bin_dir + fileName + p.ToString();
                    if (!System.IO.File.Exists(System.IO.Path.GetFullPath(path)))
                    {
                        System.IO.File.Copy(hdb_dir + file_abs, path, overwrite: true);
                        break;
                    }
                    path = "";
                }
                if (path == "")
                {
                    return;
                }
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(path);
            }
            // Runs DeleteLine at each of these sixteen template fields, in this order, before
            // anything is written into the document.
            string[] del_fields = new string[16] { "##2_00", "##2_00n", "##2_00c", "##2_00p", "##j_0", "#$g2", "#$g3", "#$g4", "#$00", "#$01", "#$02", "#$03", "#$04", "#$05", "#$07", "#$g7" };
            foreach (string fieldname in del_fields)
            {
                axHwpCtrl1.MoveToField(fieldname);
                axHwpCtrl1.Run("DeleteLine");
            }
            // Restyling only happens when hederyn is set. Each of the 11 lists in bookmarksum is a
            // field group. Its position is the index into the font and size lists built from the
            // weekset, fontset and fontsize settings.
            if (hederyn)
            {
                List<string> bookmark_title = new List<string>();
                List<string> bookmark_head = new List<string>();
                List<string> bookmark_rowhead = new List<string>();
                List<string> bookmark_subj = new List<string>();
                List<string> bookmark_nae = new List<string>();
                List<string> bookmark_page = new List<string>();
                List<string> bookmark_info = new List<string>();
                List<string> bookmark_junbi = new List<string>();
                List<string> bookmark_g2 = new List<string>();
                List<string> bookmark_g3 = new List<string>();
                List<string> bookmark_g4 = new List<string>();
                List<string> bookmark_chasi = new List<string>();
                bookmark_title.Add("##02");
                bookmark_head.Add("0_0");
                bookmark_head.Add("##2_0");
                bookmark_head.Add("##2_0n");
                bookmark_head.Add("##2_0c");
                bookmark_head.Add("##2_0p");
                bookmark_head.Add("##2_0j");
                // Row heads are #$00 upward, one per weekday, plus the head field of each optional
                // row whose switch is on.
                for (int i = 0; i < yuils.Length; i++)
                {
                    bookmark_rowhead.Add("#$0" + i);
                }
                if (junbimulbcmy)
                {
                    bookmark_rowhead.Add("#$0s1");
                }
                if (junbimulb)
                {
                    bookmark_rowhead.Add("#$0s2");
                }
                if (junbimulw)
                {
                    bookmark_rowhead.Add("#$0s3");
                }
                if (junbimuls)
                {
                    bookmark_rowhead.Add("#$0s4");
                }
                if (jimdm)
                {
                    bookmark_rowhead.Add("#$0s5");
                }
                if (hangsa_view)
                {
                    bookmark_rowhead.Add("#$0s7");
                }
                // For each weekday, rows 0 to 2 give field names such as ##2_12, ##2_12n, ##2_12c
                // and ##2_12p for weekday 1, row 2. The "c" fields go into both bookmark_nae and
                // bookmark_chasi, so they take the content font but a separate size.
                for (int i = 0; i < yuils.Length; i++)
                {
                    for (int j = 0; j <= 2; j++)
                    {
                        string fd = "##2_" + i + j;
                        bookmark_subj.Add(fd);
                        bookmark_nae.Add(fd + "n");
                        bookmark_nae.Add(fd + "c");
                        bookmark_chasi.Add(fd + "c");
                        bookmark_page.Add(fd + "p");
                    }
                }
                bookmark_info.Add("##10");
                bookmark_info.Add("##11");
                for (int i = 0; i < yuils.Length; i++)
                {
                    bookmark_junbi.Add("##j_" + i);
                }
                bookmark_g2.Add("#$g2");
                bookmark_g3.Add("#$g3");
                bookmark_g4.Add("#$g4");
                bookmark_g4.Add("#$g7");
                List<string>[] bookmarksum = new List<string>[11] { bookmark_title, bookmark_head, bookmark_rowhead, bookmark_subj, bookmark_nae, bookmark_page, bookmark_info, bookmark_junbi, bookmark_g2, bookmark_g3, bookmark_g4 };
                List<string> def_font_list = new List<string>(20);
                List<string> my_font_list = new List<string>(20);
                List<string> def_size_list = new List<string>(20);
                List<string> my_size_list = new List<string>(20);
                // These settings are lists separated by 'ロ'. Defaults come from weektableini.ini.
                // The user's copy comes from weektable.ini in the database folder, or from
                // weektable.ini in the current folder when yangsicmy is set. Both must have at
                // least 13 entries for any restyling to happen.
                string[] def_set = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "weekset").Split('ロ');
                string[] my_set = ((!yangsicmy) ? inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split('ロ') : inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split('ロ'));
                if (def_set.Length >= 13 && my_set.Length >= 13)
                {
                    // Font list positions map to groups as follows: 0 to 4 take weekset entries 3
                    // to 7, 5 takes entry 7 again, 6 takes entry 8, and 7 to 10 take the four
                    // fontset entries. A fontset with more than four entries makes the lists
                    // longer than 11, and the count check below then skips every font and size
                    // change.
                    for (int i = 3; i <= 7; i++)
                    {
                        def_font_list.Add(def_set[i]);
                        my_font_list.Add(my_set[i]);
                    }
                    // Index 7 is added a second time on purpose, so def_font_list and my_font_list line up with
                    // the 11 field groups in bookmarksum once the 4 fontset values are added.
                    def_font_list.Add(def_set[7]);
                    my_font_list.Add(my_set[7]);
                    def_font_list.Add(def_set[8]);
                    my_font_list.Add(my_set[8]);
                    string[] def_fonts = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontset").Split('ロ');
                    string[] my_fonts = ((!yangsicmy) ? inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontset").Split('ロ') : inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontset").Split('ロ'));
                    // A fontset with fewer than four entries is replaced by four copies of weekset
                    // entry 7 on that side.
                    if (def_fonts.Length < 4)
                    {
                        def_fonts = new string[4] { def_set[7], def_set[7], def_set[7], def_set[7] };
                    }
                    if (my_fonts.Length < 4)
                    {
                        my_fonts = new string[4] { my_set[7], my_set[7], my_set[7], my_set[7] };
                    }
                    for (int i = 0; i < def_fonts.Length; i++)
                    {
                        def_font_list.Add(def_fonts[i]);
                        my_font_list.Add(my_fonts[i]);
                    }
                    // Background colors in weekset entries 9, 10 and 11 go to field groups 1, 2
                    // and 3 (head, row heads, subjects), and only when the user's value differs
                    // from the default. A value that does not parse as an integer skips that
                    // field, and the loop keeps going.
                    int[] color_idx = new int[3] { 9, 10, 11 };
                    int[] color_groups = new int[3] { 1, 2, 3 };
                    for (int i = 0; i < color_idx.Length; i++)
                    {
                        if (def_set[color_idx[i]] != my_set[color_idx[i]])
                        {
                            foreach (string fd in bookmarksum[color_groups[i]])
                            {
                                try
                                {
                                    set_field_backcolor(fd, int.Parse(my_set[color_idx[i]]), axHwpCtrl1);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // Font sizes are given in points; adding "00" gives the value passed to
                    // set_fieldsell_fontsize, so "9" becomes 900. Either list with fewer than 11
                    // entries falls back to the same built-in eleven sizes.
                    def_set = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontsize").Split('ロ');
                    my_set = ((!yangsicmy) ? inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontsize").Split('ロ') : inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontsize").Split('ロ'));
                    if (def_set.Length < 11)
                    {
                        def_set = new string[11] { "28", "10", "10", "9", "8", "7", "10", "8", "8", "8", "8" };
                    }
                    if (my_set.Length < 11)
                    {
                        my_set = new string[11]
                        {
                            "28", "10", "10", "9", "8", "7", "10", "8", "8", "8",
                            "8"
                        };
                    }
                    for (int i = 0; i < def_set.Length; i++)
                    {
                        def_size_list.Add(def_set[i]);
                        my_size_list.Add(my_set[i]);
                    }
                    int count = bookmarksum.Length;
                    // Font and size changes are applied only when both user lists have exactly one
                    // entry per field group, and only to groups whose value differs from the
                    // default.
                    if (my_font_list.Count == count && my_size_list.Count == count)
                    {
                        try
                        {
                            for (int i = 0; i < bookmarksum.Length; i++)
                            {
                                if (def_font_list[i] != my_font_list[i])
                                {
                                    foreach (string fd in bookmarksum[i])
                                    {
                                        set_fieldsell_font(fd, my_font_list[i], 0, bold: false, italic: false, underline: false, axHwpCtrl1);
                                    }
                                }
                                // A bad size value leaves the rest of that group unchanged, and
                                // the loop goes on with the next group. A failure while setting
                                // fonts ends all remaining restyling through the outer catch.
                                try
                                {
                                    if (!(def_size_list[i] != my_size_list[i]))
                                    {
                                        continue;
                                    }
                                    foreach (string fd in bookmarksum[i])
                                    {
                                        if (fd != "")
                                        {
                                            // Count cells in the content group take the next
                                            // group's size, so ##2_12c uses size entry 5 while
                                            // ##2_12n uses entry 4; an entry 5 of "7" gives 700.
                                            if (i == 4 && bookmark_chasi.Contains(fd))
                                            {
                                                set_fieldsell_fontsize(fd, int.Parse(my_size_list[i + 1] + "00"), oneime: false, axHwpCtrl1);
                                            }
                                            else
                                            {
                                                set_fieldsell_fontsize(fd, int.Parse(my_size_list[i] + "00"), oneime: false, axHwpCtrl1);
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
            // With the unit column on, the template's content column is split in two. The block
            // from ##2_0n down 18 cells is split by seperate_col, selected again and narrowed by
            // 18 resize steps. The left half is then named ##2_0nd and headed "단 원", and the right
            // half keeps ##2_0n as "학 습 내 용". Every later walk across a day adds one
            // TableRightCell for this extra column.
            if (junbimulc && axHwpCtrl1.MoveToField("##2_0n"))
            {
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                for (int i = 0; i < 18; i++)
                {
                    axHwpCtrl1.Run("TableLowerCell");
                }
                seperate_col(2, axHwpCtrl1);
                axHwpCtrl1.MoveToField("##2_0n");
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                for (int i = 0; i < 18; i++)
                {
                    axHwpCtrl1.Run("TableLowerCell");
                }
                for (int i = 0; i < 18; i++)
                {
                    axHwpCtrl1.Run("TableResizeCellLeft");
                }
                axHwpCtrl1.MoveToField("##2_0n");
                string fd = "##2_0nd";
                axHwpCtrl1.SetCurFieldName(fd);
                axHwpCtrl1.PutFieldText(fd, "단 원");
                axHwpCtrl1.Run("TableRightCell");
                fd = "##2_0n";
                axHwpCtrl1.SetCurFieldName(fd);
                axHwpCtrl1.PutFieldText(fd, "학 습 내 용");
            }
            // A five-day form drops the template's sixth weekday row at #$05.
            if (yuils.Length == 5)
            {
                axHwpCtrl1.MoveToField("#$05");
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                axHwpCtrl1.Run("TableDeleteRow");
            }
            string[] yuil_marks = new string[6] { "(월)", "(화)", "(수)", "(목)", "(금)", "(토)" };
            // The date headers from #$00 onward show getdd2 of the date above the weekday mark. A
            // weekday with no year_table row keeps the template text.
            for (int i = 0; i < yuils.Length; i++)
            {
                string fd = "#$0" + i;
                axHwpCtrl1.MoveToField(fd);
                if (list_adate[i] != "")
                {
                    axHwpCtrl1.PutFieldText(fd, getdd2(list_adate[i]) + "\r\n" + yuil_marks[i]);
                }
            }
            // haa and haa1 are form-level lists, cleared here and refilled while the form is
            // built; the height fitting at the end grows the fields they name. haa1 starts with
            // the header field 0_0.
            haa1.Clear();
            haa.Clear();
            haa1.Add("0_0");
            List<string> stringbox = new List<string>();
            List<string> stringboxed = new List<string>();
            // my_weekset entry 0 is the title for ##02. An entry 1 of "1" sets the wbg picture
            // from the folder named by the login user in usd.ini as the background of ##00. An
            // entry 2 other than "0" puts imd\\wbg plus that value behind ##02. A short list or a
            // failing picture insert is swallowed by the catch.
            string[] my_weekset = ((!yangsicmy) ? inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split('ロ') : inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split('ロ'));
            if (hederyn)
            {
                if (my_weekset.Length >= 1)
                {
                    axHwpCtrl1.PutFieldText("##02", my_weekset[0]);
                }
                try
                {
                    string filename = "";
                    if (my_weekset[1] == "1")
                    {
                        filename = inicls.IniControl.getIni(".\\usd.ini", "login", "user") + "\\wbg";
                        axHwpCtrl1.MoveToField("##00");
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.InsertBackgroundPicture("SelectedCell", filename);
                    }
                    if (my_weekset[2] != "0")
                    {
                        filename = "imd\\wbg" + my_weekset[2];
                        axHwpCtrl1.MoveToField("##02");
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.InsertBackgroundPicture("SelectedCell", filename);
                    }
                }
                catch
                {
                }
            }
            // With check1 on and hederyn set, the sign-off labels can be customised. gul is a
            // label list separated by 'ロ' and gulm is the count, 4 by default. The labels are only
            // written when one of the first maxgul labels differs from the defaults.
            if (junbimulcmy)
            {
                if (hederyn)
                {
                    string[] gul_def = new string[4] { "담 임", "부 장", "교 감", "교 장" };
                    string[] gul_set = new string[4] { "담 임", "부 장", "교 감", "교 장" };
                    string gul_ini = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "gul");
                    if (gul_ini != "error")
                    {
                        gul_set = gul_ini.Split('ロ');
                    }
                    gul_ini = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "gulm");
                    int maxgul = 4;
                    if (gul_ini != "error")
                    {
                        try
                        {
                            maxgul = int.Parse(gul_ini);
                        }
                        catch
                        {
                        }
                    }
                    bool gul_changed = false;
                    // Compares only the first maxgul labels. The gul and gulm settings must give at
                    // least maxgul labels, and maxgul must not exceed 4.
                    for (int i = 0; i < maxgul; i++)
                    {
                        if (gul_def[i] != gul_set[i])
                        {
                            gul_changed = true;
                            break;
                        }
                    }
                    if (gul_changed)
                    {
                        for (int i = 0; i < maxgul; i++)
                        {
                            axHwpCtrl1.PutFieldText("##g" + i, gul_set[i]);
                        }
                    }
                    // For three labels, the ##g3 line is deleted and ##g2 is merged with the cell
                    // to its right in both label rows. For two labels, ##g2 and ##g3 are deleted
                    // and ##g1 is merged with the two cells to its right. Both rows are then set
                    // to equal cell widths.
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
            else if (axHwpCtrl1.MoveToField("##g0"))
            {
                axHwpCtrl1.Run("SelectCtrlFront");
                axHwpCtrl1.Run("Delete");
                axHwpCtrl1.MoveToField("##00");
                axHwpCtrl1.Run("MoveLeft");
                axHwpCtrl1.Run("ParagraphShapeAlignLeft");
                axHwpCtrl1.MoveToField("##01");
                axHwpCtrl1.Run("TableCellBlock");
                for (int i = 0; i < 22; i++)
                {
                    axHwpCtrl1.Run("TableResizeRight");
                }
            }
            inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
            // The school name uses ahak2 and falls back to ahak when ahak2 reads as "error".
            string ahak = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
            if (ahak == "error")
            {
                ahak = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
            }
            if (aban == "")
            {
                aban = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aban");
            }
            // The footer line is built from up to four parts, each with a trailing space, and then
            // trimmed; with all four on it reads like "{ahak}초등학교 3학년 2반 담임 {aname}". When all are
            // off, a single space is written instead of empty text, and ##10 gets the period text.
            string ntxt = "";
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6") == "1")
            {
                ntxt = ahak + "초등학교 ";
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6a") == "1")
            {
                ntxt = ntxt + syear + "학년 ";
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6b") == "1")
            {
                ntxt = ntxt + aban + "반 ";
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check_name") == "1")
            {
                ntxt = ntxt + "담임 " + inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aname");
            }
            ntxt = ntxt.Trim();
            if (ntxt == "")
            {
                ntxt = " ";
            }
            axHwpCtrl1.PutFieldText("##10", gigan);
            axHwpCtrl1.PutFieldText("##11", ntxt);
            if (stringbox != null && stringbox.Count > 0)
            {
                HWPCONTROLLib.DHwpAction act = (HWPCONTROLLib.DHwpAction)axHwpCtrl1.CreateAction("AllReplace");
                HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)act.CreateSet();
                for (int i = 0; i < stringbox.Count; i++)
                {
                    pset.SetItem("FindString", stringbox[i]);
                    pset.SetItem("ReplaceString", stringboxed[i]);
                    pset.SetItem("Direction", 2);
                    pset.SetItem("IgnoreMessage", 1);
                    act.Execute(pset);
                }
            }
            List<string> junbi_hang = new List<string>();
            List<string> junbi_nae = new List<string>();
            List<string> junbi_bang = new List<string>();
            // Supply rows for the week and term, ordered by yuil. Rows are matched to weekdays by
            // position, so the first row fills weekday 0, and a day past the end of the result
            // gets an empty cell. hakgi is bound to the ? placeholder by position, since OleDb
            // does not use parameter names.
            sselect2 = "Select naeyoung, hang, bang From junbimul where aweekt= " + weekt + " and hakgi = ? order by yuil";
            comd = new OleDbCommand(sselect2, Conny);
            comd.Parameters.AddWithValue("@hakgi", hakgi);
            odr = comd.ExecuteReader();
            while (odr.Read())
            {
                junbi_nae.Add(odr[0].ToString());
                junbi_hang.Add(odr[1].ToString());
                junbi_bang.Add(odr[2].ToString());
            }
            odr.Close();
            string macroField = "##j_";
            // With check2 on, the ##j_ fields that exist in the template get each day's naeyoung
            // text, matched by position.
            if (junbimulbcmy)
            {
                for (int i = 0; i < yuils.Length; i++)
                {
                    string fd = macroField + i;
                    if (axHwpCtrl1.FieldExist(fd))
                    {
                        axHwpCtrl1.MoveToField(fd);
                        // A weekday without a supplies row gets an empty cell.
                        axHwpCtrl1.PutFieldText(fd, i < junbi_nae.Count ? junbi_nae[i] : "");
                    }
                }
            }
            // With check8 on, #$g2 is split into one column per weekday and two rows. The first
            // row is named ##b_y0 onward, with each weekday followed by 요일; the second row is
            // named ##b_0 onward, with the bang text. ##b_0 joins haa1 so the first fitting pass
            // can grow it. With check8 off, the row is deleted.
            macroField = "#$0s2";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (junbimulb)
                {
                    axHwpCtrl1.MoveToField("#$g2");
                    seperate_col_row(yuils.Length, 2, axHwpCtrl1);
                    axHwpCtrl1.MoveToField(macroField);
                    for (int i = 0; i < yuils.Length; i++)
                    {
                        axHwpCtrl1.Run("TableRightCell");
                        string fd = "##b_y" + i;
                        axHwpCtrl1.SetCurFieldName(fd);
                        axHwpCtrl1.PutFieldText(fd, yuils[i] + "요일");
                    }
                    axHwpCtrl1.MoveToField("##b_y0");
                    axHwpCtrl1.Run("TableLowerCell");
                    for (int i = 0; i < yuils.Length; i++)
                    {
                        if (i != 0)
                        {
                            axHwpCtrl1.Run("TableRightCell");
                        }
                        string fd = "##b_" + i;
                        axHwpCtrl1.SetCurFieldName(fd);
                        axHwpCtrl1.PutFieldText(fd, i < junbi_bang.Count ? junbi_bang[i] : "");
                    }
                    haa1.Add("##b_0");
                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            // The #$0s3 row stays whenever check3 is on, even when get_gajungtongsin returns
            // empty, and it joins both fitting lists.
            macroField = "#$0s3";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (junbimulw)
                {
                    string gajungtongsin = get_gajungtongsin(hakgi, weekt, Conny);
                    if (gajungtongsin != "")
                    {
                        axHwpCtrl1.PutFieldText("#$g3", gajungtongsin);
                    }
                    haa1.Add(macroField);
                    haa.Add(macroField);
                }
                else
                {
                    axHwpCtrl1.MoveToField(macroField);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            // get_suhnae2 gets the suh_nae text together with the font size of #$g4. An empty
            // result deletes the row instead of leaving it blank. The filled cell to the right of
            // the row head is named #$0s41.
            macroField = "#$0s4";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (junbimuls)
                {
                    string suhnae = "";
                    suhnae = get_suhnae2(gsg.suh_nae(weekt, dbpath), get_fieldfont_size("#$g4", axHwpCtrl1));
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
            // Same pattern for events: get_week_hangsa uses st2_1, the term-1 start, with sm_md.
            // An empty result or the option being off deletes the row, and a filled cell is named
            // #$0s71.
            macroField = "#$0s7";
            if (axHwpCtrl1.FieldExist(macroField))
            {
                if (hangsa_view)
                {
                    string hangsa = get_week_hangsa(syear, hakgi, st2_1, weekt, Connsmmd);
                    if (hangsa != "")
                    {
                        axHwpCtrl1.MoveToField(macroField);
                        axHwpCtrl1.Run("TableRightCell");
                        string fd = macroField + "1";
                        axHwpCtrl1.SetCurFieldName(fd);
                        axHwpCtrl1.PutFieldText(fd, hangsa);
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
            set_sisu_table(jimdm, syear, hederyn, hakgi, gsg, weekt, dbpath, Conny);
            macroField = "##2_";
            for (int i = 0; i < yuils.Length; i++)
            {
                try
                {
                    // Each weekday's ailsu decides how its cells are filled. Lesson days (1, 4, 5,
                    // 11) fall through to row filling. Other known types have the whole day block
                    // merged into one WhiteSmoke cell with a label, and any other value leaves the
                    // day untouched. A failure anywhere in one day shows a message, and the loop
                    // moves on to the next day.
                    string ailsu = list_ailsu[i];
                    if (!(ailsu == "1") && !(ailsu == "4") && !(ailsu == "5") && !(ailsu == "11"))
                    {
                        if (ailsu == "0" || ailsu == "3" || ailsu == "7" || ailsu == "31" || ailsu == "50")
                        {
                            // The merge starts at ##2_i0 and extends three cells right (four with
                            // the unit column) and two rows down, covering the day's three
                            // template rows. Only lesson days are split by seperate_row, so a
                            // closure day always has exactly those rows. The field also joins haa
                            // so fitting can grow it.
                            string day_fd = macroField + i + "0";
                            haa.Add(day_fd);
                            axHwpCtrl1.MoveToField(day_fd);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            if (junbimulc)
                            {
                                axHwpCtrl1.Run("TableRightCell");
                            }
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            set_field_backcolor("", System.Drawing.Color.WhiteSmoke, 0, axHwpCtrl1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            font_set_cellhap();
                            string keystr = "휴업일";
                            // Type 7 always shows 토요휴업일. Types 0, 3, 31 and 50 take the name that
                            // get_hhname finds for the date in sm_md.
                            if (ailsu == "7")
                            {
                                keystr = "토요휴업일";
                            }
                            else
                            {
                                keystr = get_hhname(list_adate[i], Connsmmd);
                            }
                            axHwpCtrl1.PutFieldText(day_fd, spaced_text(keystr));
                        }
                        else if (ailsu == "6")
                        {
                            string day_fd = macroField + i + "0";
                            haa.Add(day_fd);
                            axHwpCtrl1.MoveToField(day_fd);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            if (junbimulc)
                            {
                                axHwpCtrl1.Run("TableRightCell");
                            }
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            set_field_backcolor("", System.Drawing.Color.WhiteSmoke, 0, axHwpCtrl1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            font_set_cellhap();
                            string keystr = "행사일";
                            // The label comes from get_hhname for the date.
                            keystr = get_hhname(list_adate[i], Connsmmd);
                            axHwpCtrl1.PutFieldText(day_fd, spaced_text(keystr));
                        }
                        else if (ailsu == "9" || ailsu == "19")
                        {
                            string day_fd = macroField + i + "0";
                            haa.Add(day_fd);
                            axHwpCtrl1.MoveToField(day_fd);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            if (junbimulc)
                            {
                                axHwpCtrl1.Run("TableRightCell");
                            }
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            set_field_backcolor("", System.Drawing.Color.WhiteSmoke, 0, axHwpCtrl1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            font_set_cellhap();
                            // Type 19 shows 학년말방학. For type 9, the day's anow decides: above
                            // summer_bang_last_anow it is 겨울방학, otherwise 여름방학 stays. With a
                            // cutoff of 95, anow 130 gives 겨울방학 and 40 gives 여름방학. A cutoff still
                            // at 0 makes every positive anow 겨울방학, and an anow that does not parse
                            // gives 방학.
                            string keystr = "여름방학";
                            try
                            {
                                if (ailsu == "19")
                                {
                                    keystr = "학년말방학";
                                }
                                else if (int.Parse(list_anow[i]) > summer_bang_last_anow)
                                {
                                    keystr = "겨울방학";
                                }
                            }
                            catch
                            {
                                keystr = "방학";
                            }
                            axHwpCtrl1.PutFieldText(day_fd, spaced_text(keystr));
                        }
                        else if (ailsu == "")
                        {
                            // A weekday with no year_table row (empty ailsu) is merged the same
                            // way and filled with a single space.
                            string day_fd = macroField + i + "0";
                            haa.Add(day_fd);
                            axHwpCtrl1.MoveToField(day_fd);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            if (junbimulc)
                            {
                                axHwpCtrl1.Run("TableRightCell");
                            }
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            set_field_backcolor("", System.Drawing.Color.WhiteSmoke, 0, axHwpCtrl1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            font_set_cellhap();
                            axHwpCtrl1.PutFieldText(day_fd, " ");
                        }
                        continue;
                    }
                    // With morning activity on, the first row of the day holds that activity, so
                    // it needs one row more than the lesson count. When the total is over 3, the
                    // template's third row is renamed out of the way and the second row is split
                    // into row_count - 2 rows. For example, 5 lessons plus the morning row gives 6
                    // rows: row 1 plus 5 from the split.
                    int row_count = subjl[i].Count;
                    if (junbimulm)
                    {
                        row_count++;
                    }
                    if (row_count > 3)
                    {
                        // All four third-row fields get the same throwaway name, so ##2_i2 and its
                        // n, c and p variants no longer point at the template's third row. The
                        // row-filling loop names its cells itself with SetCurFieldName.
                        string row3_fd = "##2_" + i + "2";
                        axHwpCtrl1.RenameField(row3_fd, "@#$345");
                        axHwpCtrl1.RenameField(row3_fd + "n", "@#$345");
                        axHwpCtrl1.RenameField(row3_fd + "c", "@#$345");
                        axHwpCtrl1.RenameField(row3_fd + "p", "@#$345");
                        string row2_fd = "##2_" + i + "1";
                        axHwpCtrl1.MoveToField(row2_fd);
                        // The whole second row, from the subject cell across to the page cell, is
                        // selected before seperate_row splits it.
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.Run("TableRightCell");
                        if (junbimulc)
                        {
                            axHwpCtrl1.Run("TableRightCell");
                        }
                        seperate_row(row_count - 2);
                    }
                    string fd = macroField + i + "0";
                    axHwpCtrl1.MoveToField(fd);
                    int shift = 0;
                    if (junbimulm)
                    {
                        // The morning row shows 아침활동 at size 7, with that day's hang text from the
                        // supplies query. With the unit column on, its nd and n cells are merged
                        // so the text spans both.
                        axHwpCtrl1.PutFieldText(fd, "아침활동");
                        set_fieldsell_fontsize(fd, 700, oneime: false, axHwpCtrl1);
                        axHwpCtrl1.PutFieldText(fd + "n", i < junbi_hang.Count ? junbi_hang[i] : "");
                        shift++;
                        if (junbimulc)
                        {
                            axHwpCtrl1.MoveToField(fd + "n");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            axHwpCtrl1.MoveToField(fd);
                        }
                        axHwpCtrl1.Run("TableLowerCell");
                    }
                    for (int j = 0; j < subjl[i].Count; j++)
                    {
                        // shift moves lesson rows down by one when the morning-activity row takes
                        // slot 0, so field indexes stay in line with the table rows.
                        fd = macroField + i + (j + shift);
                        haa.Add(fd);
                        haa1.Add(fd);
                        // The subject cell shows subj_shortname. In grades 1 and 2, the subjects
                        // 바, 슬, 즐 and 통 take ch_tong2 of the page text instead.
                        // conv_hakja_subjname then converts the result for grade and mode 3.
                        string value = subj_shortname(subjl[i][j]);
                        if ((syear == "1" || syear == "2") && (subjl[i][j] == "바" || subjl[i][j] == "슬" || subjl[i][j] == "즐" || subjl[i][j] == "통"))
                        {
                            value = ch_tong2(pages[i][j], subjl[i][j]);
                        }
                        // The cursor walks right from the subject cell through unit (only with the
                        // unit column), content, count and page, naming each cell as it goes. It
                        // then goes back to the subject cell and steps down one row for the next
                        // lesson, so new cells made by seperate_row get their names here.
                        axHwpCtrl1.SetCurFieldName(fd);
                        axHwpCtrl1.PutFieldText(fd, conv_hakja_subjname(value, syear, 3));
                        if (junbimulc)
                        {
                            // The content text is split on 'ノ' into unit and content. For "U ノ C",
                            // the unit cell gets "U" and the content cell gets weekc + "C". For
                            // "◈X ノ", the content cell gets weekc + "X". Text with no 'ノ' leaves
                            // both cells empty.
                            string[] dan_nae = new string[2] { "", "" };
                            string[] nae_split = undrs[i][j].Split('ノ');
                            if (nae_split.Length >= 2)
                            {
                                dan_nae[0] = nae_split[0].Trim();
                                dan_nae[1] = ((!(nae_split[1] != "")) ? (weekc + nae_split[0].Trim().TrimStart('◈')) : (weekc + nae_split[1].Trim()));
                            }
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(fd + "nd");
                            axHwpCtrl1.PutFieldText(fd + "nd", dan_nae[0]);
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(fd + "n");
                            axHwpCtrl1.PutFieldText(fd + "n", dan_nae[1]);
                        }
                        else
                        {
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(fd + "n");
                            axHwpCtrl1.PutFieldText(fd + "n", undrs[i][j]);
                        }
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName(fd + "c");
                        axHwpCtrl1.PutFieldText(fd + "c", chasis[i][j]);
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName(fd + "p");
                        axHwpCtrl1.PutFieldText(fd + "p", pages[i][j]);
                        axHwpCtrl1.MoveToField(fd);
                        axHwpCtrl1.Run("TableLowerCell");
                    }
                }
                catch
                {
                    MessageBox.Show("진도표 데이터 에러 발생");
                }
            }
            // Keys become field names by adding them after ##2_. For example, key "21" shades
            // ##2_21n, and also ##2_21nd when the unit column is on. Shading runs after all text
            // is in place.
            if (byungjul_view && tt_adj.Count > 0)
            {
                foreach (string cell in tt_adj)
                {
                    string field = "##2_" + cell + "n";
                    axHwpCtrl1.MoveToField(field);
                    set_field_backcolor("", System.Drawing.Color.PeachPuff, 0, axHwpCtrl1);
                    if (junbimulc)
                    {
                        field = "##2_" + cell + "nd";
                        axHwpCtrl1.MoveToField(field);
                        set_field_backcolor("", System.Drawing.Color.PeachPuff, 0, axHwpCtrl1);
                    }
                }
            }
            if (tt_dd.Count > 0)
            {
                foreach (string cell in tt_dd)
                {
                    string field = "##2_" + cell + "n";
                    axHwpCtrl1.MoveToField(field);
                    // tt_dd shading passes this integer color value directly instead of a named
                    // color.
                    set_field_backcolor("", 13368830, 0, axHwpCtrl1);
                    if (junbimulc)
                    {
                        field = "##2_" + cell + "nd";
                        axHwpCtrl1.MoveToField(field);
                        set_field_backcolor("", 13368830, 0, axHwpCtrl1);
                    }
                }
            }
            if (hangsa_color && tt_green.Count > 0)
            {
                foreach (string cell in tt_green)
                {
                    string field = "##2_" + cell + "n";
                    axHwpCtrl1.MoveToField(field);
                    set_field_backcolor("", System.Drawing.Color.LightCyan, 0, axHwpCtrl1);
                    if (junbimulc)
                    {
                        field = "##2_" + cell + "nd";
                        axHwpCtrl1.MoveToField(field);
                        set_field_backcolor("", System.Drawing.Color.LightCyan, 0, axHwpCtrl1);
                    }
                }
            }
            // Height fitting only runs when the result is one page. Each pass grows every listed
            // row by one TableResizeDown, for adj_max passes: passes 0 and 5 use haa1, and the
            // others use haa.
            if (adjust_height)
            {
                int steps = 0;
                int pageCount = axHwpCtrl1.PageCount;
                if (pageCount == 1)
                {
                    List<string> grown = new List<string>();
                    bool stop_fit = false;
                    for (int pass = 0; pass < adj_max && !stop_fit; pass++)
                    {
                        List<string> pass_fields = haa1;
                        if (pass >= 1 && pass != 5)
                        {
                            pass_fields = haa;
                        }
                        for (int k = 0; k < pass_fields.Count; k++)
                        {
                            string fd = pass_fields[k];
                            grown.Add(fd);
                            axHwpCtrl1.MoveToField(fd);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableResizeDown");
                            // When a step adds a page, grown rows are shrunk from the latest
                            // backward. Each shrink after which the page count is back to normal
                            // counts, and after four such shrinks fitting stops for good. grown
                            // keeps every field grown so far across passes, duplicates included.
                            // If the walk ends with fewer than four counted shrinks, fitting goes
                            // on with the next field.
                            if (axHwpCtrl1.PageCount != pageCount)
                            {
                                int shrunk = 0;
                                for (int q = grown.Count - 1; q >= 0; q--)
                                {
                                    axHwpCtrl1.MoveToField(grown[q]);
                                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl1.Run("TableResizeUp");
                                    if (axHwpCtrl1.PageCount != pageCount)
                                    {
                                        continue;
                                    }
                                    shrunk++;
                                    if (shrunk >= 4)
                                    {
                                        stop_fit = true;
                                        break;
                                    }
                                }
                                if (stop_fit)
                                {
                                    break;
                                }
                            }
                            // A dot is added to the progress text after each step. graphics is
                            // non-null here because it was created under the same edit_filename
                            // check.
                            if (progress_text != "" && edit_filename == "")
                            {
                                progress_text += ".";
                                panel_progress.Refresh();
                                graphics.DrawString(progress_text, Font, System.Drawing.Brushes.Black, 5f, 8f);
                            }
                            steps++;
                        }
                    }
                }
                else
                {
                    // When the result is already more than one page, the bottom margin and footer
                    // are reduced instead, with ApplyTo 3. If that is not enough, the top margin
                    // and header are reduced too. page_margin_edit records that the margins were
                    // changed.
                    HWPCONTROLLib.DHwpAction act = (HWPCONTROLLib.DHwpAction)axHwpCtrl1.CreateAction("PageSetup");
                    HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)act.CreateSet();
                    act.GetDefault(pset);
                    pset.SetItem("ApplyTo", 3);
                    HWPCONTROLLib.DHwpParameterSet pagedef = (HWPCONTROLLib.DHwpParameterSet)pset.CreateItemSet("PageDef", "PageDef");
                    pagedef.SetItem("BottomMargin", 500);
                    pagedef.SetItem("FooterLen", 0);
                    act.Execute(pset);
                    if (axHwpCtrl1.PageCount > 1)
                    {
                        pagedef.SetItem("TopMargin", 1000);
                        pagedef.SetItem("HeaderLen", 0);
                        act.Execute(pset);
                    }
                    page_margin_edit = true;
                }
            }
            if (graphics != null)
            {
                graphics.Dispose();
            }
            // The cursor is left on the title field before saving. An empty savefilename leaves
            // the document open in the control without saving it.
            axHwpCtrl1.MoveToField("##02");
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
