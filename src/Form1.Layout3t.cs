/*
 * Builds one weekly lesson sheet from Access data inside an HWP document template, then saves it
 * when a file name is given. The first weektable3t overload opens three Jet connections and passes
 * them to the second overload, which works in stages. It reads on/off flags from ini files, reads
 * each day's date and lessons from year_table, and looks up each lesson's text in the sj database.
 * It then sorts the lessons into per-subject rows and opens a numbered copy of the template, whose
 * named fields it fills, splits, merges, deletes, restyles and colours. The sorted rows, the
 * per-subject counts and the haa/haa1 field lists built while filling drive the later writing and
 * height-fitting steps, so they must stay in step with each other.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HWPCONTROLLib;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Opens the year_table, sm_md and sj&lt;hakgi&gt; databases under dbpath and runs the
        /// connection-taking overload on them; returns at once when sm_md.mdb is missing. dbpath is
        /// joined straight to the file names, so it must end with its own separator: dbpath
        /// "data\\" with hakgi "2" opens data\\sj2.mdb.
        /// </summary>
        public void weektable3t(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy)
        {
            if (!File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            // The sj database file name carries hakgi, so each hakgi value reads its own file.
            string connstr_sj = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb";
            string connstr_y = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb";
            string connstr_smmd = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb";
            OleDbConnection Conny = new OleDbConnection(connstr_y);
            OleDbConnection Connsmmd = new OleDbConnection(connstr_smmd);
            OleDbConnection Connsj = new OleDbConnection(connstr_sj);
            try
            {
                Conny.Open();
                Connsmmd.Open();
                Connsj.Open();
                weektable3t(syear, aban, hakgi, weekt, gigan, adjust_height, dbpath, savefilename, yangsicmy, Connsj, Conny, Connsmmd);
            }
            finally
            {
                // The closes also run when an Open or the overload throws, so no connection is
                // left open.
                Connsj.Close();
                Conny.Close();
                Connsmmd.Close();
            }
        }

        /// <summary>
        /// Fills the template using connections that the caller opens and closes; this overload
        /// never opens or closes them. The sm_md.mdb check is repeated here because this overload
        /// can be called directly. It also returns early when no free work copy can be made in
        /// bin2.
        /// </summary>
        public void weektable3t(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy, OleDbConnection Connsj, OleDbConnection Conny, OleDbConnection Connsmmd)
        {
            if (!File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // applyset_yangsic's result decides whether the per-group style, colour, title and
            // picture settings are applied later. yangsicmy also decides which weektable.ini those
            // settings are read from.
            bool useYangsic = applyset_yangsic(dbpath, yangsicmy);
            g_siilsu_get.Form1 siilsu = new dravalio.schoolmaster.g_siilsu_get.Form1(1);
            int.Parse(weekt);
            if (hakgi == "2")
            {
                // st2num1 is a form field that is filled only while it still holds -1, so later
                // calls with hakgi "2" reuse the stored value instead of calling banghak2st1
                // again.
                if (st2num1 == -1)
                {
                    st2num1 = siilsu.banghak2st1(Connsmmd);
                }
            }
            // Progress text is drawn straight onto panel_progress only when edit_filename is
            // empty; otherwise graphics stays null. The height-fitting loop checks the same
            // condition before it draws.
            Graphics graphics = null;
            if (edit_filename == "")
            {
                graphics = panel_progress.CreateGraphics();
            }
            string templateName = "weektable3t";
            try
            {
                // smm.ini jugan check2 = "1" keeps weektable3t, and any other value selects
                // weektable3ta. If reading the ini throws, the initial weektable3t is kept.
                if (IniControl.getIni(".\\smm.ini", "jugan", "check2") == "1")
                {
                    templateName = "weektable3t";
                }
                else
                {
                    templateName = "weektable3ta";
                }
            }
            catch
            {
            }
            string message = "주간학습";
            // The default output name, built from syear, aban and gigan, is set only when
            // savefilename_many is empty, so a batch name set elsewhere is left alone.
            if (savefilename_many == "")
            {
                savefilenameonly = "주간학습_" + syear + "학년_" + aban + "반_" + gigan;
            }
            progressBar1.Value = 0;
            panel_progress.Visible = true;
            // week_now and week_all are form fields shown as "(now/all)" in the progress text,
            // e.g. "(2/5)" while the second of five weeks is built.
            message = "《 " + message + " 》양식3을 작성하고 있습니다. (" + week_now.ToString() + "/" + week_all.ToString() + ")";
            if (graphics != null)
            {
                graphics.DrawString(message, Font, Brushes.Black, 5f, 8f);
            }
            // An empty syear is read from the usd.ini under dbpath (login ayear). It must be known
            // before the subject order, the event filter and the header are built below.
            if (syear == "")
            {
                syear = IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "ayear");
            }
            string bsj = IniControl.getIni(".\\smm.ini", "jugan", "bsj");
            // When the template is missing from hdb, a copy is taken from hdb2 first, so later
            // runs find it in hdb.
            string templatePath = "hdb\\" + templateName;
            if (!File.Exists(Path.GetFullPath(templatePath)))
            {
                File.Copy("hdb2\\" + templateName, templatePath, overwrite: true);
            }
            string[] days = new string[5] { "월", "화", "수", "목", "금" };
            // weektable.ini toyoil = "6" adds a sixth day name and leaves gigan as passed.
            // Otherwise fix_gigan rewrites gigan from weekt and year_table data.
            if (IniControl.getIni(".\\weektable.ini", "weektable", "toyoil") == "6")
            {
                days = new string[6] { "월", "화", "수", "목", "금", "토" };
            }
            else
            {
                gigan = fix_gigan(gigan, weekt, Conny);
            }
            // dates and dayKinds get one entry per day name. Each per-day array holds six lists,
            // one slot per possible day. For a given day d, the sgno, subject, kind, content,
            // page, lesson and mark lists are all kept the same length, so index l names the same
            // lesson in every one of them.
            List<string> dates = new List<string>();
            List<string> dayKinds = new List<string>();
            List<string>[] sgnoLists = new List<string>[6] { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            List<string>[] subjLists = new List<string>[6] { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            List<string>[] kindLists = new List<string>[6] { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            List<string>[] contentLists = new List<string>[6] { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            List<string>[] pageLists = new List<string>[6] { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            List<string>[] lessonLists = new List<string>[6] { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            List<string>[] markLists = new List<string>[6] { new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            // Most display flags below are read inside their own try block, so a failing read
            // leaves that flag at its starting value. showEvents alone starts true and is cleared
            // when viewhangsa is anything other than "1".
            bool showUnit = false;
            string bigop = "0";
            bool showSpT = false;
            bool showPrep = false;
            bool showHomeNotice = false;
            bool showSuh = false;
            bool jujaeColor = false;
            bool useSignBox = false;
            bool showSisu = false;
            string sungchiMode = "";
            bool showEvents = true;
            List<string> subjects = new List<string>(12);
            bool hangsaColor = false;
            List<string> jundamColors = new List<string>();
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check4") == "1")
                {
                    showSisu = true;
                }
            }
            catch
            {
            }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check1") == "1")
                {
                    useSignBox = true;
                }
            }
            catch
            {
            }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "jujaetong") == "1")
                {
                    jujaeColor = true;
                }
            }
            catch
            {
            }
            OleDbDataReader reader = null;
            try
            {
                // jundam_color_nn is a comma list of raw subject names; empty items from doubled
                // or trailing commas are dropped. Rows whose raw subject is in this list get a
                // fixed background colour when the cells are filled.
                if (IniControl.getIni(".\\smm.ini", "jugan", "jundam_color") == "1")
                {
                    foreach (string color in IniControl.getIni(".\\smm.ini", "jugan", "jundam_color_nn").Split(','))
                    {
                        if (color != "")
                        {
                            jundamColors.Add(color);
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "hangsa_color") == "1")
                {
                    hangsaColor = true;
                }
            }
            catch
            {
            }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "suhview") == "1")
                {
                    showSuh = true;
                }
            }
            catch
            {
            }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check3") == "1")
                {
                    showHomeNotice = true;
                }
            }
            catch
            {
            }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check8") == "1")
                {
                    showPrep = true;
                }
            }
            catch
            {
            }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "check9") == "1")
                {
                    showSpT = true;
                }
            }
            catch
            {
            }
            try
            {
                if (IniControl.getIni(".\\smm.ini", "jugan", "viewhangsa") != "1")
                {
                    showEvents = false;
                }
            }
            catch
            {
            }
            // check5 turns on the unit column. The unit is then prefixed to each lesson text, and
            // the template's content column is split into a unit column and a text column.
            if (IniControl.getIni(".\\smm.ini", "jugan", "check5") == "1")
            {
                showUnit = true;
            }
            try
            {
                // sett.ini bigop sets where stjun goes around the unit name for non-hang lessons:
                // "1" puts it before, "2" after, and any other value leaves it out. getIni's
                // "error" result is read as "0".
                bigop = IniControl.getIni(".\\sett.ini", "set", "bigop");
                if (bigop == "error")
                {
                    bigop = "0";
                }
            }
            catch
            {
            }
            // sungchiMode stays empty (off) unless viewsungchi is "1". It is then "1", or "2" when
            // printhml.ini sungchicode is also "1", and it is passed to get_sungchi_view for every
            // lesson.
            if (IniControl.getIni(".\\smm.ini", "jugan", "viewsungchi") == "1")
            {
                sungchiMode = "1";
                if (IniControl.getIni(".\\printhml.ini", "set", "sungchicode") == "1")
                {
                    sungchiMode = "2";
                }
            }
            // hangsa_jujaeyonghap_setting runs on the sj connection before any lesson is read, and
            // only when jujaetong colouring is on.
            if (jujaeColor)
            {
                siilsu.hangsa_jujaeyonghap_setting(Connsj);
            }
            // The time_table rows with u1 '2' and u1 '1' each hold an st2 split value: the first
            // for year_table ano, the second for huhangsa huno. Each query reads only the first
            // returned row.
            OleDbCommand lessonSplitCommand = new OleDbCommand("Select st2 From time_table Where u1 = '2'", Conny);
            reader = lessonSplitCommand.ExecuteReader();
            reader.Read();
            string lessonSplit = reader[0].ToString();
            reader.Close();
            OleDbCommand eventSplitCommand = new OleDbCommand("Select st2 From time_table Where u1 = '1'", Conny);
            reader = eventSplitCommand.ExecuteReader();
            reader.Read();
            string eventSplit = reader[0].ToString();
            reader.Close();
            // The split value is pasted into the SQL as text. For lessonSplit "100", hakgi "1"
            // gives " and ano < 100" and hakgi "2" gives " and ano >= 100". Any hakgi other than
            // "2" gets the lower range.
            string anoFilter = " and ano < " + lessonSplit;
            if (hakgi == "2")
            {
                anoFilter = " and ano >= " + lessonSplit;
            }
            // An empty split value does not split the terms.
            if (lessonSplit == "")
            {
                anoFilter = "";
            }
            // For each day name, only the first year_table row for this week and day (lowest ano)
            // supplies the date and ailsu. A day with no row gets "" for both, so dates and
            // dayKinds stay aligned with days.
            foreach (string day in days)
            {
                OleDbCommand dayCommand = new OleDbCommand("Select adate, ailsu From year_table Where aweekt = ? and aday = ?" + anoFilter + " order by ano", Conny);
                dayCommand.Parameters.AddWithValue("?", weekt);
                dayCommand.Parameters.AddWithValue("?", day);
                reader = dayCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    dates.Add(reader[0].ToString());
                    dayKinds.Add(reader[1].ToString());
                }
                else
                {
                    dates.Add("");
                    dayKinds.Add("");
                }
                reader.Close();
            }
            for (int d = 0; d < dates.Count; d++)
            {
                // Only kinds 1, 5, 4 and 11 are taken as lessons. Rows with no subject are skipped,
                // so each day's sgno, subject and kind lists stay parallel.
                OleDbCommand lessonCommand = new OleDbCommand("Select anow, asubj, ailsu From year_table Where adate = ? and ailsu in ('1', '5', '4', '11')" + anoFilter + " order by ano", Conny);
                lessonCommand.Parameters.AddWithValue("?", dates[d]);
                reader = lessonCommand.ExecuteReader();
                while (reader.Read())
                {
                    string subj = reader[1].ToString();
                    string kind = reader[2].ToString();
                    if (!(subj == ""))
                    {
                        sgnoLists[d].Add(reader[0].ToString());
                        subjLists[d].Add(subj);
                        kindLists[d].Add(kind);
                        // subj_groupname is checked with IndexOf before Add, so each group name
                        // enters subjects only once, in first-seen order.
                        if (subjects.IndexOf(subj_groupname(subj)) == -1)
                        {
                            subjects.Add(subj_groupname(subj));
                        }
                    }
                }
                reader.Close();
            }
            bool fixYunchasi = false;
            // printhml.ini yunchasifix = "1" turns on text conversion. The conversion uses a
            // yunchasi set that is built once for all distinct tables among this week's lessons.
            if (IniControl.getIni(".\\printhml.ini", "set", "yunchasifix") == "1")
            {
                fixYunchasi = true;
            }
            List<string>[] yunchasiSet = null;
            if (fixYunchasi)
            {
                // Builds a comma list of the distinct, non-empty fixsj_subj tables across all
                // days. Lessons mapping to T1, T2, T1 give "T1,T2,", and TrimEnd turns that into
                // "T1,T2".
                string subjTables = "";
                List<string> usedTables = new List<string>();
                for (int d = 0; d < subjLists.Length; d++)
                {
                    foreach (string subj in subjLists[d])
                    {
                        string table = fixsj_subj(subj);
                        if (table != "" && !usedTables.Contains(table))
                        {
                            usedTables.Add(table);
                            subjTables = subjTables + table + ",";
                        }
                    }
                }
                // The simple_hy form is created only to call get_yunchasiset and is disposed
                // straight after. yunchasiSet stays null when the fix is off, and it is passed on
                // only while fixYunchasi is true.
                dravalio.schoolmaster.simple_hy.Form1 yunchasiForm = new dravalio.schoolmaster.simple_hy.Form1(1);
                yunchasiSet = yunchasiForm.get_yunchasiset(subjTables.TrimEnd(','), Connsj);
                yunchasiForm.Dispose();
            }
            // Looks up the text, pages, lesson numbers and mark for every lesson of every day.
            // Kind "4" lessons read the 행 table; all others read the table that fixsj_subj gives
            // for the subject. Only the first matching row is used (break), and found triggers a
            // placeholder, so each lesson adds exactly one item to each of the four per-day lists.
            for (int d = 0; d < days.Length; d++)
            {
                for (int l = 0; l < subjLists[d].Count; l++)
                {
                    bool found = false;
                    if (kindLists[d][l] == "4")
                    {
                        // Column positions used below: 0 sub, 1 nae, 2 subj, 3 sp_t, 4 sil, 5
                        // sdan, 6 allnae, 7 sgs, 8 sgt, 9 scs, 10 sct.
                        OleDbCommand hangCommand = new OleDbCommand("Select sub, nae, subj, sp_t, sil, sdan, allnae, sgs, sgt, scs, sct From 행 Where sgno = ?", Connsj);
                        hangCommand.Parameters.AddWithValue("?", sgnoLists[d][l]);
                        reader = hangCommand.ExecuteReader();
                        while (reader.Read())
                        {
                            string content = reader[1].ToString();
                            // Conversion runs only on a non-empty nae. It is keyed by the
                            // fixsj_subj table of the row's subj and by sdan, falling back to sub
                            // when sdan is empty.
                            if (fixYunchasi && content != "")
                            {
                                string sdan = reader[5].ToString();
                                if (sdan == "")
                                {
                                    sdan = reader[0].ToString();
                                }
                                content = get_yunchasi_conv(fixsj_subj(reader[2].ToString()), sdan, content, yunchasiSet);
                            }
                            // An empty nae falls back to sub, which gets a leading ◈ only when
                            // units are off.
                            if (content == "")
                            {
                                if (showUnit)
                                {
                                    content = reader[0].ToString();
                                }
                                else
                                {
                                    content = "◈" + reader[0].ToString();
                                }
                            }
                            string subjCode = reader[2].ToString();
                            // With bsj = "1", hang lessons whose subj code is 바, 슬 or 즐 show that
                            // code in parentheses before the text.
                            if (bsj == "1" && (subjCode == "바" || subjCode == "슬" || subjCode == "즐"))
                            {
                                content = "(" + subjCode + ")" + content;
                            }
                            if (showUnit)
                            {
                                // The unit part takes sdan, or ◈ plus sub when sdan is empty.
                                string unit = reader[5].ToString();
                                if (unit == "")
                                {
                                    unit = "◈" + reader[0].ToString();
                                }
                                // The unit and content are joined around weekc2. When units are
                                // shown, later code splits the content on weekc2 ('ノ') into unit
                                // and text.
                                content = unit + " " + weekc2 + content;
                            }
                            if (sungchiMode != "")
                            {
                                content += get_sungchi_view(reader[6].ToString(), sungchiMode);
                            }
                            if (showSpT)
                            {
                                string spT = reader[3].ToString();
                                if (spT != "")
                                {
                                    content = content + "【" + spT + "】";
                                }
                            }
                            try
                            {
                                // A mark is the day index and lesson index joined as text, e.g.
                                // day 2, lesson 3 gives "23". Later code tests only whether it is
                                // empty. Any failure while reading sil counts as no mark.
                                if (reader[4].ToString() == "2")
                                {
                                    markLists[d].Add(d + "" + l);
                                }
                                else
                                {
                                    markLists[d].Add("");
                                }
                            }
                            catch
                            {
                                markLists[d].Add("");
                            }
                            contentLists[d].Add(content);
                            // Lesson numbers are scs and sct joined by a slash, e.g. "3/10"; a row
                            // with both empty gives "/".
                            lessonLists[d].Add(reader[9].ToString() + "/" + reader[10].ToString());
                            string pageStart = reader[7].ToString().Trim();
                            string pages = "";
                            // For codes where is_changche is true, an empty sgt gives gg_cyy
                            // alone, and a non-empty sgt gives gg_cyy2 followed by sgt in
                            // parentheses. Other codes use page_text2 of sgs and sgt. For 바, 슬 and
                            // 즐, an empty result falls back to fix_basuljul_2string.
                            if (is_changche(subjCode))
                            {
                                pages = ((!(reader[8].ToString().Trim() != "")) ? gg_cyy(subjCode, syear) : (gg_cyy2(subjCode, syear) + "(" + reader[8].ToString().Trim() + ")"));
                            }
                            else
                            {
                                pages = page_text2(pageStart, reader[8].ToString().Trim());
                                if (pages == "" && (subjCode == "바" || subjCode == "슬" || subjCode == "즐"))
                                {
                                    pages = fix_basuljul_2string(subjCode);
                                }
                            }
                            pageLists[d].Add(pages);
                            found = true;
                            break;
                        }
                        reader.Close();
                    }
                    else
                    {
                        // The table name comes from fixsj_subj and is pasted into the SQL. An
                        // empty name skips the lookup, so the lesson ends up as not found.
                        string table = fixsj_subj(subjLists[d][l]).Trim();
                        if (table != "")
                        {
                            // Column positions: 0 sdan, 1 ssub, 2 scs, 3 sct, 4 sgs, 5 sgt, 6
                            // sjun, 7 stjun, 8 sp_i, 9 sp_t, 10 ayoung, 11 sp3.
                            OleDbCommand subjCommand = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_i, sp_t, ayoung, sp3 From " + table + " Where sgno = ?", Connsj);
                            subjCommand.Parameters.AddWithValue("?", sgnoLists[d][l]);
                            reader = subjCommand.ExecuteReader();
                            while (reader.Read())
                            {
                                string content = reader[1].ToString();
                                if (fixYunchasi && content != "")
                                {
                                    content = get_yunchasi_conv(table, reader[0].ToString(), content, yunchasiSet);
                                }
                                // With bsj = "1", tables 통, 바, 슬 and 즐 prefix the text with ayoung
                                // in parentheses.
                                if (bsj == "1" && (table == "통" || table == "바" || table == "슬" || table == "즐"))
                                {
                                    content = "(" + reader[10].ToString() + ")" + content;
                                }
                                if (showUnit)
                                {
                                    string unit = reader[0].ToString();
                                    // Example: sdan "U2" with stjun "(a)" gives "(a)U2" for bigop
                                    // "1" and "U2(a)" for bigop "2".
                                    if (bigop == "1")
                                    {
                                        unit = reader[7].ToString() + unit;
                                    }
                                    else if (bigop == "2")
                                    {
                                        unit += reader[7].ToString();
                                    }
                                    content = unit + " " + weekc2 + content;
                                }
                                // In this branch the sp_t bracket is appended before the sungchi
                                // view text; in the hang branch it comes after.
                                if (showSpT)
                                {
                                    string spT = reader[9].ToString();
                                    if (spT != "")
                                    {
                                        content = content + "【" + spT + "】";
                                    }
                                }
                                if (sungchiMode != "")
                                {
                                    content += get_sungchi_view(reader[11].ToString(), sungchiMode);
                                }
                                contentLists[d].Add(content);
                                string pageStart = reader[4].ToString().Trim();
                                // Tables whose name starts with 창 format pages with ch_an2; all
                                // others use page_text2.
                                if (table[0].ToString() == "창")
                                {
                                    pageLists[d].Add(ch_an2(pageStart, reader[5].ToString().Trim()));
                                }
                                else
                                {
                                    pageLists[d].Add(page_text2(pageStart, reader[5].ToString().Trim()));
                                }
                                lessonLists[d].Add(reader[2].ToString() + "/" + reader[3].ToString());
                                try
                                {
                                    // A non-empty sp_i sets the mark, using the same
                                    // day-and-lesson text as the hang branch.
                                    if (reader[8].ToString() != "")
                                    {
                                        markLists[d].Add(d + "" + l);
                                    }
                                    else
                                    {
                                        markLists[d].Add("");
                                    }
                                }
                                catch
                                {
                                    markLists[d].Add("");
                                }
                                found = true;
                                break;
                            }
                            reader.Close();
                        }
                    }
                    // A lesson with no matching row gets 못찾음 as its text and empty page, lesson
                    // and mark entries, which keeps the per-day lists aligned by index.
                    if (!found)
                    {
                        contentLists[d].Add("못찾음");
                        pageLists[d].Add("");
                        lessonLists[d].Add("");
                        markLists[d].Add("");
                    }
                }
            }
            string events = "";
            if (showEvents)
            {
                // Events come from huhangsa for this week with huha in the listed kinds, ordered
                // by huno. They are split by eventSplit the same way lessons are split by
                // lessonSplit.
                string cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huno < " + eventSplit + " and huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
                if (hakgi == "2")
                {
                    cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huno >= " + eventSplit + " and huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
                }
                if (eventSplit == "")
                {
                    cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
                }
                OleDbCommand eventCommand = new OleDbCommand(cmdText, Connsmmd);
                eventCommand.Parameters.AddWithValue("?", weekt);
                OleDbDataReader eventReader = eventCommand.ExecuteReader();
                while (eventReader.Read())
                {
                    // Only events whose huyear text contains syear are kept. Contains is a
                    // substring test, so syear "1" also matches a huyear of "1,3" or "10".
                    if (eventReader[3].ToString().Contains(syear))
                    {
                        // huha "4" adds the huchasi period through fix_chasi_p1 followed by 교시;
                        // "6" uses ◈ without a period; every other kept kind uses ◉. Each entry
                        // ends with ", ".
                        if (eventReader[4].ToString() == "4")
                        {
                            events = events + "◈" + eventReader[0].ToString() + "(" + eventReader[2].ToString() + ") " + eventReader[1].ToString() + "(" + fix_chasi_p1(eventReader[5].ToString()) + "교시), ";
                        }
                        else if (eventReader[4].ToString() == "6")
                        {
                            events = events + "◈" + eventReader[0].ToString() + "(" + eventReader[2].ToString() + ") " + eventReader[1].ToString() + ", ";
                        }
                        else
                        {
                            events = events + "◉" + eventReader[0].ToString() + "(" + eventReader[2].ToString() + ") " + eventReader[1].ToString() + ", ";
                        }
                    }
                }
                eventReader.Close();
                if (events != "")
                {
                    // Trim drops the final space and TrimEnd the final comma, so "◈a(x) b, ◉c(y)
                    // d, " becomes "◈a(x) b, ◉c(y) d".
                    events = events.Trim().TrimEnd(',');
                }
            }
            List<string> rows = new List<string>(12);
            List<int> rowCounts = new List<int>(12);
            // The subject order list comes from orid.ini for this syear. For syear 1 or 2, the
            // 바생,슬생,즐생 entries get tonghap_bookname before them and 통합 after. A and B are always
            // appended last.
            string subjLong = IniControl.getIni(".\\orid.ini", "subjlong", syear);
            if (syear == "1" || syear == "2")
            {
                subjLong = subjLong.Replace("바생,슬생,즐생", tonghap_bookname + ",바생,슬생,즐생,통합");
            }
            subjLong += ",A,B";
            string[] subjOrder = subjLong.Split(',');
            List<string> subjOrderList = new List<string>(subjOrder);
            siilsu.sort_list_own2(subjects, subjOrder);
            // Builds one row string per lesson, but only on days whose ailsu is 1, 4, 5 or 11.
            // Days with "" or another kind give no rows.
            for (int d = 0; d < days.Length; d++)
            {
                string dayKind = dayKinds[d];
                if (dayKind != "1" && dayKind != "4" && dayKind != "5" && dayKind != "11")
                {
                    continue;
                }
                for (int l = 0; l < subjLists[d].Count; l++)
                {
                    string subjShort = subj_groupname(subjLists[d][l]);
                    string subjName = fix_tohap_subj(subjShort, pageLists[d][l]);
                    // A lesson whose fix_tohap_subj name is missing from the order list is dropped
                    // here. Example: with the order list X,Y,A,B, a Y lesson gets order 1.
                    int order = subjOrderList.IndexOf(subjName);
                    if (order >= 0)
                    {
                        string sgno4 = conv_4sgno(sgnoLists[d][l]);
                        // Row parts split by レ: 0 order, 1 subject name, 2 converted sgno, 3 text,
                        // 4 lesson numbers, 5 pages, 6 mark, 7 raw subject. The order number
                        // leads, so the sort below brings each subject's rows together in list
                        // order, with the converted sgno deciding the order within a subject.
                        string row = conv_2num(order.ToString()) + "レ" + subjName + "レ" + sgno4 + "レ" + contentLists[d][l] + "レ" + lessonLists[d][l] + "レ" + pageLists[d][l] + "レ" + markLists[d][l] + "レ" + subjLists[d][l];
                        rows.Add(row);
                    }
                }
            }
            rows.Sort();
            List<string> rowSubjects = new List<string>();
            // Counts rows per subject in sorted order, so rowSubjects[s] and rowCounts[s] describe
            // the s-th block of consecutive rows. Sorted subjects X, X, Y give rowSubjects [X, Y]
            // and rowCounts [2, 1].
            for (int r = 0; r < rows.Count; r++)
            {
                string rowSubject = rows[r].Split('レ')[1];
                int index = rowSubjects.IndexOf(rowSubject);
                if (index == -1)
                {
                    rowSubjects.Add(rowSubject);
                    rowCounts.Add(1);
                }
                else
                {
                    rowCounts[index] = rowCounts[index] + 1;
                }
            }
            string workFile = "";
            // A non-empty testfile is opened in place. Otherwise the template is copied to the
            // first unused name bin2\<template><n>, e.g. weektable3t0, or weektable3t1 if that one
            // exists.
            if (testfile != "")
            {
                workFile = testfile;
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(workFile);
            }
            else
            {
                // sourceFolder becomes hdb only when templateName has no folder part. templateName
                // is always a bare name here, so the copy is read from hdb.
                string fileName = Path.GetFileName(templateName);
                string sourceFolder = "";
                if (fileName == templateName)
                {
                    sourceFolder = "hdb\\";
                }
                string workFolder = "bin2\\";
                // Up to 200 numbered copies are tried in bin2 so each run gets its own file. If
                // all 200 exist, workFile ends empty and nothing is opened.
                for (int n = 0; n < 200; n++)
                {
                    workFile = workFolder + fileName + n;
                    if (!File.Exists(Path.GetFullPath(workFile)))
                    {
                        File.Copy(sourceFolder + templateName, workFile, overwrite: true);
                        break;
                    }
                    workFile = "";
                }
                if (workFile == "")
                {
                    return;
                }
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(workFile);
            }
            // Before filling, the cursor goes to each listed field and the line there is deleted.
            // #$g2 is listed twice, so DeleteLine runs there twice.
            string[] emptyLines = new string[15] { "##2_0000n", "##2_0000p", "##2_0000c", "##2_00p", "##j_00", "#$g2", "#$g2", "#$g3", "#$g4", "#$00", "#$01", "#$02", "#$03", "#$04", "#$05" };
            foreach (string emptyLine in emptyLines)
            {
                axHwpCtrl1.MoveToField(emptyLine);
                axHwpCtrl1.Run("DeleteLine");
            }
            // Style step: only settings that differ from the weektableini.ini defaults are
            // applied. Field names are gathered into eleven groups, and each group takes one style
            // and one font size, matched by its index in fieldGroups.
            if (useYangsic)
            {
                List<string> titleFields = new List<string>();
                List<string> headFields = new List<string>();
                List<string> subjectFields = new List<string>();
                List<string> otherFields = new List<string>();
                List<string> contentFields = new List<string>();
                List<string> pageFields = new List<string>();
                List<string> infoFields = new List<string>();
                List<string> prepFields = new List<string>();
                List<string> prepNoteFields = new List<string>();
                List<string> homeFields = new List<string>();
                List<string> suhFields = new List<string>();
                List<string> lessonFields = new List<string>();
                bool justify = true;
                titleFields.Add("##02");
                headFields.Add("0_0");
                headFields.Add("##2_0n");
                headFields.Add("##2_0c");
                headFields.Add("##2_0p");
                headFields.Add("##2_0j");
                // The subject label fields #$00 to #$12 match the template's thirteen subject
                // slots. Each extra #$0s row joins the group only when that row is shown.
                for (int n = 0; n <= 12; n++)
                {
                    subjectFields.Add("#$" + conv_2num(n.ToString()));
                }
                subjectFields.Add("#$0s1");
                if (showPrep)
                {
                    subjectFields.Add("#$0s2");
                }
                if (showHomeNotice)
                {
                    subjectFields.Add("#$0s3");
                }
                if (showSuh)
                {
                    subjectFields.Add("#$0s4");
                }
                if (showSisu)
                {
                    subjectFields.Add("#$0s5");
                }
                // Each of the 13 slots has two sub-rows, r = 0 and 1, each with n, c and p cells.
                // The c cells are both content fields and lesson fields; lessonFields is used
                // below to give them a different size.
                for (int s = 0; s < 13; s++)
                {
                    for (int r = 0; r < 2; r++)
                    {
                        string cellName = "##2_" + conv_2num(s.ToString()) + conv_2num(r.ToString());
                        contentFields.Add(cellName + "n");
                        contentFields.Add(cellName + "c");
                        lessonFields.Add(cellName + "c");
                        pageFields.Add(cellName + "p");
                    }
                }
                infoFields.Add("##10");
                infoFields.Add("##11");
                for (int n = 0; n < 11; n++)
                {
                    prepFields.Add("##j_" + conv_2num(n.ToString()));
                }
                contentFields.Add("#$g1");
                prepNoteFields.Add("#$g2");
                homeFields.Add("#$g3");
                suhFields.Add("#$g4");
                // Group indexes: 0 title, 1 head, 2 subject labels, 3 otherFields, 4 content, 5
                // pages, 6 ##10/##11, 7 ##j_ cells, 8 #$g2, 9 #$g3, 10 #$g4.
                List<string>[] fieldGroups = new List<string>[11] { titleFields, headFields, subjectFields, otherFields, contentFields, pageFields, infoFields, prepFields, prepNoteFields, homeFields, suhFields };
                List<string> defaultStyles = new List<string>(20);
                List<string> styles = new List<string>(20);
                List<string> defaultSizes = new List<string>(20);
                List<string> sizes = new List<string>(20);
                string[] defaultSet = IniControl.getIni(".\\weektableini.ini", "weektable", "weekset").Split('ロ');
                // The current set comes from the weektable.ini under dbpath when yangsicmy is
                // false, otherwise from the weektable.ini in the working folder. Both are split on
                // ロ.
                string[] currentSet = ((!yangsicmy) ? IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split('ロ') : IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split('ロ'));
                // Both sets need at least 13 entries, since entries up to index 12 are read.
                // Otherwise no styling, colouring or sizing is done.
                if (defaultSet.Length >= 13 && currentSet.Length >= 13)
                {
                    // When entry 12 equals "Justify", justify is cleared, and the cleared flag is
                    // what makes the content group run ParagraphShapeAlignJustify below.
                    if (currentSet[12] == "Justify")
                    {
                        justify = false;
                    }
                    // From weekset, groups 0 to 4 take entries 3 to 7, group 5 takes entry 7 again
                    // and group 6 takes entry 8. That is seven styles; four font entries bring the
                    // list to 11, one per group.
                    for (int n = 3; n <= 7; n++)
                    {
                        defaultStyles.Add(defaultSet[n]);
                        styles.Add(currentSet[n]);
                    }
                    defaultStyles.Add(defaultSet[7]);
                    styles.Add(currentSet[7]);
                    defaultStyles.Add(defaultSet[8]);
                    styles.Add(currentSet[8]);
                    string[] defaultFonts = IniControl.getIni(".\\weektableini.ini", "weektable", "fontset").Split('ロ');
                    string[] fonts = ((!yangsicmy) ? IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontset").Split('ロ') : IniControl.getIni(".\\weektable.ini", "weektable", "fontset").Split('ロ'));
                    // A fontset with fewer than four entries is replaced by four copies of weekset
                    // entry 7, used for groups 7 to 10.
                    if (defaultFonts.Length < 4)
                    {
                        defaultFonts = new string[4] { defaultSet[7], defaultSet[7], defaultSet[7], defaultSet[7] };
                    }
                    if (fonts.Length < 4)
                    {
                        fonts = new string[4] { currentSet[7], currentSet[7], currentSet[7], currentSet[7] };
                    }
                    // A fontset longer than four entries makes styles longer than the group count,
                    // so the check below then skips every font and size change.
                    for (int n = 0; n < defaultFonts.Length; n++)
                    {
                        defaultStyles.Add(defaultFonts[n]);
                        styles.Add(fonts[n]);
                    }
                    // Colour entries 9, 10 and 11 go to groups 1, 2 and 3. A changed entry is
                    // parsed as an int and set as the background of each field in its group; a
                    // value that fails to parse is skipped field by field.
                    int[] colorIndexes = new int[3] { 9, 10, 11 };
                    int[] colorGroups = new int[3] { 1, 2, 3 };
                    for (int n = 0; n < colorIndexes.Length; n++)
                    {
                        if (defaultSet[colorIndexes[n]] == currentSet[colorIndexes[n]])
                        {
                            continue;
                        }
                        foreach (string fieldName in fieldGroups[colorGroups[n]])
                        {
                            try
                            {
                                set_field_backcolor(fieldName, int.Parse(currentSet[colorIndexes[n]]), axHwpCtrl1);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Font sizes come from the fontsize key in the same two files. A list shorter
                    // than 11 is replaced by the built-in eleven sizes.
                    defaultSet = IniControl.getIni(".\\weektableini.ini", "weektable", "fontsize").Split('ロ');
                    currentSet = ((!yangsicmy) ? IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontsize").Split('ロ') : IniControl.getIni(".\\weektable.ini", "weektable", "fontsize").Split('ロ'));
                    if (defaultSet.Length < 11)
                    {
                        defaultSet = new string[11] { "28", "10", "10", "9", "8", "7", "10", "8", "8", "8", "8" };
                    }
                    if (currentSet.Length < 11)
                    {
                        currentSet = new string[11] { "28", "10", "10", "9", "8", "7", "10", "8", "8", "8", "8" };
                    }
                    for (int n = 0; n < defaultSet.Length; n++)
                    {
                        defaultSizes.Add(defaultSet[n]);
                        sizes.Add(currentSet[n]);
                    }
                    int groupCount = fieldGroups.Length;
                    // Fonts and sizes are applied only when both lists have exactly one entry per
                    // group (11). A throw from a font change stops the rest of the group loop; a
                    // size failure stops only that group's sizes.
                    if (styles.Count == groupCount && sizes.Count == groupCount)
                    {
                        try
                        {
                            for (int g = 0; g < fieldGroups.Length; g++)
                            {
                                if (defaultStyles[g] != styles[g])
                                {
                                    foreach (string fieldName in fieldGroups[g])
                                    {
                                        // FieldExist guards each name, so fonts are applied only
                                        // to fields present in the template.
                                        if (axHwpCtrl1.FieldExist(fieldName))
                                        {
                                            set_fieldsell_font(fieldName, styles[g], 0, false, false, false, axHwpCtrl1);
                                        }
                                    }
                                }
                                if (g == 4 && !justify)
                                {
                                    foreach (string fieldName in fieldGroups[g])
                                    {
                                        // Names ending in c are skipped, so justification reaches
                                        // the n cells and #$g1 but not the lesson-number cells.
                                        // Empty names are also skipped.
                                        if (!(fieldName == "") && fieldName[fieldName.Length - 1].ToString() != "c" && axHwpCtrl1.MoveToField(fieldName))
                                        {
                                            axHwpCtrl1.Run("ParagraphShapeAlignJustify");
                                        }
                                    }
                                }
                                try
                                {
                                    if (!(defaultSizes[g] == sizes[g]))
                                    {
                                        foreach (string fieldName in fieldGroups[g])
                                        {
                                            if (!(fieldName == ""))
                                            {
                                                // Sizes are passed in hundredths by appending "00",
                                                // so "9" becomes 900. In the content group, the
                                                // lesson c cells take the page group's size at g +
                                                // 1, but the change test looks only at entry 4.
                                                if (g == 4 && lessonFields.Contains(fieldName))
                                                {
                                                    set_fieldsell_fontsize(fieldName, int.Parse(sizes[g + 1] + "00"), oneime: false, axHwpCtrl1);
                                                }
                                                else
                                                {
                                                    set_fieldsell_fontsize(fieldName, int.Parse(sizes[g] + "00"), oneime: false, axHwpCtrl1);
                                                }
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
            // Unit column: starting at the ##2_0n header, the block is extended down 26 cells (two
            // sub-rows for each of the 13 slots) and split into two columns. The left column is
            // then narrowed by 18 resize steps, and its header is renamed ##2_0nd.
            if (showUnit && axHwpCtrl1.MoveToField("##2_0n"))
            {
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                for (int n = 0; n < 26; n++)
                {
                    axHwpCtrl1.Run("TableLowerCell");
                }
                seperate_col(2, axHwpCtrl1);
                axHwpCtrl1.MoveToField("##2_0n");
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                for (int n = 0; n < 26; n++)
                {
                    axHwpCtrl1.Run("TableLowerCell");
                }
                for (int n = 0; n < 18; n++)
                {
                    axHwpCtrl1.Run("TableResizeCellLeft");
                }
                axHwpCtrl1.MoveToField("##2_0n");
                string headName = "##2_0nd";
                axHwpCtrl1.SetCurFieldName(headName);
                axHwpCtrl1.PutFieldText(headName, "단 원");
                axHwpCtrl1.Run("TableRightCell");
                headName = "##2_0n";
                axHwpCtrl1.SetCurFieldName(headName);
                axHwpCtrl1.PutFieldText(headName, "학 습 내 용");
            }
            // haa1 and haa are form fields rebuilt here; clearing them drops names left from an
            // earlier run. Both collect the cells the height-fitting step may grow, and haa1 also
            // holds 0_0 plus the prep, suh and event fields.
            haa1.Clear();
            haa.Clear();
            haa1.Add("0_0");
            // weekSet entry 0 is the title written to ##02. Entry 1 chooses the ##00 background:
            // "1" uses the wbg picture in the login user folder, and anything else uses
            // imgw\jugan1.
            string[] weekSet = ((!yangsicmy) ? IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split('ロ') : IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split('ロ'));
            if (useYangsic)
            {
                if (weekSet.Length >= 1)
                {
                    axHwpCtrl1.PutFieldText("##02", weekSet[0]);
                }
                // A missing weekSet entry ends up in the empty catch, which leaves ##00 without a
                // picture.
                try
                {
                    string picture = "";
                    if (!useSignBox)
                    {
                        if (weekSet[1] == "1")
                        {
                            picture = IniControl.getIni(".\\usd.ini", "login", "user") + "\\wbg";
                            if (axHwpCtrl1.MoveToField("##00"))
                            {
                                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                axHwpCtrl1.InsertBackgroundPicture("SelectedCell", picture);
                            }
                        }
                        else
                        {
                            picture = "imgw\\jugan1";
                            if (axHwpCtrl1.MoveToField("##00"))
                            {
                                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                axHwpCtrl1.InsertBackgroundPicture("SelectedCell", picture);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            // With both the sign box and the style settings on, and ##00 present, week_guljae is
            // copied into bin and inserted into the widened ##00 cell instead of a picture.
            if (useSignBox && useYangsic && axHwpCtrl1.MoveToField("##00"))
            {
                File.Copy("hdb22\\week_guljae", "bin\\week_guljae", overwrite: true);
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                for (int n = 0; n < 30; n++)
                {
                    axHwpCtrl1.Run("TableResizeLineRight");
                }
                axHwpCtrl1.Insert("bin\\week_guljae");
                string[] defaultSigners = new string[4] { "담 임", "부 장", "교 감", "교 장" };
                string[] signers = new string[4] { "담 임", "부 장", "교 감", "교 장" };
                // gul holds the signer titles, split on ロ, and gulm holds their count. getIni's
                // "error" keeps the four built-in titles and a count of 4, and a gulm that fails
                // to parse also keeps 4.
                string signSetting = IniControl.getIni(".\\weektable.ini", "weektable", "gul");
                if (signSetting != "error")
                {
                    signers = signSetting.Split('ロ');
                }
                signSetting = IniControl.getIni(".\\weektable.ini", "weektable", "gulm");
                int signCount = 4;
                if (signSetting != "error")
                {
                    try
                    {
                        signCount = int.Parse(signSetting);
                    }
                    catch
                    {
                    }
                }
                bool signersChanged = false;
                // Titles are written to ##g0 onward only when one of the first signCount titles
                // differs from the defaults.
                for (int n = 0; n < signCount; n++)
                {
                    if (defaultSigners[n] != signers[n])
                    {
                        signersChanged = true;
                        break;
                    }
                }
                if (signersChanged)
                {
                    for (int n = 0; n < signCount; n++)
                    {
                        axHwpCtrl1.PutFieldText("##g" + n, signers[n]);
                    }
                }
                // With fewer signers, the lines at ##g3 (and also ##g2 for two signers) are
                // deleted. Neighbouring cells on the ##g and ##gg rows are then merged, and both
                // rows are spread evenly. For signCount 3, ##g2 and ##gg2 are each merged with the
                // cell to their right.
                if (signCount < 4)
                {
                    if (signCount == 3)
                    {
                        axHwpCtrl1.MoveToField("##g3");
                        axHwpCtrl1.Run("DeleteLine");
                    }
                    else if (signCount == 2)
                    {
                        axHwpCtrl1.MoveToField("##g2");
                        axHwpCtrl1.Run("DeleteLine");
                        axHwpCtrl1.MoveToField("##g3");
                        axHwpCtrl1.Run("DeleteLine");
                    }
                }
                if (signCount != 4)
                {
                    if (signCount == 2)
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
                    else if (signCount == 3)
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
            // set_wtime_table gets the same lessonSplit that filtered the year_table queries.
            set_wtime_table(weekt, hakgi, lessonSplit, axHwpCtrl1, Conny);
            // The school name prefers ahak2 and falls back to ahak when getIni reports "error".
            string schoolName = IniControl.getIni(".\\usd.ini", "login", "ahak2");
            if (schoolName == "error")
            {
                schoolName = IniControl.getIni(".\\usd.ini", "login", "ahak");
            }
            if (aban == "")
            {
                aban = IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aban");
            }
            string header = "";
            // The header is built from optional parts in a fixed order: school with 초등학교, syear
            // with 학년, aban with 반, then 담임 with aname from dbpath's usd.ini. A header with every
            // part off is written as a single space.
            if (IniControl.getIni(".\\smm.ini", "jugan", "check6") == "1")
            {
                header = schoolName + "초등학교 ";
            }
            if (IniControl.getIni(".\\smm.ini", "jugan", "check6a") == "1")
            {
                header = header + syear + "학년 ";
            }
            if (IniControl.getIni(".\\smm.ini", "jugan", "check6b") == "1")
            {
                header = header + aban + "반 ";
            }
            if (IniControl.getIni(".\\smm.ini", "jugan", "check_name") == "1")
            {
                header = header + "담임 " + IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aname");
            }
            header = header.Trim();
            if (header == "")
            {
                header = " ";
            }
            axHwpCtrl1.PutFieldText("##10", gigan);
            axHwpCtrl1.PutFieldText("##11", header);
            List<string> prepHang = new List<string>();
            List<string> prepContent = new List<string>();
            List<string> prepBang = new List<string>();
            // weekt is passed here as an int, and int.Parse throws for a weekt that is not a
            // number.
            OleDbCommand prepCommand = new OleDbCommand("Select naeyoung, hang, bang From junbimul where aweekt= ? and hakgi = ? order by yuil", Conny);
            prepCommand.Parameters.AddWithValue("?", int.Parse(weekt));
            prepCommand.Parameters.AddWithValue("?", hakgi);
            reader = prepCommand.ExecuteReader();
            while (reader.Read())
            {
                prepContent.Add(reader[0].ToString());
                prepHang.Add(reader[1].ToString());
                prepBang.Add(reader[2].ToString());
            }
            reader.Close();
            // Each optional row (#$0s2 prep, #$0s3 home notice, #$0s4 suh) is handled only if the
            // template has it. A row whose option is off is deleted whole with TableDeleteRow.
            string field = "#$0s2";
            if (axHwpCtrl1.FieldExist(field))
            {
                if (showPrep)
                {
                    axHwpCtrl1.MoveToField("#$g2");
                    // The prep row is split into one column per day, with the day names on top and
                    // the bang text below, ordered by yuil. A day past the last prep row gets an
                    // empty cell.
                    seperate_col_row(days.Length, 2, axHwpCtrl1);
                    axHwpCtrl1.MoveToField(field);
                    for (int n = 0; n < days.Length; n++)
                    {
                        axHwpCtrl1.Run("TableRightCell");
                        string dayField = "##b_y" + n;
                        axHwpCtrl1.SetCurFieldName(dayField);
                        axHwpCtrl1.PutFieldText(dayField, days[n] + "요일");
                    }
                    axHwpCtrl1.MoveToField("##b_y0");
                    axHwpCtrl1.Run("TableLowerCell");
                    for (int n = 0; n < days.Length; n++)
                    {
                        if (n != 0)
                        {
                            axHwpCtrl1.Run("TableRightCell");
                        }
                        string prepField = "##b_" + n;
                        axHwpCtrl1.SetCurFieldName(prepField);
                        axHwpCtrl1.PutFieldText(prepField, n < prepBang.Count ? prepBang[n] : "");
                    }
                    // Only the first prep cell, ##b_0, is added to haa1 for height fitting.
                    haa1.Add("##b_0");
                }
                else
                {
                    axHwpCtrl1.MoveToField(field);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            field = "#$0s3";
            if (axHwpCtrl1.FieldExist(field))
            {
                if (showHomeNotice)
                {
                    // The home notice text goes into #$g3 only when it is not empty, but whenever
                    // the option is on the row is kept and added to both fitting lists.
                    string gajungtongsin = get_gajungtongsin(hakgi, weekt, Conny);
                    if (gajungtongsin != "")
                    {
                        axHwpCtrl1.PutFieldText("#$g3", gajungtongsin);
                    }
                    haa.Add(field);
                    haa1.Add(field);
                }
                else
                {
                    axHwpCtrl1.MoveToField(field);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            field = "#$0s4";
            if (axHwpCtrl1.FieldExist(field))
            {
                if (showSuh)
                {
                    // The suh text is built for the current font size of #$g4. An empty result
                    // deletes the row even with the option on; a non-empty one goes into a new
                    // field #$0s41 in the cell to the right of the label.
                    List<string> suhList = siilsu.suh_nae(weekt, dbpath);
                    int fontSize = get_fieldfont_size("#$g4", axHwpCtrl1);
                    string suhText = get_suhnae2(suhList, fontSize);
                    if (suhText != "")
                    {
                        axHwpCtrl1.MoveToField(field);
                        axHwpCtrl1.Run("TableRightCell");
                        string suhField = field + "1";
                        axHwpCtrl1.SetCurFieldName(suhField);
                        axHwpCtrl1.PutFieldText(suhField, suhText);
                        haa1.Add(field);
                    }
                    else
                    {
                        axHwpCtrl1.MoveToField(field);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableDeleteRow");
                    }
                }
                else
                {
                    axHwpCtrl1.MoveToField(field);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            // set_sisu_table runs after the optional rows are settled and before the subject rows
            // are filled.
            set_sisu_table(showSisu, syear, useYangsic, hakgi, siilsu, weekt, dbpath, Conny);
            int rowIndex = 0;
            field = "#$";
            // Fills the subject slots in block order: slot s takes its label and the next
            // rowCounts[s] rows, while rowIndex walks the rows across all slots. Slots with two or
            // more rows get per-row cells; a slot with one row has its two sub-rows merged.
            for (int s = 0; s < rowCounts.Count; s++)
            {
                string subjNo = conv_2num(s.ToString());
                // The label text comes from conv_hakja_subjname with syear and 9.
                axHwpCtrl1.PutFieldText(field + subjNo, conv_hakja_subjname(rowSubjects[s], syear, 9));
                int count = rowCounts[s];
                if (count >= 2)
                {
                    // For two or more rows, the template's names on the second sub-row are renamed
                    // to a throwaway name. The loop below can then give every row, including rows
                    // made by seperate_row, fresh ##2_<slot><r> names by walking down the table.
                    string firstCell = "##2_" + subjNo + "00n";
                    string secondCell = "##2_" + subjNo + "01";
                    axHwpCtrl1.RenameField(secondCell, "@#$345");
                    axHwpCtrl1.RenameField(secondCell + "n", "@#$345");
                    axHwpCtrl1.RenameField(secondCell + "c", "@#$345");
                    axHwpCtrl1.RenameField(secondCell + "p", "@#$345");
                    if (count > 2)
                    {
                        // For more than two rows, the block is extended right past the n and c
                        // cells (and the unit cell when shown) before seperate_row(count - 1)
                        // splits it; three rows give seperate_row(2).
                        axHwpCtrl1.MoveToField(firstCell);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.Run("TableRightCell");
                        if (showUnit)
                        {
                            axHwpCtrl1.Run("TableRightCell");
                        }
                        seperate_row(count - 1);
                    }
                    axHwpCtrl1.MoveToField(firstCell);
                    // Row 0 keeps its template names, plus the nd/n pair when units are on. Each
                    // later row is named by moving one cell down and then right across n, c and p.
                    // The cursor then returns to that row's first cell, so the next TableLowerCell
                    // starts from there.
                    for (int r = 0; r < count; r++)
                    {
                        string cellName = "##2_" + subjNo + conv_2num(r.ToString());
                        if (r != 0)
                        {
                            if (showUnit)
                            {
                                axHwpCtrl1.Run("TableLowerCell");
                                axHwpCtrl1.SetCurFieldName(cellName + "nd");
                                axHwpCtrl1.Run("TableRightCell");
                                axHwpCtrl1.SetCurFieldName(cellName + "n");
                            }
                            else
                            {
                                axHwpCtrl1.Run("TableLowerCell");
                                axHwpCtrl1.SetCurFieldName(cellName + "n");
                            }
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(cellName + "c");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(cellName + "p");
                            if (showUnit)
                            {
                                axHwpCtrl1.MoveToField(cellName + "nd");
                            }
                            else
                            {
                                axHwpCtrl1.MoveToField(cellName + "n");
                            }
                        }
                        else if (showUnit)
                        {
                            axHwpCtrl1.SetCurFieldName(cellName + "nd");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(cellName + "n");
                            axHwpCtrl1.MoveToField(cellName + "nd");
                        }
                    }
                }
                else if (count == 1)
                {
                    // A single-row slot merges its two sub-rows in each of the n, c and p columns
                    // (and in the unit column when shown), leaving one row with ##2_<slot>00
                    // names.
                    string cellName = "##2_" + subjNo + "00n";
                    axHwpCtrl1.MoveToField(cellName);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableLowerCell");
                    axHwpCtrl1.Run("TableMergeCell");
                    if (showUnit)
                    {
                        axHwpCtrl1.MoveToField(cellName);
                        axHwpCtrl1.SetCurFieldName(cellName + "d");
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableLowerCell");
                        axHwpCtrl1.Run("TableMergeCell");
                        axHwpCtrl1.MoveToField(cellName + "d");
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName(cellName);
                    }
                    cellName = "##2_" + subjNo + "00c";
                    axHwpCtrl1.MoveToField(cellName);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableLowerCell");
                    axHwpCtrl1.Run("TableMergeCell");
                    cellName = "##2_" + subjNo + "00p";
                    axHwpCtrl1.MoveToField(cellName);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableLowerCell");
                    axHwpCtrl1.Run("TableMergeCell");
                }
                // Writes each row's text, lesson and page parts into its cells, and adds the n
                // cell to both fitting lists.
                for (int r = 0; r < rowCounts[s]; r++)
                {
                    string cellName = "##2_" + subjNo + conv_2num(r.ToString());
                    string[] rowParts = rows[rowIndex].Split('レ');
                    if (showUnit)
                    {
                        string[] unitAndContent = new string[2] { "", "" };
                        // With units shown, the content is "unit ノ text". When the text part is
                        // empty or missing (the 못찾음 placeholder has no separator), the unit
                        // without its ◈ marker is used as the text.
                        string[] contentParts = rowParts[3].Split('ノ');
                        unitAndContent[0] = contentParts[0].Trim();
                        if (contentParts.Length > 1 && contentParts[1] != "")
                        {
                            unitAndContent[1] = weekc + contentParts[1].Trim();
                        }
                        else
                        {
                            unitAndContent[1] = weekc + contentParts[0].Trim().TrimStart('◈');
                        }
                        axHwpCtrl1.PutFieldText(cellName + "nd", unitAndContent[0]);
                        axHwpCtrl1.MoveToField(cellName + "nd");
                        axHwpCtrl1.Run("TableRightCell");
                        string contentField = cellName + "n";
                        axHwpCtrl1.SetCurFieldName(contentField);
                        axHwpCtrl1.PutFieldText(contentField, unitAndContent[1]);
                    }
                    else
                    {
                        axHwpCtrl1.PutFieldText(cellName + "n", rowParts[3]);
                    }
                    axHwpCtrl1.PutFieldText(cellName + "c", rowParts[4]);
                    axHwpCtrl1.PutFieldText(cellName + "p", rowParts[5]);
                    rowIndex++;
                    haa.Add(cellName + "n");
                    haa1.Add(cellName + "n");
                    // Background colours are applied in turn. With jujae colouring on, a non-empty
                    // mark gives PeachPuff; a raw subject in the jundam list gives the fixed
                    // numeric colour; with hangsa colouring on, an sgno for which
                    // is_hangsa_by_sgno is true gives LightCyan. The unit cell is painted the same
                    // way when shown.
                    if (jujaeColor && rowParts[6] != "")
                    {
                        string colorField = cellName + "n";
                        if (axHwpCtrl1.MoveToField(colorField))
                        {
                            set_field_backcolor("", Color.PeachPuff, 0, axHwpCtrl1);
                        }
                        if (showUnit)
                        {
                            colorField = cellName + "nd";
                            if (axHwpCtrl1.MoveToField(colorField))
                            {
                                set_field_backcolor("", Color.PeachPuff, 0, axHwpCtrl1);
                            }
                        }
                    }
                    if (jundamColors.Count > 0 && jundamColors.Contains(rowParts[7]))
                    {
                        string colorField = cellName + "n";
                        if (axHwpCtrl1.MoveToField(colorField))
                        {
                            set_field_backcolor("", 13368830, 0, axHwpCtrl1);
                        }
                        if (showUnit)
                        {
                            colorField = cellName + "nd";
                            if (axHwpCtrl1.MoveToField(colorField))
                            {
                                set_field_backcolor("", 13368830, 0, axHwpCtrl1);
                            }
                        }
                    }
                    if (hangsaColor && is_hangsa_by_sgno(rowParts[2], Connsj))
                    {
                        string colorField = cellName + "n";
                        if (axHwpCtrl1.MoveToField(colorField))
                        {
                            set_field_backcolor("", Color.LightCyan, 0, axHwpCtrl1);
                        }
                        if (showUnit)
                        {
                            colorField = cellName + "nd";
                            if (axHwpCtrl1.MoveToField(colorField))
                            {
                                set_field_backcolor("", Color.LightCyan, 0, axHwpCtrl1);
                            }
                        }
                    }
                }
            }
            // Slots past the last subject, up to the template's thirteen, are deleted row by row
            // through their #$ label field; five subjects delete slots 5 to 12.
            if (rowCounts.Count < 13)
            {
                for (int s = rowCounts.Count; s < 13; s++)
                {
                    axHwpCtrl1.MoveToField(field + conv_2num(s.ToString()));
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            // An empty event text removes the event row; otherwise the text is written and #$g1
            // joins haa1.
            if (events == "")
            {
                axHwpCtrl1.MoveToField("#$g1");
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                axHwpCtrl1.Run("TableDeleteRow");
            }
            else
            {
                axHwpCtrl1.PutFieldText("#$g1", events);
                haa1.Add("#$g1");
            }
            // Height fitting: a one-page sheet has its cells grown until it spills onto a new
            // page, while a longer sheet has its margins cut.
            if (adjust_height)
            {
                int pageCount = axHwpCtrl1.PageCount;
                if (pageCount == 1)
                {
                    List<string> resized = new List<string>();
                    bool fitted = false;
                    // Each round grows every target cell one step: rounds 0 and 5 use haa1, and
                    // the others use haa. When a step adds a page, grown cells are shrunk back
                    // starting from the newest. The run ends once four shrinks have each left the
                    // page count at its start value; otherwise growing continues. adj_max caps the
                    // rounds.
                    for (int round = 0; round < adj_max && !fitted; round++)
                    {
                        List<string> targets = haa1;
                        if (round >= 1 && round != 5)
                        {
                            targets = haa;
                        }
                        for (int t = 0; t < targets.Count; t++)
                        {
                            string target = targets[t];
                            // resized keeps every step in order across rounds, duplicates
                            // included, so shrinking retraces the steps newest first.
                            resized.Add(target);
                            axHwpCtrl1.MoveToField(target);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableResizeDown");
                            if (axHwpCtrl1.PageCount != pageCount)
                            {
                                int restored = 0;
                                for (int r = resized.Count - 1; r >= 0; r--)
                                {
                                    axHwpCtrl1.MoveToField(resized[r]);
                                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl1.Run("TableResizeUp");
                                    if (axHwpCtrl1.PageCount == pageCount)
                                    {
                                        restored++;
                                        if (restored >= 4)
                                        {
                                            fitted = true;
                                            break;
                                        }
                                    }
                                }
                                if (fitted)
                                {
                                    break;
                                }
                            }
                            // Each grown cell adds a dot to the progress text and redraws it. This
                            // uses graphics, which exists under the same edit_filename condition.
                            if (message != "" && edit_filename == "")
                            {
                                message += ".";
                                panel_progress.Refresh();
                                graphics.DrawString(message, Font, Brushes.Black, 5f, 8f);
                            }
                        }
                    }
                }
                else
                {
                    // For a sheet longer than one page, the bottom margin and footer are set
                    // first, with ApplyTo 3. Only if the sheet still spans pages are the top
                    // margin and header set as well. page_margin_edit records that the margins
                    // were changed.
                    DHwpAction pageAction = (DHwpAction)axHwpCtrl1.CreateAction("PageSetup");
                    DHwpParameterSet pageSet = (DHwpParameterSet)pageAction.CreateSet();
                    pageAction.GetDefault(pageSet);
                    pageSet.SetItem("ApplyTo", 3);
                    DHwpParameterSet pageDef = (DHwpParameterSet)pageSet.CreateItemSet("PageDef", "PageDef");
                    pageDef.SetItem("BottomMargin", 500);
                    pageDef.SetItem("FooterLen", 0);
                    pageAction.Execute(pageSet);
                    if (axHwpCtrl1.PageCount > 1)
                    {
                        pageDef.SetItem("TopMargin", 1000);
                        pageDef.SetItem("HeaderLen", 0);
                        pageAction.Execute(pageSet);
                    }
                    page_margin_edit = true;
                }
            }
            if (graphics != null)
            {
                graphics.Dispose();
            }
            // The cursor is left at the title field before saving. Nothing is saved when
            // savefilename is empty, and the document stays open in the control.
            axHwpCtrl1.MoveToField("##02");
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }
            // The progress bar is filled and the panel hidden whether or not fitting ran.
            progressBar1.Value = progressBar1.Maximum;
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
