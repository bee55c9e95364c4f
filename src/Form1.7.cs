using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using dravalio.schoolmaster.g_siilsu_get;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Builds one week's learning plan into the word-processor template and saves it when
        /// savefilename is not empty. hakgi selects the term, weekt is the week number and must
        /// parse as an int, and gigan is the period text printed in the header. Returns early,
        /// doing nothing, when sm_md.mdb is missing under dbpath.
        /// </summary>
        public void weektable2(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy, OleDbConnection Connsj, OleDbConnection Conny, OleDbConnection Connsmmd)
        {
            List<string> item = new List<string>();
            List<string> item2 = new List<string>();
            List<string> item3 = new List<string>();
            if (!System.IO.File.Exists(dbpath + "sm_md.mdb"))
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            bool item4 = applyset_yangsic(dbpath, yangsicmy);
            g_siilsu_get.Form1 form = new g_siilsu_get.Form1(1);
            int num = int.Parse(weekt);
            if (hakgi == "2")
            {
                if (st2num1 == -1)
                {
                    st2num1 = form.banghak2st1(Connsmmd);
                }
                _ = int.Parse(weekt);
                st2num1 = st2num1;
            }
            string query = "Select st2 From time_table Where u1 = '2'";
            OleDbCommand oleDbCommand = new OleDbCommand(query, Conny);
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            oleDbDataReader.Read();
            string text = oleDbDataReader[0].ToString();
            oleDbDataReader.Close();
            string query2 = "Select st2 From time_table Where u1 = '1'";
            oleDbCommand = new OleDbCommand(query2, Conny);
            oleDbDataReader = oleDbCommand.ExecuteReader();
            oleDbDataReader.Read();
            string text2 = oleDbDataReader[0].ToString();
            oleDbDataReader.Close();
            // Finds the day counter of the last day before term 2 begins. This is done once and
            // cached in the field, so later weeks reuse the same value.
            if (summer_bang_last_anow == 0 && text != "")
            {
                int num2 = int.Parse(text) - 1;
                OleDbCommand oleDbCommand2 = new OleDbCommand("Select anow From year_table Where ano = " + num2, Conny);
                oleDbDataReader = oleDbCommand2.ExecuteReader();
                while (oleDbDataReader.Read())
                {
                    summer_bang_last_anow = int.Parse(oleDbDataReader[0].ToString());
                    break;
                }
                oleDbDataReader.Close();
            }
            System.Drawing.Graphics graphics = null;
            if (edit_filename == "")
            {
                graphics = panel_progress.CreateGraphics();
            }
            _ = "$weektable_" + weekt;
            string text3 = "weektable2";
            bool flag = false;
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check2") == "1")
                {
                    flag = true;
                }
                else
                {
                    text3 = "weektable2a";
                }
            }
            catch
            {
            }
            string text4 = "주간학습";
            if (savefilename_many == "")
            {
                savefilenameonly = "주간학습_" + syear + "학년_" + aban + "반_" + gigan;
            }
            progressBar1.Value = 0;
            panel_progress.Visible = true;
            text4 = "《 " + text4 + " 》양식2를 작성하고 있습니다. (" + week_now + "/" + week_all + ")";
            if (graphics != null)
            {
                graphics.DrawString(text4, Font, System.Drawing.Brushes.Black, 5f, 8f);
            }
            if (syear == "")
            {
                syear = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "ayear");
            }
            string ini = inicls.IniControl.getIni(".\\smm.ini", "jugan", "bsj");
            string text5 = "hdb\\" + text3;
            if (!System.IO.File.Exists(System.IO.Path.GetFullPath(text5)))
            {
                System.IO.File.Copy("hdb2\\" + text3, text5, overwrite: true);
            }
            string[] array = new string[5] { "월", "화", "수", "목", "금" };
            if (inicls.IniControl.getIni(".\\weektable.ini", "weektable", "toyoil") == "6")
            {
                array = new string[6] { "월", "화", "수", "목", "금", "토" };
            }
            else
            {
                gigan = fix_gigan(gigan, weekt, Conny);
            }
            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            List<string> list3 = new List<string>();
            List<string> list4 = new List<string>();
            List<string> list5 = new List<string>();
            List<string> list6 = new List<string>();
            List<string> list7 = new List<string>();
            List<string> list8 = new List<string>();
            List<string> list9 = new List<string>();
            List<string>[] array2 = new List<string>[6] { list4, list5, list6, list7, list8, list9 };
            List<string> list10 = new List<string>();
            List<string> list11 = new List<string>();
            List<string> list12 = new List<string>();
            List<string> list13 = new List<string>();
            List<string> list14 = new List<string>();
            List<string> list15 = new List<string>();
            List<string>[] array3 = new List<string>[6] { list10, list11, list12, list13, list14, list15 };
            List<string> list16 = new List<string>();
            List<string> list17 = new List<string>();
            List<string> list18 = new List<string>();
            List<string> list19 = new List<string>();
            List<string> list20 = new List<string>();
            List<string> list21 = new List<string>();
            List<string>[] array4 = new List<string>[6] { list16, list17, list18, list19, list20, list21 };
            List<string> list22 = new List<string>();
            List<string> list23 = new List<string>();
            List<string> list24 = new List<string>();
            List<string> list25 = new List<string>();
            List<string> list26 = new List<string>();
            List<string> list27 = new List<string>();
            List<string>[] array5 = new List<string>[6] { list22, list23, list24, list25, list26, list27 };
            List<string> list28 = new List<string>();
            List<string> list29 = new List<string>();
            List<string> list30 = new List<string>();
            List<string> list31 = new List<string>();
            List<string> list32 = new List<string>();
            List<string> list33 = new List<string>();
            List<string>[] array6 = new List<string>[6] { list28, list29, list30, list31, list32, list33 };
            List<string> list34 = new List<string>();
            List<string> list35 = new List<string>();
            List<string> list36 = new List<string>();
            List<string> list37 = new List<string>();
            List<string> list38 = new List<string>();
            List<string> list39 = new List<string>();
            List<string>[] array7 = new List<string>[6] { list34, list35, list36, list37, list38, list39 };
            bool flag2 = false;
            string text6 = "0";
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;
            bool flag7 = false;
            bool flag8 = false;
            bool flag9 = false;
            bool flag10 = false;
            bool flag11 = false;
            string text7 = "";
            _ = text6 == "1";
            bool item5 = false;
            List<string> list40 = new List<string>();
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check4") == "1")
                {
                    flag9 = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check1") == "1")
                {
                    flag8 = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "jujaetong") == "1")
                {
                    flag6 = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "jundam_color") == "1")
                {
                    string[] array8 = inicls.IniControl.getIni(".\\smm.ini", "jugan", "jundam_color_nn").Split(',');
                    foreach (string text8 in array8)
                    {
                        if (text8 != "")
                        {
                            list40.Add(text8);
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
                    item5 = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "suhview") == "1")
                {
                    flag7 = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check3") == "1")
                {
                    flag5 = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check8") == "1")
                {
                    flag4 = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check9") == "1")
                {
                    flag3 = true;
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check7") == "1")
                {
                    flag2 = true;
                }
            }
            catch
            {
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check5") == "1")
            {
                flag10 = true;
            }
            try
            {
                text6 = inicls.IniControl.getIni(".\\sett.ini", "set", "bigop");
                if (text6 == "error")
                {
                    text6 = "0";
                }
            }
            catch
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "viewhangsa") == "1")
                {
                    flag11 = true;
                }
            }
            catch
            {
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "viewsungchi") == "1")
            {
                text7 = "1";
                if (inicls.IniControl.getIni(".\\printhml.ini", "set", "sungchicode") == "1")
                {
                    text7 = "2";
                }
            }
            if (flag6)
            {
                form.hangsa_jujaeyonghap_setting(Connsj);
            }
            // Term 1 takes only rows before the term-2 start row taken from time_table, and term 2
            // takes only rows from it onward. This keeps week numbers that repeat across terms
            // apart.
            string sselect = " and ano < " + text;
            if (hakgi == "2")
            {
                sselect = " and ano >= " + text;
            }
            // With an empty term-2 start the terms are not split.
            if (text == "")
            {
                sselect = "";
            }
            string[] array9 = array;
            // Adds exactly one entry per weekday, using empty date and type and a counter of "0"
            // when the day is missing. This keeps list, list2 and list3 aligned with array9.
            foreach (string nweek in array9)
            {
                query = "Select adate, ailsu, anow From year_table Where aweekt = '" + weekt + "' and aday = '" + nweek + "'" + sselect;
                oleDbCommand = new OleDbCommand(query, Conny);
                oleDbDataReader = oleDbCommand.ExecuteReader();
                if (oleDbDataReader.HasRows)
                {
                    oleDbDataReader.Read();
                    list2.Add(oleDbDataReader[0].ToString());
                    list.Add(oleDbDataReader[2].ToString());
                    string item6 = oleDbDataReader[1].ToString();
                    list3.Add(item6);
                }
                else
                {
                    list2.Add("");
                    list3.Add("");
                    list.Add("0");
                }
                oleDbDataReader.Close();
            }
            for (int j = 0; j < list2.Count; j++)
            {
                query = "Select anow, asubj, ailsu From year_table Where adate = '" + list2[j] + "' and ailsu in ('1', '5', '4', '11')" + sselect + " order by ano";
                oleDbCommand = new OleDbCommand(query, Conny);
                oleDbDataReader = oleDbCommand.ExecuteReader();
                while (oleDbDataReader.Read())
                {
                    string item7 = oleDbDataReader[1].ToString();
                    string item8 = oleDbDataReader[2].ToString();
                    array2[j].Add(oleDbDataReader[0].ToString());
                    array3[j].Add(item7);
                    array4[j].Add(item8);
                }
                oleDbDataReader.Close();
                // Trailing periods with no subject are dropped, while blank periods in the middle
                // keep their slot.
                for (int num3 = array3[j].Count - 1; num3 >= 0; num3--)
                {
                    if (!(array3[j][num3] == ""))
                    {
                        break;
                    }
                    array3[j].RemoveAt(num3);
                    array2[j].RemoveAt(num3);
                    array4[j].RemoveAt(num3);
                }
            }
            bool flag12 = false;
            if (inicls.IniControl.getIni(".\\printhml.ini", "set", "yunchasifix") == "1")
            {
                flag12 = true;
            }
            List<string>[] array24 = null;
            if (flag12)
            {
                string item9 = "";
                List<string> list41 = new List<string>();
                for (int k = 0; k < array3.Length; k++)
                {
                    foreach (string item10 in array3[k])
                    {
                        string text9 = fixsj_subj(item10);
                        if (text9 != "" && !list41.Contains(text9))
                        {
                            list41.Add(text9);
                            item9 += text9;
                            item9 += ",";
                        }
                    }
                }
                array24 = new simple_hy.Form1(1).get_yunchasiset(item9.TrimEnd(','), Connsj);
            }
            for (int l = 0; l < array9.Length; l++)
            {
                for (int m = 0; m < array3[l].Count; m++)
                {
                    // Type "4" rows are read from table 행; other subjects are read from a table
                    // named after the normalized subject. Only the first matching row is used.
                    // When nothing is found, array5 gets the "not found" text and array6 and
                    // array7 get empty entries, so the lists stay aligned.
                    bool flag13 = false;
                    if (array4[l][m] == "4")
                    {
                        query = "Select sub, nae, subj, sp_t, sil, sdan, allnae, sgs, sgt, scs, sct From 행 Where sgno = '" + array2[l][m] + "'";
                        oleDbCommand = new OleDbCommand(query, Connsj);
                        oleDbDataReader = oleDbCommand.ExecuteReader();
                        while (oleDbDataReader.Read())
                        {
                            string text10 = oleDbDataReader[1].ToString();
                            if (flag12 && text10 != "")
                            {
                                string item11 = oleDbDataReader[5].ToString();
                                if (item11 == "")
                                {
                                    item11 = oleDbDataReader[0].ToString();
                                }
                                text10 = get_yunchasi_conv(fixsj_subj(oleDbDataReader[2].ToString()), item11, text10, array24);
                            }
                            if (flag10)
                            {
                                string item12 = oleDbDataReader[5].ToString();
                                if (item12 == "")
                                {
                                    item12 = "◈" + oleDbDataReader[0];
                                }
                                text10 = item12 + " " + weekc2 + text10;
                            }
                            if (text10 == "")
                            {
                                text10 = "◈" + oleDbDataReader[0];
                            }
                            if (flag3)
                            {
                                string item13 = oleDbDataReader[3].ToString();
                                if (item13 != "")
                                {
                                    text10 = text10 + "【" + item13 + "】";
                                }
                            }
                            if (text7 != "")
                            {
                                text10 += get_sungchi_view(oleDbDataReader[6].ToString(), text7);
                            }
                            if (flag6)
                            {
                                try
                                {
                                    if (oleDbDataReader[4].ToString() == "2")
                                    {
                                        if (flag2)
                                        {
                                            int num4 = m + 1;
                                            item.Add(l + num4.ToString());
                                        }
                                        else
                                        {
                                            item.Add(l + m.ToString());
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (item5)
                            {
                                if (flag2)
                                {
                                    int num5 = m + 1;
                                    item2.Add(l + num5.ToString());
                                }
                                else
                                {
                                    item2.Add(l + m.ToString());
                                }
                            }
                            if (list40.Count > 0 && list40.Contains(oleDbDataReader[2].ToString()))
                            {
                                if (flag2)
                                {
                                    int num6 = m + 1;
                                    item3.Add(l + num6.ToString());
                                }
                                else
                                {
                                    item3.Add(l + m.ToString());
                                }
                            }
                            array7[l].Add(oleDbDataReader[9].ToString() + "/" + oleDbDataReader[10]);
                            array5[l].Add(text10);
                            string text11 = get_h_page2(oleDbDataReader[7].ToString().Trim(), oleDbDataReader[8].ToString().Trim(), oleDbDataReader[2].ToString(), syear);
                            array6[l].Add(text11);
                            flag13 = true;
                            break;
                        }
                        oleDbDataReader.Close();
                    }
                    else
                    {
                        string text12 = fixsj_subj(array3[l][m]).Trim();
                        // An empty subject still adds empty entries to all three lists, so its row
                        // keeps its position.
                        if (!(text12 != ""))
                        {
                            flag13 = true;
                            array6[l].Add("");
                            array5[l].Add("");
                            array7[l].Add("");
                            continue;
                        }
                        query = "Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_i, sp_t, ayoung, sp3 From " + text12 + " Where sgno = '" + array2[l][m] + "'";
                        oleDbCommand = new OleDbCommand(query, Connsj);
                        oleDbDataReader = oleDbCommand.ExecuteReader();
                        while (oleDbDataReader.Read())
                        {
                            string text13 = oleDbDataReader[1].ToString();
                            if (flag12 && text13 != "")
                            {
                                text13 = get_yunchasi_conv(text12, oleDbDataReader[0].ToString(), text13, array24);
                            }
                            if (ini == "1" && (text12 == "통" || text12 == "바" || text12 == "슬" || text12 == "즐"))
                            {
                                text13 = "(" + oleDbDataReader[10].ToString() + ")" + text13;
                            }
                            if (flag10)
                            {
                                string text14 = oleDbDataReader[0].ToString();
                                if (text6 == "1")
                                {
                                    text14 = oleDbDataReader[7].ToString() + text14;
                                }
                                else if (text6 == "2")
                                {
                                    text14 += oleDbDataReader[7].ToString();
                                }
                                text13 = text14 + " " + weekc2 + text13;
                            }
                            if (flag3)
                            {
                                string text15 = oleDbDataReader[9].ToString();
                                if (text15 != "")
                                {
                                    text13 = text13 + "【" + text15 + "】";
                                }
                            }
                            if (text7 != "")
                            {
                                text13 += get_sungchi_view(oleDbDataReader[11].ToString(), text7);
                            }
                            array5[l].Add(text13);
                            string text16 = oleDbDataReader[4].ToString().Trim();
                            if (text12[0].ToString() == "창")
                            {
                                array6[l].Add(ch_an2(text16, oleDbDataReader[5].ToString().Trim()));
                            }
                            else
                            {
                                array6[l].Add(page_text2(text16, oleDbDataReader[5].ToString().Trim()));
                            }
                            array7[l].Add(oleDbDataReader[2].ToString() + "/" + oleDbDataReader[3]);
                            if (flag6)
                            {
                                try
                                {
                                    if (oleDbDataReader[8].ToString() != "")
                                    {
                                        if (flag2)
                                        {
                                            int num7 = m + 1;
                                            item.Add(l + num7.ToString());
                                        }
                                        else
                                        {
                                            item.Add(l + m.ToString());
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (list40.Count > 0 && list40.Contains(array3[l][m]))
                            {
                                if (flag2)
                                {
                                    int num8 = m + 1;
                                    item3.Add(l + num8.ToString());
                                }
                                else
                                {
                                    item3.Add(l + m.ToString());
                                }
                            }
                            flag13 = true;
                            break;
                        }
                        oleDbDataReader.Close();
                    }
                    if (!flag13)
                    {
                        array5[l].Add("못찾음");
                        array6[l].Add("");
                        array7[l].Add("");
                    }
                }
            }
            string sselect2 = "Select tagn, nae From binn Where weekt = '" + weekt + "' and nae <> ''";
            oleDbCommand = new OleDbCommand(sselect2, Conny);
            oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string text17 = oleDbDataReader[1].ToString();
                if (text17 == "")
                {
                    continue;
                }
                // A memo in binn fills a period only when that slot is empty. Lists are padded
                // with empty entries up to the target index, so the assignment stays within range.
                int[] array10 = w_gyosi_binn(oleDbDataReader[0].ToString());
                int num9 = array10[0];
                if (array5[num9].Count > array10[1] && array5[num9][array10[1]] != "")
                {
                    continue;
                }
                int num10 = array10[1] + 1 - array5[num9].Count;
                if (num10 > 0)
                {
                    for (int n = 0; n < num10; n++)
                    {
                        array5[num9].Add("");
                        array3[num9].Add("");
                        array6[num9].Add("");
                        array2[num9].Add("");
                        array4[num9].Add("");
                        array7[num9].Add("");
                    }
                }
                array5[num9][array10[1]] = text17;
            }
            oleDbDataReader.Close();
            // Every day is padded to at least 3 rows because the template has three lesson rows
            // per day.
            for (int num11 = 0; num11 < array3.Length; num11++)
            {
                int num12 = 3 - array3[num11].Count;
                if (num12 <= 0)
                {
                    continue;
                }
                for (int num13 = 0; num13 < num12; num13++)
                {
                    array5[num11].Add("");
                    array3[num11].Add("");
                    array6[num11].Add("");
                    array2[num11].Add("");
                    array4[num11].Add("");
                    array7[num11].Add("");
                }
            }
            string text18 = "";
            if (testfile != "")
            {
                text18 = testfile;
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(text18);
            }
            else
            {
                string fileName = System.IO.Path.GetFileName(text5);
                string text19 = "";
                if (fileName == text5)
                {
                    text19 = "hdb\\";
                }
                string text20 = "bin2\\";
                // Works on a numbered copy in bin2, using the first unused name among 0 to 199, so
                // the template itself is never changed. If all 200 names exist, text18 is left
                // empty and nothing is opened.
                for (int num14 = 0; num14 < 200; num14++)
                {
                    text18 = text20 + fileName + num14.ToString();
                    if (!System.IO.File.Exists(System.IO.Path.GetFullPath(text18)))
                    {
                        System.IO.File.Copy(text19 + text5, text18, overwrite: true);
                        break;
                    }
                    text18 = "";
                }
                if (text18 == "")
                {
                    return;
                }
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(text18);
            }
            // These template lines are removed before filling; the fields are written later into
            // the remaining rows.
            string[] array11 = new string[16] { "##2_00", "##2_00n", "##2_00c", "##2_00p", "##j_0", "#$g2", "#$g3", "#$g4", "#$00", "#$01", "#$02", "#$03", "#$04", "#$05", "#$07", "#$g7" };
            foreach (string fieldname in array11)
            {
                axHwpCtrl1.MoveToField(fieldname);
                axHwpCtrl1.Run("DeleteLine");
            }
            if (item4)
            {
                List<string> list42 = new List<string>();
                List<string> list43 = new List<string>();
                List<string> list44 = new List<string>();
                List<string> list45 = new List<string>();
                List<string> list46 = new List<string>();
                List<string> list47 = new List<string>();
                List<string> list48 = new List<string>();
                List<string> list49 = new List<string>();
                List<string> list50 = new List<string>();
                List<string> list51 = new List<string>();
                List<string> list52 = new List<string>();
                List<string> list53 = new List<string>();
                list42.Add("##02");
                list43.Add("0_0");
                list43.Add("##2_0");
                list43.Add("##2_0n");
                list43.Add("##2_0c");
                list43.Add("##2_0p");
                list43.Add("##2_0j");
                for (int num15 = 0; num15 < array9.Length; num15++)
                {
                    string item14 = "#$0" + num15;
                    list44.Add(item14);
                }
                if (flag)
                {
                    list44.Add("#$0s1");
                }
                if (flag4)
                {
                    list44.Add("#$0s2");
                }
                if (flag5)
                {
                    list44.Add("#$0s3");
                }
                if (flag7)
                {
                    list44.Add("#$0s4");
                }
                if (flag9)
                {
                    list44.Add("#$0s5");
                }
                if (flag11)
                {
                    list44.Add("#$0s7");
                }
                for (int num16 = 0; num16 < array9.Length; num16++)
                {
                    for (int num17 = 0; num17 <= 2; num17++)
                    {
                        string text21 = "##2_" + num16 + num17;
                        list45.Add(text21);
                        list46.Add(text21 + "n");
                        list46.Add(text21 + "c");
                        list53.Add(text21 + "c");
                        list47.Add(text21 + "p");
                    }
                }
                list48.Add("##10");
                list48.Add("##11");
                for (int num18 = 0; num18 < array9.Length; num18++)
                {
                    list49.Add("##j_" + num18);
                }
                list50.Add("#$g2");
                list51.Add("#$g3");
                list52.Add("#$g4");
                list52.Add("#$g7");
                List<string>[] source = new List<string>[11] { list42, list43, list44, list45, list46, list47, list48, list49, list50, list51, list52 };
                List<string> list54 = new List<string>(20);
                List<string> list55 = new List<string>(20);
                List<string> list56 = new List<string>(20);
                List<string> list57 = new List<string>(20);
                string[] array12 = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "weekset").Split('ロ');
                string[] array13 = ((!yangsicmy) ? inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split('ロ') : inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split('ロ'));
                // Style changes are applied only where the user's weekset, fontset or fontsize
                // values differ from the defaults in weektableini.ini. Values are read by
                // position, so both lists must have at least 13 items.
                if (array12.Length >= 13 && array13.Length >= 13)
                {
                    _ = array13[12] == "Justify";
                    for (int num19 = 3; num19 <= 7; num19++)
                    {
                        list54.Add(array12[num19]);
                        list55.Add(array13[num19]);
                    }
                    // Index 7 is added a second time on purpose, so list54 and list55 line up with
                    // the 11 field groups in source once the 4 fontset values are added.
                    list54.Add(array12[7]);
                    list55.Add(array13[7]);
                    list54.Add(array12[8]);
                    list55.Add(array13[8]);
                    string[] array14 = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontset").Split('ロ');
                    string[] array15 = ((!yangsicmy) ? inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontset").Split('ロ') : inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontset").Split('ロ'));
                    if (array14.Length < 4)
                    {
                        array14 = new string[4] { array12[7], array12[7], array12[7], array12[7] };
                    }
                    if (array15.Length < 4)
                    {
                        array15 = new string[4] { array13[7], array13[7], array13[7], array13[7] };
                    }
                    for (int num20 = 0; num20 < array14.Length; num20++)
                    {
                        list54.Add(array14[num20]);
                        list55.Add(array15[num20]);
                    }
                    int[] array16 = new int[3] { 9, 10, 11 };
                    int[] array17 = new int[3] { 1, 2, 3 };
                    for (int num21 = 0; num21 < array16.Length; num21++)
                    {
                        if (array12[array16[num21]] != array13[array16[num21]])
                        {
                            foreach (string text22 in source[array17[num21]])
                            {
                                try
                                {
                                    set_field_backcolor(text22, int.Parse(array13[array16[num21]]), axHwpCtrl1);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    array12 = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontsize").Split('ロ');
                    array13 = ((!yangsicmy) ? inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontsize").Split('ロ') : inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontsize").Split('ロ'));
                    if (array12.Length < 11)
                    {
                        array12 = new string[11] { "28", "10", "10", "9", "8", "7", "10", "8", "8", "8", "8" };
                    }
                    if (array13.Length < 11)
                    {
                        array13 = new string[11]
                        {
                            "28", "10", "10", "9", "8", "7", "10", "8", "8", "8",
                            "8"
                        };
                    }
                    for (int num22 = 0; num22 < array12.Length; num22++)
                    {
                        list56.Add(array12[num22]);
                        list57.Add(array13[num22]);
                    }
                    int count = source.Length;
                    // Fonts are applied only when both lists have exactly one entry per field
                    // group. Otherwise no font or size change is made.
                    if (list55.Count == count && list57.Count == count)
                    {
                        try
                        {
                            for (int num23 = 0; num23 < source.Length; num23++)
                            {
                                if (list54[num23] != list55[num23])
                                {
                                    foreach (string fieldname2 in source[num23])
                                    {
                                        set_fieldsell_font(fieldname2, list55[num23], 0, bold: false, italic: false, underline: false, axHwpCtrl1);
                                    }
                                }
                                try
                                {
                                    if (!(list56[num23] != list57[num23]))
                                    {
                                        continue;
                                    }
                                    foreach (string text23 in source[num23])
                                    {
                                        if (text23 != "")
                                        {
                                            // The "c" cells are in group 4 but take their size
                                            // from the next group's setting. Sizes are given in
                                            // hundredths, so "9" becomes 900.
                                            if (num23 == 4 && list53.Contains(text23))
                                            {
                                                set_fieldsell_fontsize(text23, int.Parse(list57[num23 + 1] + "00"), oneime: false, axHwpCtrl1);
                                            }
                                            else
                                            {
                                                set_fieldsell_fontsize(text23, int.Parse(list57[num23] + "00"), oneime: false, axHwpCtrl1);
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
            // The unit and content split makes the content column two columns wide. The header
            // cell is widened by 18 resize steps and then relabeled.
            if (flag10 && axHwpCtrl1.MoveToField("##2_0n"))
            {
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                for (int num24 = 0; num24 < 18; num24++)
                {
                    axHwpCtrl1.Run("TableLowerCell");
                }
                seperate_col(2, axHwpCtrl1);
                axHwpCtrl1.MoveToField("##2_0n");
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                for (int num25 = 0; num25 < 18; num25++)
                {
                    axHwpCtrl1.Run("TableLowerCell");
                }
                int num26 = 18;
                for (int num27 = 0; num27 < num26; num27++)
                {
                    axHwpCtrl1.Run("TableResizeCellLeft");
                }
                axHwpCtrl1.MoveToField("##2_0n");
                string text24 = "##2_0nd";
                axHwpCtrl1.SetCurFieldName(text24);
                axHwpCtrl1.PutFieldText(text24, "단 원");
                axHwpCtrl1.Run("TableRightCell");
                text24 = "##2_0n";
                axHwpCtrl1.SetCurFieldName(text24);
                axHwpCtrl1.PutFieldText(text24, "학 습 내 용");
            }
            // With no Saturday, the sixth-day row is removed from the template.
            if (array9.Length == 5)
            {
                axHwpCtrl1.MoveToField("#$05");
                axHwpCtrl1.Run("TableCellBlockExtendAbs");
                axHwpCtrl1.Run("TableDeleteRow");
            }
            string[] array18 = new string[6] { "(월)", "(화)", "(수)", "(목)", "(금)", "(토)" };
            for (int num28 = 0; num28 < array9.Length; num28++)
            {
                string text25 = "#$0" + num28;
                axHwpCtrl1.MoveToField(text25);
                if (list2[num28] != "")
                {
                    axHwpCtrl1.PutFieldText(text25, getdd2(list2[num28]) + "\r\n" + array18[num28]);
                }
            }
            haa1.Clear();
            haa.Clear();
            haa1.Add("0_0");
            List<string> list58 = new List<string>();
            List<string> list59 = new List<string>();
            string[] array19 = ((!yangsicmy) ? inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split('ロ') : inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split('ロ'));
            if (item4)
            {
                if (array19.Length >= 1)
                {
                    axHwpCtrl1.PutFieldText("##02", array19[0]);
                }
                try
                {
                    string text26 = "";
                    if (array19[1] == "1")
                    {
                        text26 = inicls.IniControl.getIni(".\\usd.ini", "login", "user") + "\\wbg";
                        axHwpCtrl1.MoveToField("##00");
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.InsertBackgroundPicture("SelectedCell", text26);
                    }
                    if (array19[2] != "0")
                    {
                        text26 = "imd\\wbg" + array19[2];
                        axHwpCtrl1.MoveToField("##02");
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.InsertBackgroundPicture("SelectedCell", text26);
                    }
                }
                catch
                {
                }
            }
            if (flag8)
            {
                if (item4)
                {
                    string[] array20 = new string[4] { "담 임", "부 장", "교 감", "교 장" };
                    string[] array21 = new string[4] { "담 임", "부 장", "교 감", "교 장" };
                    string ini2 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "gul");
                    if (ini2 != "error")
                    {
                        array21 = ini2.Split('ロ');
                    }
                    ini2 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "gulm");
                    int num29 = 4;
                    if (ini2 != "error")
                    {
                        try
                        {
                            num29 = int.Parse(ini2);
                        }
                        catch
                        {
                        }
                    }
                    bool flag14 = false;
                    // Compares only the first num29 labels. The gul and gulm settings must give at
                    // least num29 labels, and num29 must not exceed 4.
                    for (int num30 = 0; num30 < num29; num30++)
                    {
                        if (array20[num30] != array21[num30])
                        {
                            flag14 = true;
                            break;
                        }
                    }
                    if (flag14)
                    {
                        for (int num31 = 0; num31 < num29; num31++)
                        {
                            axHwpCtrl1.PutFieldText("##g" + num31, array21[num31]);
                        }
                    }
                    if (num29 < 4)
                    {
                        if (num29 == 3)
                        {
                            axHwpCtrl1.MoveToField("##g3");
                            axHwpCtrl1.Run("DeleteLine");
                        }
                        else if (num29 == 2)
                        {
                            axHwpCtrl1.MoveToField("##g2");
                            axHwpCtrl1.Run("DeleteLine");
                            axHwpCtrl1.MoveToField("##g3");
                            axHwpCtrl1.Run("DeleteLine");
                        }
                    }
                    // With fewer than 4 signature boxes, the spare cells are merged and the row
                    // widths are spread evenly again.
                    if (num29 != 4)
                    {
                        if (num29 == 2)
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
                        else if (num29 == 3)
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
                for (int num32 = 0; num32 < 22; num32++)
                {
                    axHwpCtrl1.Run("TableResizeRight");
                }
            }
            inicls.IniControl.getIni(".\\usd.ini", "login", "jiyuk");
            string text27 = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
            if (text27 == "error")
            {
                text27 = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
            }
            if (aban == "")
            {
                aban = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aban");
            }
            string text28 = "";
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6") == "1")
            {
                text28 = text27 + "초등학교 ";
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6a") == "1")
            {
                text28 = text28 + syear + "학년 ";
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6b") == "1")
            {
                text28 = text28 + aban + "반 ";
            }
            if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check_name") == "1")
            {
                text28 = text28 + "담임 " + inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aname");
            }
            text28 = text28.Trim();
            if (text28 == "")
            {
                text28 = " ";
            }
            axHwpCtrl1.PutFieldText("##10", gigan);
            axHwpCtrl1.PutFieldText("##11", text28);
            if (list58 != null && list58.Count > 0)
            {
                HWPCONTROLLib.DHwpAction dHwpAction = (HWPCONTROLLib.DHwpAction)axHwpCtrl1.CreateAction("AllReplace");
                HWPCONTROLLib.DHwpParameterSet dHwpParameterSet = (HWPCONTROLLib.DHwpParameterSet)dHwpAction.CreateSet();
                for (int num33 = 0; num33 < list58.Count; num33++)
                {
                    dHwpParameterSet.SetItem("FindString", list58[num33]);
                    dHwpParameterSet.SetItem("ReplaceString", list59[num33]);
                    dHwpParameterSet.SetItem("Direction", 2);
                    dHwpParameterSet.SetItem("IgnoreMessage", 1);
                    dHwpAction.Execute(dHwpParameterSet);
                }
            }
            List<string> list60 = new List<string>();
            List<string> list61 = new List<string>();
            List<string> list62 = new List<string>();
            sselect2 = "Select naeyoung, hang, bang From junbimul where aweekt= " + weekt + " and hakgi = ? order by yuil";
            oleDbCommand = new OleDbCommand(sselect2, Conny);
            oleDbCommand.Parameters.AddWithValue("@hakgi", hakgi);
            oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                list61.Add(oleDbDataReader[0].ToString());
                list60.Add(oleDbDataReader[1].ToString());
                list62.Add(oleDbDataReader[2].ToString());
            }
            oleDbDataReader.Close();
            string text29 = "##j_";
            if (flag)
            {
                for (int num34 = 0; num34 < array9.Length; num34++)
                {
                    string text30 = text29 + num34;
                    if (axHwpCtrl1.FieldExist(text30))
                    {
                        axHwpCtrl1.MoveToField(text30);
                        // A weekday without a supplies row gets an empty cell.
                        axHwpCtrl1.PutFieldText(text30, num34 < list61.Count ? list61[num34] : "");
                    }
                }
            }
            text29 = "#$0s2";
            if (axHwpCtrl1.FieldExist(text29))
            {
                if (flag4)
                {
                    axHwpCtrl1.MoveToField("#$g2");
                    seperate_col_row(array9.Length, 2, axHwpCtrl1);
                    axHwpCtrl1.MoveToField(text29);
                    for (int num35 = 0; num35 < array9.Length; num35++)
                    {
                        axHwpCtrl1.Run("TableRightCell");
                        string text31 = "##b_y" + num35;
                        axHwpCtrl1.SetCurFieldName(text31);
                        axHwpCtrl1.PutFieldText(text31, array9[num35] + "요일");
                    }
                    axHwpCtrl1.MoveToField("##b_y0");
                    axHwpCtrl1.Run("TableLowerCell");
                    for (int num36 = 0; num36 < array9.Length; num36++)
                    {
                        if (num36 != 0)
                        {
                            axHwpCtrl1.Run("TableRightCell");
                        }
                        string text32 = "##b_" + num36;
                        axHwpCtrl1.SetCurFieldName(text32);
                        axHwpCtrl1.PutFieldText(text32, num36 < list62.Count ? list62[num36] : "");
                    }
                    haa1.Add("##b_0");
                }
                else
                {
                    axHwpCtrl1.MoveToField(text29);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            text29 = "#$0s3";
            if (axHwpCtrl1.FieldExist(text29))
            {
                if (flag5)
                {
                    string text33 = get_gajungtongsin(hakgi, weekt, Conny);
                    if (text33 != "")
                    {
                        axHwpCtrl1.PutFieldText("#$g3", text33);
                    }
                    haa1.Add(text29);
                    haa.Add(text29);
                }
                else
                {
                    axHwpCtrl1.MoveToField(text29);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            text29 = "#$0s4";
            if (axHwpCtrl1.FieldExist(text29))
            {
                if (flag7)
                {
                    string text34 = "";
                    text34 = get_suhnae2(form.suh_nae(weekt, dbpath), get_fieldfont_size("#$g4", axHwpCtrl1));
                    if (text34 != "")
                    {
                        axHwpCtrl1.MoveToField(text29);
                        axHwpCtrl1.Run("TableRightCell");
                        string text35 = text29 + "1";
                        axHwpCtrl1.SetCurFieldName(text35);
                        axHwpCtrl1.PutFieldText(text35, text34);
                        haa1.Add(text29);
                    }
                    else
                    {
                        axHwpCtrl1.MoveToField(text29);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableDeleteRow");
                    }
                }
                else
                {
                    axHwpCtrl1.MoveToField(text29);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            text29 = "#$0s7";
            if (axHwpCtrl1.FieldExist(text29))
            {
                if (flag11)
                {
                    string text36 = get_week_hangsa(syear, hakgi, text2, weekt, Connsmmd);
                    if (text36 != "")
                    {
                        axHwpCtrl1.MoveToField(text29);
                        axHwpCtrl1.Run("TableRightCell");
                        string text37 = text29 + "1";
                        axHwpCtrl1.SetCurFieldName(text37);
                        axHwpCtrl1.PutFieldText(text37, text36);
                        haa1.Add(text29);
                    }
                    else
                    {
                        axHwpCtrl1.MoveToField(text29);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableDeleteRow");
                    }
                }
                else
                {
                    axHwpCtrl1.MoveToField(text29);
                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    axHwpCtrl1.Run("TableDeleteRow");
                }
            }
            set_sisu_table(flag9, syear, item4, hakgi, form, weekt, dbpath, Conny);
            text29 = "##2_";
            for (int num37 = 0; num37 < array9.Length; num37++)
            {
                try
                {
                    string text38 = list3[num37];
                    // A day type of 1, 4, 5 or 11 is a lesson day and is filled row by row. Any
                    // other type merges the whole day block into one shaded cell and writes the
                    // name of the holiday, event or vacation in it.
                    if (!(text38 == "1") && !(text38 == "4") && !(text38 == "5") && !(text38 == "11"))
                    {
                        if (text38 == "0" || text38 == "3" || text38 == "7" || text38 == "31" || text38 == "50")
                        {
                            string text39 = text29 + num37 + "0";
                            haa.Add(text39);
                            axHwpCtrl1.MoveToField(text39);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            if (flag10)
                            {
                                axHwpCtrl1.Run("TableRightCell");
                            }
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            set_field_backcolor("", System.Drawing.Color.WhiteSmoke, 0, axHwpCtrl1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            font_set_cellhap();
                            string value = "휴업일";
                            if (text38 == "7")
                            {
                                value = "토요휴업일";
                            }
                            else
                            {
                                value = get_hhname(list2[num37], Connsmmd);
                            }
                            axHwpCtrl1.PutFieldText(text39, spaced_text(value));
                        }
                        else if (text38 == "6")
                        {
                            string text40 = text29 + num37 + "0";
                            haa.Add(text40);
                            axHwpCtrl1.MoveToField(text40);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            if (flag10)
                            {
                                axHwpCtrl1.Run("TableRightCell");
                            }
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            set_field_backcolor("", System.Drawing.Color.WhiteSmoke, 0, axHwpCtrl1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            font_set_cellhap();
                            string value2 = "행사일";
                            value2 = get_hhname(list2[num37], Connsmmd);
                            axHwpCtrl1.PutFieldText(text40, spaced_text(value2));
                        }
                        else if (text38 == "9" || text38 == "19")
                        {
                            string text41 = text29 + num37 + "0";
                            haa.Add(text41);
                            axHwpCtrl1.MoveToField(text41);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            if (flag10)
                            {
                                axHwpCtrl1.Run("TableRightCell");
                            }
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            set_field_backcolor("", System.Drawing.Color.WhiteSmoke, 0, axHwpCtrl1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            font_set_cellhap();
                            string value3 = "여름방학";
                            try
                            {
                                if (text38 == "19")
                                {
                                    value3 = "학년말방학";
                                }
                                else if (int.Parse(list[num37]) > summer_bang_last_anow)
                                {
                                    value3 = "겨울방학";
                                }
                            }
                            catch
                            {
                                value3 = "방학";
                            }
                            axHwpCtrl1.PutFieldText(text41, spaced_text(value3));
                        }
                        else if (text38 == "")
                        {
                            string text42 = text29 + num37 + "0";
                            haa.Add(text42);
                            axHwpCtrl1.MoveToField(text42);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableRightCell");
                            if (flag10)
                            {
                                axHwpCtrl1.Run("TableRightCell");
                            }
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableLowerCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            set_field_backcolor("", System.Drawing.Color.WhiteSmoke, 0, axHwpCtrl1);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            font_set_cellhap();
                            axHwpCtrl1.PutFieldText(text42, " ");
                        }
                        continue;
                    }
                    // With morning activity on, the first row of the day holds that activity, so
                    // it needs one row more than the lesson count. When the total is over 3, the
                    // template's third row is renamed out of the way and the second row is split
                    // into count2 - 2 rows. For example, 5 lessons plus the morning row gives 6
                    // rows: row 1 plus 5 from the split.
                    int count2 = array3[num37].Count;
                    if (flag2)
                    {
                        count2++;
                    }
                    if (count2 > 3)
                    {
                        string text43 = "##2_" + num37 + "2";
                        // Renaming the third-row fields to a shared throwaway name stops them from
                        // clashing with the "##2_<day>2" names that the split rows receive below.
                        axHwpCtrl1.RenameField(text43, "@#$345");
                        axHwpCtrl1.RenameField(text43 + "n", "@#$345");
                        axHwpCtrl1.RenameField(text43 + "c", "@#$345");
                        axHwpCtrl1.RenameField(text43 + "p", "@#$345");
                        string fieldname3 = "##2_" + num37 + "1";
                        axHwpCtrl1.MoveToField(fieldname3);
                        axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.Run("TableRightCell");
                        if (flag10)
                        {
                            axHwpCtrl1.Run("TableRightCell");
                        }
                        seperate_row(count2 - 2);
                    }
                    string text44 = text29 + num37 + "0";
                    axHwpCtrl1.MoveToField(text44);
                    int num38 = 0;
                    if (flag2)
                    {
                        axHwpCtrl1.PutFieldText(text44, "아침활동");
                        set_fieldsell_fontsize(text44, 700, oneime: false, axHwpCtrl1);
                        axHwpCtrl1.PutFieldText(text44 + "n", num37 < list60.Count ? list60[num37] : "");
                        num38++;
                        if (flag10)
                        {
                            axHwpCtrl1.MoveToField(text44 + "n");
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.Run("TableMergeCell");
                            axHwpCtrl1.MoveToField(text44);
                        }
                        axHwpCtrl1.Run("TableLowerCell");
                    }
                    for (int num39 = 0; num39 < array3[num37].Count; num39++)
                    {
                        // num38 shifts lesson rows down by one when the morning-activity row takes
                        // slot 0, so field indexes stay in line with the table rows.
                        int num40 = num39 + num38;
                        text44 = text29 + num37 + num40;
                        haa.Add(text44);
                        haa1.Add(text44);
                        string text45 = subj_shortname(array3[num37][num39]);
                        if ((syear == "1" || syear == "2") && (array3[num37][num39] == "바" || array3[num37][num39] == "슬" || array3[num37][num39] == "즐" || array3[num37][num39] == "통"))
                        {
                            text45 = ch_tong2(array6[num37][num39], array3[num37][num39]);
                        }
                        axHwpCtrl1.SetCurFieldName(text44);
                        axHwpCtrl1.PutFieldText(text44, conv_hakja_subjname(text45, syear, 3));
                        if (flag10)
                        {
                            string[] array22 = new string[2] { "", "" };
                            // The unit and content text are split on 'ノ'. When the content part is
                            // empty, the unit text, with the '◈' marker removed, is used as
                            // content.
                            string[] array23 = array5[num37][num39].Split('ノ');
                            if (array23.Length >= 2)
                            {
                                array22[0] = array23[0].Trim();
                                array22[1] = ((!(array23[1] != "")) ? (weekc + array23[0].Trim().TrimStart('◈')) : (weekc + array23[1].Trim()));
                            }
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(text44 + "nd");
                            axHwpCtrl1.PutFieldText(text44 + "nd", array22[0]);
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(text44 + "n");
                            axHwpCtrl1.PutFieldText(text44 + "n", array22[1]);
                        }
                        else
                        {
                            axHwpCtrl1.Run("TableRightCell");
                            axHwpCtrl1.SetCurFieldName(text44 + "n");
                            axHwpCtrl1.PutFieldText(text44 + "n", array5[num37][num39]);
                        }
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName(text44 + "c");
                        axHwpCtrl1.PutFieldText(text44 + "c", array7[num37][num39]);
                        axHwpCtrl1.Run("TableRightCell");
                        axHwpCtrl1.SetCurFieldName(text44 + "p");
                        axHwpCtrl1.PutFieldText(text44 + "p", array6[num37][num39]);
                        axHwpCtrl1.MoveToField(text44);
                        axHwpCtrl1.Run("TableLowerCell");
                    }
                }
                catch
                {
                    MessageBox.Show("진도표 데이터 에러 발생");
                }
            }
            if (flag6 && item.Count > 0)
            {
                foreach (string item15 in item)
                {
                    string fieldname4 = "##2_" + item15 + "n";
                    axHwpCtrl1.MoveToField(fieldname4);
                    set_field_backcolor("", System.Drawing.Color.PeachPuff, 0, axHwpCtrl1);
                    if (flag10)
                    {
                        fieldname4 = "##2_" + item15 + "nd";
                        axHwpCtrl1.MoveToField(fieldname4);
                        set_field_backcolor("", System.Drawing.Color.PeachPuff, 0, axHwpCtrl1);
                    }
                }
            }
            if (item3.Count > 0)
            {
                foreach (string item16 in item3)
                {
                    string fieldname5 = "##2_" + item16 + "n";
                    axHwpCtrl1.MoveToField(fieldname5);
                    set_field_backcolor("", 13368830, 0, axHwpCtrl1);
                    if (flag10)
                    {
                        fieldname5 = "##2_" + item16 + "nd";
                        axHwpCtrl1.MoveToField(fieldname5);
                        set_field_backcolor("", 13368830, 0, axHwpCtrl1);
                    }
                }
            }
            if (item5 && item2.Count > 0)
            {
                foreach (string item17 in item2)
                {
                    string fieldname6 = "##2_" + item17 + "n";
                    axHwpCtrl1.MoveToField(fieldname6);
                    set_field_backcolor("", System.Drawing.Color.LightCyan, 0, axHwpCtrl1);
                    if (flag10)
                    {
                        fieldname6 = "##2_" + item17 + "nd";
                        axHwpCtrl1.MoveToField(fieldname6);
                        set_field_backcolor("", System.Drawing.Color.LightCyan, 0, axHwpCtrl1);
                    }
                }
            }
            if (adjust_height)
            {
                int num41 = 0;
                int pageCount = axHwpCtrl1.PageCount;
                if (pageCount == 1)
                {
                    List<string> list63 = new List<string>();
                    bool flag15 = false;
                    // Height fitting grows table rows one step at a time while the document stays
                    // on one page. The first pass and pass 5 use haa1, which also holds header and
                    // extra rows; the other passes use haa, which holds only the day and lesson
                    // cells.
                    for (int num42 = 0; num42 < adj_max && !flag15; num42++)
                    {
                        List<string> list64 = haa1;
                        if (num42 >= 1 && num42 != 5)
                        {
                            list64 = haa;
                        }
                        for (int num43 = 0; num43 < list64.Count; num43++)
                        {
                            string fieldname7 = list64[num43];
                            list63.Add(fieldname7);
                            axHwpCtrl1.MoveToField(fieldname7);
                            axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            axHwpCtrl1.Run("TableResizeDown");
                            // When a row grows and the page count changes, every row grown so far
                            // is shrunk again, newest first, until four shrinks have kept the
                            // original page count. At that point fitting stops for good.
                            if (axHwpCtrl1.PageCount != pageCount)
                            {
                                int num44 = 0;
                                for (int num45 = list63.Count - 1; num45 >= 0; num45--)
                                {
                                    axHwpCtrl1.MoveToField(list63[num45]);
                                    axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl1.Run("TableResizeUp");
                                    if (axHwpCtrl1.PageCount != pageCount)
                                    {
                                        continue;
                                    }
                                    num44++;
                                    if (num44 >= 4)
                                    {
                                        flag15 = true;
                                        break;
                                    }
                                }
                                if (flag15)
                                {
                                    break;
                                }
                            }
                            if (text4 != "" && edit_filename == "")
                            {
                                text4 += ".";
                                panel_progress.Refresh();
                                graphics.DrawString(text4, Font, System.Drawing.Brushes.Black, 5f, 8f);
                            }
                            num41++;
                        }
                    }
                }
                else
                {
                    HWPCONTROLLib.DHwpAction dHwpAction2 = (HWPCONTROLLib.DHwpAction)axHwpCtrl1.CreateAction("PageSetup");
                    HWPCONTROLLib.DHwpParameterSet dHwpParameterSet2 = (HWPCONTROLLib.DHwpParameterSet)dHwpAction2.CreateSet();
                    dHwpAction2.GetDefault(dHwpParameterSet2);
                    dHwpParameterSet2.SetItem("ApplyTo", 3);
                    HWPCONTROLLib.DHwpParameterSet dHwpParameterSet3 = (HWPCONTROLLib.DHwpParameterSet)dHwpParameterSet2.CreateItemSet("PageDef", "PageDef");
                    dHwpParameterSet3.SetItem("BottomMargin", 500);
                    dHwpParameterSet3.SetItem("FooterLen", 0);
                    dHwpAction2.Execute(dHwpParameterSet2);
                    if (axHwpCtrl1.PageCount > 1)
                    {
                        dHwpParameterSet3.SetItem("TopMargin", 1000);
                        dHwpParameterSet3.SetItem("HeaderLen", 0);
                        dHwpAction2.Execute(dHwpParameterSet2);
                    }
                    page_margin_edit = true;
                }
            }
            if (graphics != null)
            {
                graphics.Dispose();
            }
            axHwpCtrl1.MoveToField("##02");
            if (savefilename != "")
            {
                axHwpCtrl1.SaveAs(savefilename);
            }
            progressBar1.Value = progressBar1.Maximum;
            // Hides progress and resets the cursor on success only. Exceptions from the earlier
            // queries leave the panel visible.
            panel_progress.Visible = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
