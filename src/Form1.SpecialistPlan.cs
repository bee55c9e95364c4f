/*
 * Builds a weekly plan document in the Hwp editor control from subject lists, hour counts and
 * lesson rows, and saves it when a file name is given. Switches are read from several ini files
 * first. A template is then copied to a free working name and opened. Header fields are filled,
 * and the optional rows are either filled or deleted: the approval box, a text row and the hour
 * table. Lesson rows are joined with 'も' and handed to make_line_set_field_load_db3m_weekjd. The
 * field names gathered in the haa1 and haa fields then drive a loop that grows row heights while
 * the document stays on one page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : System.Windows.Forms.Form
    {
		/// <summary>
		/// w_f에 주간학습계획표를 한/HML 파일에 작성해보자 2019년 11월 
		/// </summary>

        public void weektable_jd(List<string> jundam_list, List<string> binsub, List<int> sisu_gijun, List<int> sisu_now, List<int> sisu_nu, List<string> suhnae, List<string> jdbnae, string hakgi, string gigan, string jname, bool adjust_height /*셀높이조정여부*/, string savefilename, bool yangsicmy)
        {
            // The wait cursor is set back to the default at the end of the method.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// 장식 1번 확인
			string gs = week_dbpath; 
            // The result, hchk, gates writing ##02 and changing the approval labels below.
            bool hchk = applyset_yangsic(gs,yangsicmy);//장식 관련 추가
			
			// g_siilsu_get
			g_siilsu_get.Form1 f_gsg = new g_siilsu_get.Form1(1); // for yunchasi
            
            // The template key is form_name_download: it names the template file under hdb and the
            // working copies under bin2; form_gubun_download and the Korean title go to the row
            // builder.
            string form_gubun_download; string form_name_download; string form_korname_download; // 양식구분 영문으로 처리됨.
            form_gubun_download = "$weektablejd";
            form_name_download = "weektablejd";
            form_korname_download = "주간학습";

            // A drawing surface for progress text exists only when edit_filename is empty; later
            // drawing is guarded by the same condition, so g is not used while null.
            Graphics g = null;
            if (edit_filename == "")
            {
                g = panel_progress.CreateGraphics();
            }

            // The default name is built only when savefilename_many is empty; colons become
            // underscores because Windows file names cannot hold them. Example: jname "A", gigan
            // "1:2" gives "주간학습_A_1_2".
            if (savefilename_many == "")
            {
                savefilenameonly = "주간학습_" + jname + "_" + gigan;
                savefilenameonly = savefilenameonly.Replace(":", "_");
            }

            progressBar1.Value = 0;
            panel_progress.Visible = true;
            form_korname_download = "《 " + form_korname_download + " 》양식를 작성하고 있습니다.";
            if (g != null)
            {
                g.DrawString(form_korname_download, this.Font, Brushes.Black, 5.0f, 8.0f);
            }
            //화일명 양식명을 조작한다.
            string dfilename;
            // If the template is missing under hdb, it is copied from hdb2 with overwrite, so the
            // copy step below always has a source.
            dfilename = @"hdb\" + form_name_download;
            if (!File.Exists(Path.GetFullPath(dfilename)))
            {
                File.Copy(@"hdb2\" + form_name_download, dfilename, true); //없으면 2번에서 복사
            }

            // Each switch stays false unless its smm.ini key in section jugan reads exactly "1";
            // an exception while reading also leaves it false.
            bool junbiadd = false;
            bool vbase = false;
            bool jujaetong = false;
            bool suhview = false;
            bool gulview = false;
            bool sisuview = false;
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check4") == "1")
                {
                    // check4 controls the hour table row #$0s5.
                    sisuview = true;
                }
            }
            catch
            {
            }

            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check1") == "1")
                {
                    // check1 controls whether the approval box is kept and relabelled or deleted.
                    gulview = true;
                }
            }
            catch
            {
            }

            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "jujaetong") == "1")
                {
                    // jujaetong lets a non-empty column 14 of a lesson row turn its bigo_i entry
                    // into "j".
                    jujaetong = true;
                }
            }
            catch    // 위의 조건이 오류가 발생했을때의 실행될 문장
            {
            }
            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "suhview") == "1")
                {
                    // suhview controls the text row at #$0s4.
                    suhview = true;
                }
            }
            catch    // 위의 조건이 오류가 발생했을때의 실행될 문장
            {
            }

            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check2") == "1")
                {
                    // check2 is passed to jfix_bigo for the last column.
                    junbiadd = true;
                }
            }
            catch    // 위의 조건이 오류가 발생했을때의 실행될 문장
            {
            }

            try
            {
                if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check9") == "1")
                {
                    // check9 appends column 10 of a lesson row, in 【】 brackets, to the 차시 column.
                    vbase = true;
                }
            }
            catch    // 위의 조건이 오류가 발생했을때의 실행될 문장
            {
            }

            string fname = "";
            // A non-empty testfile is opened directly and the template copy is skipped; on both
            // paths RegisterModule is called before Open.
            if (testfile != "")
            {
                fname = testfile;
                this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                this.axHwpCtrl1.Open(fname);
            }
            else
            {
                // 한/글 컨트롤에 파일 열기
                string hfilename = System.IO.Path.GetFileName(form_name_download);
                string orgfolder = "";
                // form_name_download has no folder part, so the names match and the copy source is
                // hdb\weektablejd.
                if (hfilename == form_name_download)
                {
                    orgfolder = @"hdb\";
                }

                string artificial_folder = @"bin2\";
                // Copies the template to the first unused name from "weektablejd0" to
                // "weektablejd199" under bin2 and opens that copy, so the editor works on a
                // private file and the template under hdb stays as it is. When all 200 names are
                // taken, fname ends empty.
                for (int i = 0; i < 200; i++)
                {
                    fname = artificial_folder + hfilename + i.ToString();
                    if (!File.Exists(Path.GetFullPath(fname)))
                    {
                        File.Copy(orgfolder + form_name_download, fname, true);

                        break;
                    }
                    fname = "";
                }

                // No free name was found; the method returns before anything is opened or filled.
                if (fname == "")
                {
                    return;
                }

                this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                this.axHwpCtrl1.Open(fname);
            }

            // haa1 and haa collect field names for the height passes; clearing them drops names
            // from an earlier run. haa1 also receives #$0s4 when that row is filled.
            haa1.Clear();

            haa.Clear();


            List<string> replacestring_afterskill = new List<string>();
            List<string> replacestring_afterskill2 = new List<string>();

            string[] shn2 = null;
			// yangsicmy reads the personal weektable.ini. Otherwise the file name is prefixed with
			// gs, the DB folder.
			if (yangsicmy == true)
			{
				// The weekset value is split on 'ロ'; Split returns at least one element for any
				// string, so the Length check passes whenever a value is returned.
				shn2 = inicls.IniControl.getIni (".\\weektable.ini", "weektable", "weekset"). Split('ロ');
			}
			else
			{
				shn2 = inicls.IniControl.getIni (".\\"+gs+"weektable.ini", "weektable", "weekset"). Split('ロ');
			}
            if (hchk == true && shn2.Length >= 1)
            {
                this.axHwpCtrl1.PutFieldText("##02", shn2[0]);
			}

            if (gulview == true)
            {
                if (hchk == true)
                {
                    // dfat holds the default labels, and fatinput starts as the same four. A gul
                    // value replaces fatinput, unless it reads "error".
                    string[] dfat = { "담 당", "부 장", "교 감", "교 장" };
                    string[] fatinput = { "담 당", "부 장", "교 감", "교 장" };
                    string shn1 = inicls.IniControl.getIni (".\\weektable.ini", "weektable", "gul");
                    if (shn1 != "error")
                    {
                        fatinput = shn1.Split('ロ');
                    }
                    shn1 = inicls.IniControl.getIni (".\\weektable.ini", "weektable", "gulm");
                    // fatm is the number of label columns: it is 4 unless gulm parses as an int.
                    int fatm = 4;
                    if (shn1 != "error")
                    {
                        try
                        {
                            fatm = int.Parse (shn1);
                        }
                        catch
                        {
                        }
                    }
                    // 직위 변경하기
                    bool gulchanged = false;
                    // The fields are rewritten only if one of the first fatm labels differs from
                    // its default. Example: gul "담 당ロ교 감ロ교 장" with gulm 3 differs at index 1, so
                    // ##g0 to ##g2 are written.
                    for (int i = 0; i < fatm; i++)
                    {
                        if (dfat[i] != fatinput[i])
                        {
                            gulchanged = true;
                            break;
                        }
                    }
                    if (gulchanged == true)
                    {
                        for (int i = 0; i < fatm; i++)
                        {
                            this.axHwpCtrl1.PutFieldText ("##g" + i.ToString(), fatinput[i]);
                        }
                    }

                    // With 3 columns the ##g3 position is removed through DeleteLine; with 2
                    // columns, ##g2 and then ##g3.
                    if (fatm < 4)
                    {
                        if (fatm == 3)
                        {
                            this.axHwpCtrl1.MoveToField ("##g3");
                            this.axHwpCtrl1.Run ("DeleteLine");
                        }
                        else if (fatm == 2)
                        {
                            this.axHwpCtrl1.MoveToField ("##g2");
                            this.axHwpCtrl1.Run ("DeleteLine");
                            this.axHwpCtrl1.MoveToField ("##g3");
                            this.axHwpCtrl1.Run ("DeleteLine");
                        }
                    }


                    if (fatm != 4)
                    {
                        // With 2 columns, ##g1 is merged with the two cells to its right, in both
                        // the ##g row and the ##gg row. With 3, ##g2 is merged with one cell.
                        if (fatm == 2)
                        {
                            this.axHwpCtrl1.MoveToField ("##g1");
                            this.axHwpCtrl1.Run ("TableCellBlockExtendAbs");
                            this.axHwpCtrl1.Run ("TableRightCell");
                            this.axHwpCtrl1.Run ("TableRightCell");
                            this.axHwpCtrl1.Run ("TableMergeCell");
                            this.axHwpCtrl1.MoveToField ("##gg1");
                            this.axHwpCtrl1.Run ("TableCellBlockExtendAbs");
                            this.axHwpCtrl1.Run ("TableRightCell");
                            this.axHwpCtrl1.Run ("TableRightCell");
                            this.axHwpCtrl1.Run ("TableMergeCell");
                        }
                        else if (fatm == 3)
                        {
                            this.axHwpCtrl1.MoveToField ("##g2");
                            this.axHwpCtrl1.Run ("TableCellBlockExtendAbs");
                            this.axHwpCtrl1.Run ("TableRightCell");
                            this.axHwpCtrl1.Run ("TableMergeCell");
                            this.axHwpCtrl1.MoveToField ("##gg2");
                            this.axHwpCtrl1.Run ("TableCellBlockExtendAbs");
                            this.axHwpCtrl1.Run ("TableRightCell");
                            this.axHwpCtrl1.Run ("TableMergeCell");
                        }

                        // After merging, widths are spread evenly over the ##g1 and ##gg1 rows so
                        // the remaining columns stay equal.
                        this.axHwpCtrl1.MoveToField ("##g1");
                        this.axHwpCtrl1.Run ("TableCellBlockRow");
                        this.axHwpCtrl1.Run ("TableDistributeCellWidth");
                        this.axHwpCtrl1.MoveToField ("##gg1");
                        this.axHwpCtrl1.Run ("TableCellBlockRow");
                        this.axHwpCtrl1.Run ("TableDistributeCellWidth");

                    }
                }
            }
            else
            {
                // Without gulview, the approval box is removed, ##00 is aligned left, and
                // ##01 is widened by 22 resize steps to take up the freed space.
                if (this.axHwpCtrl1.MoveToField ("##g0"))
                {
                    // These steps run only when ##g0 exists, since MoveToField returns false
                    // otherwise.
                    this.axHwpCtrl1.Run ("SelectCtrlFront");
                    this.axHwpCtrl1.Run ("Delete");
                    this.axHwpCtrl1.MoveToField ("##00");
                    this.axHwpCtrl1.Run ("MoveLeft");
                    this.axHwpCtrl1.Run ("ParagraphShapeAlignLeft");
                    this.axHwpCtrl1.MoveToField ("##01");
                    this.axHwpCtrl1.Run ("TableCellBlock");
                    for (int i = 0; i < 22; i++)
                        this.axHwpCtrl1.Run ("TableResizeRight");
                }
            }
            //// 우측상단란 전담교사명 입력하기

            //// 전담지역 설정값 확인하기
            string jiyuk = inicls.IniControl.getIni (".\\usd.ini", "login", "jiyuk");
            //// 전담지역 설정값 확인하기
            string jiyuk2 = inicls.IniControl.getIni (".\\usd.ini", "login", "ahak2") + "초등학교 전담: " + jname;

			// The period goes to ##10 and the name to ##11.
			this.axHwpCtrl1.PutFieldText("##10", gigan);
            this.axHwpCtrl1.PutFieldText("##11", jname);

            // 치환 문자열을 미리 만들어 놓고 합니다.
            if (replacestring_afterskill != null && replacestring_afterskill.Count > 0)
            {
                HWPCONTROLLib.DHwpAction rpt1 = (HWPCONTROLLib.DHwpAction)this.axHwpCtrl1.CreateAction("AllReplace");
                HWPCONTROLLib.DHwpParameterSet rpst1 = (HWPCONTROLLib.DHwpParameterSet)rpt1.CreateSet();
                for (int ij = 0; ij < replacestring_afterskill.Count; ij++)
                {
                    rpst1.SetItem("FindString", replacestring_afterskill[ij]);
                    rpst1.SetItem("ReplaceString", replacestring_afterskill2[ij]);
                    rpst1.SetItem("Direction", 2); //2 - 문서 전체
                    rpst1.SetItem("IgnoreMessage", 1); // 1 - 메시지 없음        
                    rpt1.Execute(rpst1);
                }
            }

            // The #$0s2 row is deleted when present.
            string replacestring_buncode = "#$0s2";
            if (this.axHwpCtrl1.FieldExist(replacestring_buncode))
            {
                this.axHwpCtrl1.MoveToField(replacestring_buncode);
                this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
                this.axHwpCtrl1.Run("TableDeleteRow");
            }

            // The #$0s3 row is deleted with no existence check beforehand.
            replacestring_buncode = "#$0s3";
            this.axHwpCtrl1.MoveToField(replacestring_buncode);
            this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
            this.axHwpCtrl1.Run("TableDeleteRow");

            replacestring_buncode = "#$0s4";
            if (this.axHwpCtrl1.FieldExist(replacestring_buncode))
            {
                if (suhview == true)
                {
                    string suhstring = "";
                    // The font size of field #$g4 is passed to get_suhnae2 to format suhnae. An
                    // empty result deletes the row, as when suhview is off.
                    int fsize = get_fieldfont_size("#$g4", this.axHwpCtrl1);
                    suhstring = get_suhnae2(suhnae, fsize);
                    if (suhstring != "")
                    {
                        this.axHwpCtrl1.MoveToField(replacestring_buncode);
                        // The cell right of #$0s4 is named #$0s41 and given the text. #$0s4 goes
                        // into haa1, so this row is grown only in passes 0 and 5.
                        this.axHwpCtrl1.Run("TableRightCell");
                        string tmpstr = replacestring_buncode + "1";
                        this.axHwpCtrl1.SetCurFieldName(tmpstr);
                        this.axHwpCtrl1.PutFieldText(tmpstr, suhstring);

                        haa1.Add(replacestring_buncode);
                    }
                    else
                    {
                        this.axHwpCtrl1.MoveToField(replacestring_buncode);
                        this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
                        this.axHwpCtrl1.Run("TableDeleteRow");
                    }
                }
                else
                {
                    this.axHwpCtrl1.MoveToField(replacestring_buncode);
                    this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    this.axHwpCtrl1.Run("TableDeleteRow");
                }
            }

            replacestring_buncode = "#$0s5";
            if (this.axHwpCtrl1.FieldExist(replacestring_buncode))
            {
                if (sisuview == true)
                {
                    List<string> subjlist1 = new List<string>();
                    List<int> jungsilist1 = new List<int>();
                    List<int> sunglist1 = new List<int>();
                    List<int> chaelist1 = new List<int>();
                    int ijungsi = 0;
                    int isung = 0;
                    int iyein = 0;
                    int ivalue = 0;
                    // Subjects in binsub, and those whose first '-' part is "창체", are skipped.
                    // sisu_gijun, sisu_now and sisu_nu are read at the same index, so each must be
                    // at least as long as jundam_list. Example: "국어-1", "창체-2", "수학-3" with binsub
                    // empty keep indices 0 and 2, so ivalue is 2 and the totals add those two
                    // entries.
                    for (int i = 0; i < jundam_list.Count; i++)
                    {
                        if (!binsub.Contains (jundam_list[i]))
                        {
                            string[] shs2 = jundam_list[i].Split ('-');
                            if (shs2[0] != "창체") //20070721 창의적 체험활동 시수까지 나오는 버그
                            {
                                ivalue++;
                                subjlist1.Add (fix_jname_sisup (shs2));
                                jungsilist1.Add (sisu_gijun[i]);
                                sunglist1.Add (sisu_now[i]);
                                chaelist1.Add (sisu_nu[i]);
                                ijungsi += sisu_gijun[i];
                                isung += sisu_now[i];
                                iyein += sisu_nu[i];
                            }
                        }
                    }

                    // The block from #$s00 is extended down three rows, then seperate_col is given
                    // the kept subject count.
                    this.axHwpCtrl1.MoveToField("#$s00");
                    this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    this.axHwpCtrl1.Run("TableLowerCell");
                    this.axHwpCtrl1.Run("TableLowerCell");
                    this.axHwpCtrl1.Run("TableLowerCell");

                    this.seperate_col(ivalue);

                    this.axHwpCtrl1.MoveToField("#$s00");
                    // With no subject left after filtering, the first cell stays empty.
                    this.axHwpCtrl1.PutFieldText("#$s00", subjlist1.Count > 0 ? subjlist1[0] : "");
                    for (int pp = 1; pp < subjlist1.Count; pp++)
                    {
                        this.axHwpCtrl1.Run("TableRightCell");
                        string tmpstr = "#$s0" + pp.ToString();
                        this.axHwpCtrl1.SetCurFieldName(tmpstr);
                        this.axHwpCtrl1.PutFieldText(tmpstr, subjlist1[pp]);
                    }

                    string hsisuyul = inicls.IniControl.getIni(".\\smm.ini", "jugan", "hsisu");
                    // An hsisu value of "1" or "2" labels the table with the semester; any other
                    // value labels it as annual.
                    if (hsisuyul == "1" || hsisuyul == "2")
                    {
                        this.axHwpCtrl1.PutFieldText("#$0s5", "시수표\r\n(" + hakgi + "학기)");
                    }
                    else
                    {
                        this.axHwpCtrl1.PutFieldText("#$0s5", "시수표\r\n(연간)");
                    }


                    // Each of the three rows is extended in the same way: move to the last named
                    // cell, step right and name the new cell. Example: pp 0 goes from #$si0 to
                    // #$si00, and pp 1 from #$si00 to #$si01.
                    string cellname;
                    string prev_si0 = "#$si0";
                    string prev_si1 = "#$si1";
                    string prev_si2 = "#$si2";
                    for (int pp = 0; pp < subjlist1.Count; pp++)
                    {
                        this.axHwpCtrl1.MoveToField(prev_si0);
                        cellname = "#$si0" + pp.ToString();
                        this.axHwpCtrl1.Run("TableRightCell");
                        this.axHwpCtrl1.SetCurFieldName(cellname);
                        this.axHwpCtrl1.PutFieldText(cellname, jungsilist1[pp].ToString());
                        prev_si0 = cellname;

                        this.axHwpCtrl1.MoveToField(prev_si1);
                        cellname = "#$si1" + pp.ToString();
                        this.axHwpCtrl1.Run("TableRightCell");
                        this.axHwpCtrl1.SetCurFieldName(cellname);
                        this.axHwpCtrl1.PutFieldText(cellname, sunglist1[pp].ToString());
                        prev_si1 = cellname;

                        this.axHwpCtrl1.MoveToField(prev_si2);
                        cellname = "#$si2" + pp.ToString();
                        this.axHwpCtrl1.Run("TableRightCell");
                        this.axHwpCtrl1.SetCurFieldName(cellname);
                        this.axHwpCtrl1.PutFieldText(cellname, chaelist1[pp].ToString());
                        prev_si2 = cellname;
                    }

                    // The totals of the three counts go into #$s_t1 to #$s_t3.
                    cellname = "#$s_t1";
                    this.axHwpCtrl1.PutFieldText(cellname, ijungsi.ToString());
                    cellname = "#$s_t2";
                    this.axHwpCtrl1.PutFieldText(cellname, isung.ToString());
                    cellname = "#$s_t3";
                    this.axHwpCtrl1.PutFieldText(cellname, iyein.ToString());


                }
                else
                {
                    this.axHwpCtrl1.MoveToField(replacestring_buncode);
                    this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
                    this.axHwpCtrl1.Run("TableDeleteRow");
                }
            }

            {

                bool yunchacomp = false;
                string yunchadata = inicls.IniControl.getIni(".\\printhml.ini", "set", "yunchasifix");
                if (yunchadata == "1") // 1 = 쓰기 차시수 출력, 0 - 쓰기차시수 출력 안함
                {
                    yunchacomp = true;
                }

                // 차시 수정 자료실을 탈 수 있도록 조치
            
                List<string>[] hmelust = null;
                // Distinct non-empty results of fixsj_subj are joined with commas in first-seen
                // order. Example: A, B, A gives "A,B". get_yunchasi_conv later uses the table
                // returned for these and hakgi.
                if (yunchacomp == true)
                {
                    // 과목 일람표
                    List<string> subj_list20070718 = f_gsg.jundam_subj_tablelist("");
                    string set_that_year = "";
                    List<string> set_that_year_li = new List<string>();
                    foreach (string tk in subj_list20070718)
                    {
                        string tm = fixsj_subj(tk);
                        if (tm != "" && !set_that_year_li.Contains(tm))
                        {
                            set_that_year_li.Add(tm);
                            set_that_year = set_that_year + tm + ",";
                        }
                    }
                    // 과목별 년도별 차시 수
                    simple_hy.Form1 f_sh = new simple_hy.Form1(1);
                    hmelust = f_sh.get_yunchasiset_jd(set_that_year.TrimEnd(','), hakgi);
                    f_sh.Dispose();

                }





                //// 수업차시 명기하기 및 테이블 내용 만들기
                List<string> tablewr = new List<string>(30);
                List<string> bigo_i = new List<string>(30);
                List<string> bigo_j = new List<string>(30);
                // The header row has eight columns joined by 'も', and every lesson row below is
                // joined the same way so the columns line up.
                tablewr.Add("날짜" + 'も' + "교시" + 'も' + "과목" + 'も' + "단원" + 'も' + "학습내용" + 'も' + "차시" + 'も' + "쪽수" + 'も' + "비고");


                foreach (string g4 in jdbnae)
                {
                    // Each lesson entry is split on 'も', and indices up to 15 are read, so every
                    // entry must have at least 16 parts.
                    string[] bt = g4.Split('も');
                    string yuchabunby = bt[4];
                    // bt[4] is converted only when conversion is on, the column is non-empty and
                    // jfix_subtable maps the subject to something non-empty.
                    if (yunchacomp == true && yuchabunby != "")
                    {
                        string ysubj_list = jfix_subtable(bt[2]);
                        if (ysubj_list != "")
                        {
                            yuchabunby = get_yunchasi_conv(ysubj_list, bt[3], yuchabunby, hmelust);
                        }
                    }

                    if (vbase == true)
                    {
                        if (bt[10] != "")
                        {
                            yuchabunby = yuchabunby + "【" + bt[10] + "】";
                        }
                    }
                    // A line break is put before each '(' of the date. Example: "3/2(x)" becomes
                    // "3/2\r\n(x)". Pages are joined from bt[6] and bt[7] after trimming.
                    string joinbody = bt[0].Replace("(", "\r\n(") + "も" + bt[1] + "も" + jfix_sub(bt[2]) + "も" + bt[3] + "も" + yuchabunby + "も" + bt[5] + "も" + jfix_page(bt[6].Trim(), bt[7].Trim()) + "も" + jfix_bigo(bt[9], bt[8], junbiadd);
                    tablewr.Add(joinbody);


                        // bigo_i and bigo_j gain one entry per lesson row, in step with tablewr
                        // after its header.
                        if (bt[14]=="" || jujaetong == false)
                        {
                            bigo_i.Add(bt[15]);
                        }
                        else
                        {
                            bigo_i.Add("j");
                        }


                        bigo_j.Add(bt[11]);                    
                    
                }

                // The row builder receives the joined rows, the two bigo lists, the control and
                // the progress surface.
                make_line_set_field_load_db3m_weekjd(tablewr, form_name_download, "", null, null, false, 7, "날짜", "날짜", "1", "", null, null, edit_past_clipboard, edit_dell_clipboard, "", false, form_gubun_download, "", null, null, 0, this.axHwpCtrl1, form_korname_download, g, null, true, bigo_i, bigo_j);
                // Count - 1 skips the header, so one name, "1_0", "1_1" and so on, is added to
                // both lists for each data row.
                for (int i = 0; i < tablewr.Count - 1; i++)
                {
                    string adjnname;
                        adjnname = "1_" + i.ToString();
                        haa1.Add(adjnname);
                    
                        haa.Add(adjnname);
                }
            }

            // 셀높이 조정
            if (adjust_height == true)
            {
                // Growing is tried only on a one-page document; longer documents get their margins
                // shrunk instead.
                int pagecount = this.axHwpCtrl1.PageCount;
                if (pagecount == 1)
                {
                    List<string> adjdone_list = new List<string>();
                    bool adjstop = false;
                    for (int ad = 0; ad < adj_max && adjstop == false; ad++)
                    {
                        List<string> adjlist = haa1;
                        // Passes 0 and 5 use haa1, which can include #$0s4; the other passes use
                        // haa. adjdone_list keeps growing across passes.
                        if (ad >= 1 && ad != 5)
                        {
                            adjlist = haa;
                        }
                        for (int ae = 0; ae < adjlist.Count; ae++)
                        {
                            string adjname = adjlist[ae];
                            adjdone_list.Add(adjname);
                            this.axHwpCtrl1.MoveToField(adjname);
                            this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
                            this.axHwpCtrl1.Run("TableResizeDown");
                            // When a step spills onto a new page, the grown cells are shrunk in
                            // reverse order. Each shrink that leaves the original page count
                            // counts once, and after four such shrinks all passes stop.
                            if (this.axHwpCtrl1.PageCount != pagecount)
                            {
                                int backcount = 0;
                                for (int ag = adjdone_list.Count - 1; ag >= 0; ag--)
                                {
                                    this.axHwpCtrl1.MoveToField(adjdone_list[ag]);
                                    this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
                                    this.axHwpCtrl1.Run("TableResizeUp");
                                    if (this.axHwpCtrl1.PageCount == pagecount)
                                    {
                                        backcount++;
                                        if (backcount >= 4)
                                        {
                                            adjstop = true;
                                            break;
                                        }
                                    }
                                }
                                if (adjstop == true)
                                {
                                    break;
                                }
                            }
                            // One dot is appended to the progress text for each cell processed,
                            // then the panel is redrawn.
                            if (form_korname_download != "" && edit_filename == "")
                            {
                                form_korname_download += ".";
                                panel_progress.Refresh();
                                g.DrawString(form_korname_download, this.Font, Brushes.Black, 5.0f, 8.0f);
                            }
                        }
                    }
                }
                else
                {
                    HWPCONTROLLib.DHwpAction pact = (HWPCONTROLLib.DHwpAction)this.axHwpCtrl1.CreateAction("PageSetup");
                    HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)pact.CreateSet();
                    pact.GetDefault(pset);
                    // ApplyTo 3 with a bottom margin of 500 and no footer is applied first. If the
                    // document still spans more than one page, a top margin of 1000 and no header
                    // are applied as well.
                    pset.SetItem("ApplyTo", 3);
                    HWPCONTROLLib.DHwpParameterSet pdef = (HWPCONTROLLib.DHwpParameterSet)pset.CreateItemSet("PageDef", "PageDef");
                    pdef.SetItem("BottomMargin", 500);
                    pdef.SetItem("FooterLen", 0);
                    pact.Execute(pset);
                    if (this.axHwpCtrl1.PageCount > 1)
                    {
                        pdef.SetItem("TopMargin", 1000);
                        pdef.SetItem("HeaderLen", 0);
                        pact.Execute(pset);
                    }
                    page_margin_edit = true;
                }
            }

            if (g != null)
            {
                g.Dispose();
            }
            // The caret is moved to ##02 before saving. Without a save name, the document stays
            // open unsaved in the control, and the working copy under bin2 stays on disk.
            this.axHwpCtrl1.MoveToField("##02");
            
            if (savefilename != "")
            {
                this.axHwpCtrl1.SaveAs(savefilename);
            }
			f_gsg.Dispose();

            this.progressBar1.Value = this.progressBar1.Maximum;
            this.panel_progress.Visible = false;
            System.Windows.Forms.Cursor.Current = Cursors.Default;

        }


    }
}
