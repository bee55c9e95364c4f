/*
 * Fills a table in the document held by an AxHwpCtrl with text records, then merges, styles and
 * resizes it, and separately formats template fields from settings in printhml.ini.
 * make_line_set_field_load_db3m_weekjd does this in one long pass. It reads control strings stored
 * in field names that begin with "#$", and it names each table cell "column_row" as it writes
 * record text. The later merge, thick-line, formula and height steps find cells only by those
 * names, so the fill loop must run before them. Nearly every control action works on the current
 * cursor or cell block, so each step first calls MoveToField and then its Run calls.
 * set_printhml_font sorts field names into groups by prefix and passes each group to the
 * ff_font_and_size overloads, which set font, size, fill and alignment on a cell block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HWPCONTROLLib;
using AxHWPCONTROLLib;


namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : System.Windows.Forms.Form
    {
        ////////////////////////////////week begin

        // 파일을 생성한다.
        private bool make_line_set_field_load_db3m_weekjd(List<string> dbarr, string hwpfile,
            string open_file, List<string> st_old, List<string> st_new,
            bool adjust_height, int downnum, string hap_colume,
            string thickline, string adjcolnumidx, string savefilename,
            List<string> insertfile_inbookmark, List<string> dellbookmark,
            bool past_clipboard, bool delet_pasted,
            string adjust_paperblank, bool adjust_tablewidth, string jgiho, string bookmarkfiledir,
            List<string> st_old2, List<string> st_new2, int maxpage, AxHwpCtrl axHwpCtrl,
            string yname,Graphics g, List<string> dellfield,bool is_hapsell ,
            List<string> a_ilsu,List<string> a_sungch )
        {
            // Returns true once the whole pass, including any save, has run, and false when dbarr
            // is null or empty or when any step throws. dbarr[0] is the header of column names and
            // each later entry is one record, all split on 'も'. a_ilsu and a_sungch must hold an
            // entry for each record index, and st_new and st_new2 must be at least as long as
            // st_old and st_old2. A shorter list throws, and the outer catch turns that into
            // false.
            try
            {
                // 파일을 생성한다.
                if (dbarr == null || dbarr.Count == 0)
                {
                    // Nothing has touched the control yet at this point, so an empty input leaves
                    // the document unchanged.
                    return false;
                }

                // Number of records, not counting the header. For example, four strings in dbarr
                // give 3 records, so data rows 0 to 2 are filled and named "c_0" to "c_2".
                int reccount_db = dbarr.Count - 1;

                // 먼저 스트링 치환을 위해 선언.
                if (st_old != null && st_old.Count > 0)
                {
                    // These pairs run on the template before any record text is written, so they
                    // never change record data. The st_old2 pairs further down run after the table
                    // is filled.
                    DHwpAction actReplace = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    DHwpParameterSet Repset = (DHwpParameterSet)actReplace.CreateSet();
                    for (int i = 0; i < st_old.Count; i++)
                    {
                        // Each find string is paired with the replacement at the same index.
                        // Direction and IgnoreMessage are set again on every pass because the same
                        // parameter set is reused.
                        Repset.SetItem("FindString", st_old[i]);
                        Repset.SetItem("ReplaceString", st_new[i]);
                        Repset.SetItem("Direction", 2);
                        Repset.SetItem("IgnoreMessage", 1);

                        actReplace.Execute(Repset);
                    }
                }

                // 여기서 필드명을 읽어온다. 차후 행이나 열수가 변할 때 추가되는 필드명은,
                // 앞의 생성 원리가 보이면 만들어지는 것이라고 본다.
                // 꼭 메모리에 읽어둘 필요는 없다.
                List<string> fields = new List<string>();
                // Field names come back joined by the character with code 2. Only entries longer
                // than 3 characters that start with "#$" are kept, and these are split further on
                // '&'. For example, "#$4a^b&#$7c" adds "#$4a^b" and "#$7c". The third character
                // then selects the step: 4 the shown columns, 6 merging, 7 thick lines, 8 formulas
                // and 5 the height column.
                string strfnames = axHwpCtrl.GetFieldList();
                string[] strsf = strfnames.Split((char)2);
                foreach (string stri in strsf)
                {
                    if (stri.Length > 3 && stri.Substring(0, 2) == "#$")
                    {
                        string[] strsg = stri.Split('&');
                        foreach (string strh in strsg)
                        {
                            fields.Add(strh);
                        }
                    }
                }

                // 메세지 로딩바에서 아래를 버린다. 그리고 페이지번호도 구현해본다.
                send_event_progress(1);
                
                // 미리 복사된 테이블을 양식위에 붙여넣기한다.
                if (past_clipboard)
                {
                    // The paste runs only when the clipboard holds text. Any exception from it is
                    // swallowed, so a failed paste does not abort the fill.
                    if (Clipboard.GetText() != "")
                    {
                        try { this.paste_clipboard_top("", axHwpCtrl); }
                        catch { }
                    }
                }

                // 여기서 먼저 열수를 조사한다.
                int cell_colnum = 1;
                // Counts the template's columns from cell 0_0. Each move right adds one, until
                // GetTableCellAddr(0) returns 0 or 500 moves are made. For example, if four moves
                // succeed and the fifth returns 0, cell_colnum is 5. This count bounds the naming
                // loop below.
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 500; i++) // 최대 500열까지만 조사한다.
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0) break;
                    cell_colnum++;
                }

                ///////////////////////////////////////////////////////////////////////////////
                // 다시 문서의 첫섹션으로 왔으므로, [원본 그림 가져오기] 하는 부분이 위치하였다.
                if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 && insertfile_inbookmark[0] != "-1")
                {
                    // A first entry of "-1" turns the step off and an empty first entry uses the
                    // folder-only overload. Otherwise each entry is split on 'レ', and its first
                    // two parts go to the four-argument overload together with bookmarkfiledir.
                    // Entries without 'レ' are skipped.
                    if (insertfile_inbookmark[0] == "")
                    {
                        this.insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {
                        foreach (string strdiifn in insertfile_inbookmark)
                        {
                            string[] strdsd = strdiifn.Split('レ');
                            if (strdsd.Length > 1)
                            {
                                this.insert_file_to_bookmark(strdsd[0], strdsd[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }
                    }
                }

                // Each non-empty name is deleted with the flag true. Empty names are skipped, so a
                // list like {""} is harmless.
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    foreach (string strdb in dellbookmark)
                    {
                        if (strdb != "")
                        {
                            this.delete_bookmark(strdb, true, axHwpCtrl);
                        }
                    }
                }

                send_event_progress(1);

                ///////////////////////////////////////////////////////////////////////////////

                // 이제 selcol을 처리하는 로직을 만들어서 보임여부를 결정한다.
                List<int> showlist = new List<int>(); // 보일것을 갖는다.

                string selcol = "";
                List<string> xyarr = new List<String>();
                List<string> dbarr2 = new List<String>();
                // Header column names are the lookup table for the "#$4" selection below.
                dbarr2 = new List<string>(dbarr[0].Split(new char[] { 'も' }));
                foreach (string stxy in fields)
                {
                    if (stxy.Substring(0, 3) == "#$4")
                    {
                        selcol = stxy.Substring(3);
                        break;
                    }
                }
                // showlist maps each template column to a source column index, or to -1 when the
                // name is not in the header. For example, with header "aもbもc" and a "#$4" value of
                // "c^x^a", xyarr is [c,x,a] and showlist is [2,-1,0]. Template column 0 shows c,
                // column 1 stays empty and column 2 shows a. Without "#$4", column n shows header
                // column n. Either way, an index into xyarr is a template column number, and the
                // merge and thick-line steps depend on that.
                if (selcol == "")
                {
                    xyarr = dbarr2;
                    for (int xyi = 0; xyi < dbarr2.Count; xyi++)
                    {
                        showlist.Add(xyi);
                    }
                }
                else
                {
                    xyarr = new List<string>(selcol.Split('^'));
                    for (int xyi3 = 0; xyi3 < xyarr.Count; xyi3++)
                    {
                        int xyi2 = dbarr2.IndexOf(xyarr[xyi3]);
                        showlist.Add(xyi2);
                    }
                }

                send_event_progress(1);

                // Template columns at index currcol or above get no record data.
                int currcol = showlist.Count;

                // 만일 레코드가 n개라면, 요구되는 전체 행수는 레코드갯수 + 2가 된다.
                // 그런데 이미 먼저 필드명이 정해졌으므로, 첫행과 현재 행을 비교하여 레코드 갯수만큼 로우 생성명 필요에 따라 로우를 생성해준다.
                axHwpCtrl.MoveToField("0_0");
                // The template starts with two data rows. The second row is reused for record 1 by
                // moving down, and each later record gets an appended row, with the first cell of
                // each row named as it is reached. For example, with 4 records the moves give
                // "0_1" by TableLowerCell, then "0_2" and "0_3" by TableAppendRow. With 0 or 1
                // record the loop does not run, and the surplus template row is removed after the
                // fill.
                for (int j = 1; j < reccount_db; j++)
                {
                    string newgridf = "0_" + j.ToString();
                    if (j == 1)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    else
                    {
                        axHwpCtrl.Run("TableAppendRow");
                    }
                    axHwpCtrl.SetCurFieldName(newgridf);
                }

                send_event_progress(1);
                
                // 파일불러오기는 다 끝났다.

                // 처음부터 끝까지 필드를 방문하면서 DB3M의 해당행,필드 위치에서 레코드 수만큼 읽어온다.
                axHwpCtrl.MoveToField("0_0");
                // Row r of the table takes record r+1 of dbarr, and irr2 is that row's type code.
                // The cursor moves to "0_r" at the start of each row because the merge branch
                // below can leave it anywhere in the previous row.
                for (int r = 0; r < reccount_db; r++)
                {
                    string irr2 = a_ilsu[r];
                    string fieldname = "0_" + r.ToString();
                    string[] recarr = dbarr[r + 1].Split('も');

                    axHwpCtrl.MoveToField(fieldname);
                    int cn = showlist[0];
                    if (cn != -1)// 입력대상필드가 있다면
                    {
                        // Only rows 0 and 1 come from the template, so only they can still hold
                        // template text. An empty value there is cleared with DeleteLine instead
                        // of being written. recarr must have an element at every index in
                        // showlist, otherwise the call throws and returns false.
                        if (r < 2 && recarr[showlist[0]] == "") 
                        {
                            axHwpCtrl.MoveToField(fieldname);
                            axHwpCtrl.Run("DeleteLine");
                        }
                        else
                        {
                            axHwpCtrl.PutFieldText(fieldname, recarr[showlist[0]]);
                        }
                    }

                    // 행번호는 바뀌지 않고, 열번호만 바뀌게 하면서, 해당필드에 출력시키고자 하는 dbarr 의 열데이터만 보존해서 쓰면 된다.
                    for (int c = 1; c < cell_colnum; c++)
                    {
                        // Every cell is named as the cursor passes it, even cells that get no
                        // data, so later steps can find it by name. Names are column first, so
                        // "3_7" is template column 3 of row 7.
                        fieldname = c.ToString() + "_" + r.ToString();
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(fieldname);

                        if (c < currcol) // 출력출해야 할 한행 데이터의 열이 충족될때만 데이터를 출력해준다.
                        {
                            cn = showlist[c];
                            if (cn != -1)// 입력대상필드가 있다면
                            {
                                // Unlike column 0, these columns clear an empty template cell only
                                // when the row type is "1" or "5". For other types, the empty text
                                // is written with PutFieldText.
                                if (r < 2 && recarr[cn] == "" && (irr2 == "1" || irr2 == "5"))
                                {
                                    // 1교시만 잉여셀 딜리트.
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("DeleteLine");
                                    continue;
                                }

                                axHwpCtrl.PutFieldText(fieldname, recarr[cn]);
                                // When source column 1 is filled for a row whose type is not "1",
                                // "5", "4" or "j", this cell and the cells to its right are merged
                                // into one coloured cell holding spaced_text of source column 4. The
                                // block moves right cell_colnum-2 times, so from template column 1
                                // with cell_colnum 6 it covers columns 1 to 5. The break leaves
                                // the rest of the row unnamed, and later steps that look up those
                                // fields skip them.
                                if (cn == 1)
                                {
                                    if (irr2 != "1" && irr2 != "5" && irr2 != "4" && irr2 != "j")
                                    {
                                        axHwpCtrl.MoveToField(fieldname);
                                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                                        for (int ge = 0; ge < cell_colnum-2; ge++)
                                        {
                                            axHwpCtrl.Run("TableRightCell");
                                        }
                                        axHwpCtrl.Run("TableMergeCell");
                                      
                                        this.set_field_backcolor("", this.get_bgcolor_byilsu_jd(irr2), 0, axHwpCtrl);

                                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                                        font_set_cellhap(1000);

                                        axHwpCtrl.PutFieldText(fieldname, this.spaced_text(recarr[4]));

                                        break;
                                    }
                                }
                                // Makes the cell bold when it shows source column 4 and this row's
                                // a_sungch entry is longer than 5 characters with the character
                                // tested here as its second character.
                                if (cn == 4 && a_sungch[r].Length > 5)
                                {
                                    if (a_sungch[r][1].ToString() == "핵")
                                    {                                     
                                        this.set_fieldsell_bold(fieldname, axHwpCtrl);
                                    }
                                }

                                // Rows of type "4" and "j" colour only this cell, giving
                                // PowderBlue and PeachPuff through get_bgcolor_byilsu_jd. The
                                // merge branch above colours its whole merged block instead,
                                // because it passes an empty name while the block is still
                                // selected.
                                if (irr2 == "4")
                                {
                                    // 보강일때는, 특강체험활동은 배경색을 파랑으로 해준다.
                                    this.set_field_backcolor(fieldname, get_bgcolor_byilsu_jd(irr2), 0, axHwpCtrl);
                                }
                                else if (irr2 == "j")
                                {
                                    // 교시확인서는 다른 빛깔을 띤다.
                                    this.set_field_backcolor(fieldname, get_bgcolor_byilsu_jd(irr2), 0, axHwpCtrl);
                                }
                            }
                            else
                            {
                                // 첫 2개행만 잉여셀 딜리트.
                                if (r < 2)
                                {
                                    // A template column with no source column is emptied in rows 0
                                    // and 1, first by writing "" and then by DeleteLine. Appended
                                    // rows from 2 on are left as they are.
                                    axHwpCtrl.PutFieldText(fieldname, "");
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                            }
                        }
                        else
                        {
                            // 첫 2개행만 잉여셀 딜리트.
                            if (r < 2)
                            {
                                // The same clearing is applied to template columns past the last
                                // shown column, again only in the two template rows.
                                axHwpCtrl.PutFieldText(fieldname, "");
                                axHwpCtrl.MoveToField(fieldname);
                                axHwpCtrl.Run("DeleteLine");
                            }
                        }
                    }
                    // Reports one progress step for each record.
                    add_dbnum_num_progress();
                }

                // With no records the fill loop never ran. The template's first row is cleared
                // cell by cell across cell_colnum columns, and its second row is deleted, leaving
                // one empty row.
                if (dbarr.Count == 1) // 레코드가 하나도 없으면, 기본틀에 있지않으므로 생성해본다.
                {
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("DeleteLine");
                    for (int c = 1; c < cell_colnum; c++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("DeleteLine");
                    }

                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");

                }
                else if (dbarr.Count == 2) // 한행짜리인경우는 그안의 데이터만 없애준다.
                {
                    // 첯행 이외의 잉여행은 없애준다.
                    axHwpCtrl.MoveToField("0_0");
                    // With exactly one record, the second template row was never used, so it is
                    // deleted. With two or more records, the TableLowerCell step at j = 1 had
                    // already taken it over.
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                }

                send_event_progress(1);

                // 전체 선택. 양식 원본은 지금 행에 한하여 셀블록되어 있는 상황이다.
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");
                axHwpCtrl.MoveToField("0_0");

                // 여기서 이제 열데이터중 반복되는 데이터에 대하여 병합하는 로직을 둔다.
                // 로직을 파라미터로 받도록 한다.

                string colsel = hap_colume;
                // hap_colume gives the columns to merge, with an empty value falling back to the
                // "#$6" field value and "-1" turning merging off. Each name is mapped through
                // xyarr to a template column, and unknown names are dropped. For example, with
                // xyarr [c,x,a] and colsel "a^z", colarr is ["2"].
                if (colsel == "" && hap_colume != "-1")
                {
                    string cs = "";
                    foreach (string stei in fields)
                    {
                        if (stei.Substring(0, 3) == "#$6")
                        {
                            cs = stei.Substring(3);
                            break;
                        }
                    }
                    colsel = cs;
                }

                // 이제 colsel 에 합치고자 하는 열번호 문자열이 있다.
                // 1-2^1-4 이런포멧으로 날아오는데, 여기서는 열포멧을 ' ' 으로 개편한
                // 그것으로 바꿔서 넣어서, 이제 지금껏 쓰던 로직에서 col 찾는 부분만 바꾸면 된다.
                List<string> colarr = new List<string>();
                if (colsel != "" && hap_colume != "-1")
                {
                    string[] colsel_n = colsel.Split('^');
                    for (int dx = 0; dx < colsel_n.Length; dx++)
                    {
                        int dxx = xyarr.IndexOf(colsel_n[dx]);
                        if (dxx != -1) colarr.Add(dxx.ToString());
                    }
                    List<string> mergebox = new List<string>();
                    string firstcell = "";
                    // Every run is collected before any merging, so the texts read here come from
                    // the unmerged table. A run is consecutive rows with identical text, empty
                    // text included. For column values A, A, B, B, B, C the entries start at rows
                    // 0 and 2 with lengths 2 and 3, and the single C makes none. A cell left
                    // unnamed by a merged row joins no run.
                    foreach (string stazer in colarr)
                    {
                        int c = 0;
                        string val = "";
                        string field_addr = "";
                        for (int r2r = 0; r2r < reccount_db; r2r++)
                        {
                            firstcell = stazer + "_" + r2r.ToString();
                            string fvalue = axHwpCtrl.GetFieldText(firstcell).ToString();
                            if (r2r == 0)
                            {
                                val = fvalue;
                                c = 1;
                                field_addr = firstcell;
                            }
                            else
                            {
                                // A run continues only when both its start cell and the current
                                // cell still have names. A name missing after a merged row
                                // therefore ends the run.
                                if (val == fvalue && axHwpCtrl.FieldExist(field_addr) && axHwpCtrl.FieldExist(firstcell))
                                {
                                    c++;
                                }
                                else
                                {
                                    if (c > 1)
                                    {
                                        // 합치기 박스에 추가
                                        mergebox.Add(field_addr + "レ" + val + "レ" + c.ToString());
                                    }
                                    val = fvalue;
                                    c = 1;
                                    field_addr = firstcell;
                                }
                            }
                        }
                        // 가장 나중 data.
                        if (c > 1)
                        {
                            // 합치기 박스에 추가
                            mergebox.Add(field_addr + "レ" + val + "レ" + c.ToString());
                        }
                    }

                    // 실제 합치기 로직.
                    for (int ib = 0; ib < mergebox.Count; ib++)
                    {
                        // Each mergebox entry is "start field レ text レ run length". The block
                        // starts at the run's first cell and moves down one less than the run
                        // length, so "2_3レAレ3" merges rows 3 to 5 of column 2 and writes "A" back
                        // into the merged cell. The length is the last part, so a text holding 'レ'
                        // keeps its parts.
                        string[] xstar = mergebox[ib].Split('レ');
                        axHwpCtrl.MoveToField(xstar[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        int rt = int.Parse(xstar[xstar.Length - 1]) - 1;
                        for (int it = 0; it < rt; it++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableMergeCell");

                        axHwpCtrl.PutFieldText(xstar[0], string.Join("レ", xstar, 1, xstar.Length - 2));
                    }
                }

                send_event_progress(1);

                // 굵은선 넣기
                string thicklinesel = thickline;
                // Follows the same pattern as merging: an empty thickline falls back to the "#$7"
                // field value, and "-1" turns the step off.
                if (thickline == "" && thickline != "-1")
                {
                    string cs = "";
                    foreach (string stei in fields)
                    {
                        if (stei.Substring(0, 3) == "#$7")
                        {
                            cs = stei.Substring(3);
                            break;
                        }
                    }
                    thicklinesel = cs;
                }

                if (thicklinesel != "" && thickline != "-1")
                {
                    // The value has the form "name^width". For example, "a^7" with xyarr [c,x,a]
                    // selects column "2" with width 7, and a value with no width part uses 4. A
                    // width that does not parse throws, and the method returns false. An unknown
                    // name skips the step.
                    string[] urtype = thicklinesel.Split('^');
                    string col_n = "";
                    int dx = xyarr.IndexOf(urtype[0]);
                    if (dx != -1)
                    {
                        col_n = dx.ToString(); // 열번호를 취득하였음.
                    }

                    if (col_n != "")
                    {
                        // 여기서 두께는 그냥 4로 그어도 될듯. 아니면 사용자가 숫자를 입력해도 될듯. "4^7" 같은 형식으로 처리가능할듯.
                        int dtn = 4;
                        if (urtype.Length >= 2)
                        {
                            dtn = int.Parse(urtype[1]);
                        }

                        string lastfn = ""; // 마지막 필드명
                        // When is_hapsell is false, the bottom-most cell that still has a name in
                        // this column gets no thick border. For example, with 5 records and cells
                        // 2_3 and 2_4 unnamed after a merge, lastfn is "2_2", so only rows 0 and 1
                        // get the border. With is_hapsell true, rows 0 to 2 get it. The loop bound
                        // always leaves out the last record row.
                        if (!is_hapsell)
                        {
                            for (int la = reccount_db - 1; la >= 0; la--)
                            {
                                string lastcell = col_n + "_" + la.ToString();
                                if (axHwpCtrl.FieldExist(lastcell))
                                {
                                    lastfn = lastcell;
                                    break;
                                }
                            }
                        }

                        for (int r2r = 0; r2r < reccount_db - 1; r2r++)
                        {
                            string firstcell = col_n + "_" + r2r.ToString();
                            if (axHwpCtrl.FieldExist(firstcell) && firstcell != lastfn)
                            {
                                axHwpCtrl.MoveToField(firstcell);
                                // TableCellBlockRow selects the whole row of that cell, so the
                                // bottom border changes across the full row. GetDefault fills the
                                // set before only BorderWidthBottom is overwritten.
                                axHwpCtrl.Run("TableCellBlockRow");
                                DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                DHwpParameterSet set = (DHwpParameterSet)act.CreateSet();
                                act.GetDefault(set);
                                set.SetItem("BorderWidthBottom", dtn); // 3 은 0.28mm
                                act.Execute(set);
                            }
                        }
                    }
                }

                send_event_progress(1);

                // 행 합계/평균 구하기
                foreach (string stei in fields)
                {
                    // Each formula field holds a five-character code followed by target names. For
                    // example, "#$8113_0^3_1" has code "#$811" and targets "3_0" and "3_1", and
                    // each target is cleared before a horizontal sum is inserted. A code other
                    // than the four listed only clears its targets.
                    if (stei.Length > 5 && stei.Substring(0, 3) == "#$8")
                    {
                        string num = stei.Substring(0, 5);
                        string[] xu = stei.Substring(5).Split('^');
                        foreach (string stir in xu)
                        {
                            axHwpCtrl.MoveToField(stir);
                            axHwpCtrl.Run("DeleteLine");
                            if (num == "#$811")//행합계
                            {
                                axHwpCtrl.Run("TableFormulaSumHor");
                            }
                            else if (num == "#$812")//열합계
                            {
                                axHwpCtrl.Run("TableFormulaSumVer");
                            }
                            else if (num == "#$821")//행평균
                            {
                                axHwpCtrl.Run("TableFormulaAvgHor");
                            }
                            else if (num == "#$822")//열평균
                            {
                                axHwpCtrl.Run("TableFormulaAvgVer");
                            }
                        }
                    }
                }

                send_event_progress(1);

                // 마지막 단계 : 두페이지 방지
                // 셀 높이를 늘려보고(TableResizeDown) 페이지가 넘어가면 다시 줄인다(TableResizeUp).
                // 이러한 과정을 파라미터에 주어진 횟수만큼 반복한다.

                int officecount = 0;
                bool pageover = false;

                if (adjust_height)
                {
                    // The column to stretch comes from adjcolnumidx, then from the "#$5" field
                    // value, and finally from the first template column that is not in colarr. For
                    // example, colarr ["0","2"] gives "1". Unlike the merge and thick-line names,
                    // these values are template column numbers used as they are, without an xyarr
                    // lookup.
                    string cnum = adjcolnumidx;
                    if (cnum == "")
                    {
                        string cs = "";
                        foreach (string stei in fields)
                        {
                            if (stei.Substring(0, 3) == "#$5")
                            {
                                cs = stei.Substring(3);
                                break;
                            }
                        }
                        cnum = cs;
                        if (cnum == "")
                        {
                            for (int ic = 0; ic < cell_colnum; ic++)
                            {
                                if (!colarr.Contains(ic.ToString()))
                                {
                                    cnum = ic.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    // 여기서 cnum 은 늘리고자 하는 셀값들의 열번호이다.
                    // 이 셀에 대해서만 페이지를 늘리고, 나머지 셀당 높이는 맞춰진다.
                    // 이 값이 공백스트링이면 수행하지 않는다.

                    if (cnum != "")
                    {
                        // With maxpage 0, or when the page count is already within maxpage, rows
                        // are grown. Otherwise the else branch shrinks them.
                        int oldpagenum = axHwpCtrl.PageCount;
                        if (oldpagenum <= maxpage || maxpage == 0) // 두페이지 이내면 늘린다.
                        {
                            List<string> cells = new List<string>(); // 행 셀 갯수만큼 저장하는 리스트                                     

                            // Up to downnum passes are made, and each pass enlarges every row's
                            // cell in column cnum once. cells is never cleared, so by the third
                            // pass it holds each row name three times. A backtrack walks it from
                            // the newest entry back.
                            for (int i = 0; i < downnum; i++)
                            {
                                for (int rt = 0; rt < reccount_db; rt++)
                                {
                                    string fldname = cnum + "_" + rt.ToString();
                                    cells.Add(fldname);
                                    axHwpCtrl.MoveToField(fldname);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs"); // 로우 블록
                                    axHwpCtrl.Run("TableResizeDown"); // 다운
                                    // As soon as one enlargement adds a page, rows are shrunk in
                                    // reverse order until the page count returns to its earlier
                                    // value. backcount is at least 1 after the increment, so the
                                    // first ResizeUp that restores the count ends all resizing.
                                    if (axHwpCtrl.PageCount != oldpagenum)
                                    {
                                        // 오버되었다.
                                        int backcount = 0;
                                        for (int zz = cells.Count - 1; zz >= 0; zz--)
                                        {
                                            axHwpCtrl.MoveToField(cells[zz]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs"); // 로우 블록
                                            axHwpCtrl.Run("TableResizeUp"); // 업
                                            if (axHwpCtrl.PageCount == oldpagenum)
                                            {
                                                // 빠져나왔다.
                                                backcount++;
                                                if (backcount >= 0)
                                                {
                                                    pageover = true;
                                                    break;
                                                }
                                            }
                                        }
                                        // 한번에 되었다면, 다운을 중지하고 빠져나간다.
                                        // 한번에 되지 않았다면, 다운을 반복하면, 어느 시점에서는 하나가 넘어갈것이다.
                                        // 그때 하나를 빼주면 된다.
                                        // 한행이 지나가면 다음행을 반복하고, 중간에 걸린 상태에서는 비록
                                        // 다운이 걸리지 않았어도, 현페이지로돌아가 다운을 지연하는 상태가 지속될 수 있으니
                                        // 이는 어쩔수 없다.
                                        // 그리고 안걸렸으면, 길이를 늘려준다.
                                        // 늘려주고 2페이지 넘어가면, UP시켜주고..
                                        // 그렇게 해서 마무리. down은 걸렸는지 체크해야하므로.. 불편하다.
                                        // 현상황처럼.
                                        // 억지로라도 넣어두고 체크하는 방식이 용이해 보인다.
                                        if (pageover) break;
                                    }
                                }
                                if (pageover) break;
                                // Adds a dot to the progress label on each finished pass and
                                // redraws it at (5,8) in the form's font. This happens only when
                                // yname is not empty and the edit_filename field is empty.
                                if (yname != "" && edit_filename == "")
                                {
                                    yname = yname + ".";
                                    panel_progress.Refresh();
                                    g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
                                }
                                // Counts only passes that finished. A pass that ends in pageover
                                // does not reach this line.
                                officecount++;
                                send_event_progress(1);
                            }
                        }
                        else
                        {
                            // 이때는 페이지 오버방식으로 한다.
                            for (int i = 0; i < downnum; i++)
                            {
                                // Shrinks each row once per pass and stops as soon as the page
                                // count equals maxpage. It tests for equality, not for being at or
                                // below maxpage.
                                for (int rt = 0; rt < reccount_db; rt++)
                                {
                                    string fldname = cnum + "_" + rt.ToString();
                                    axHwpCtrl.MoveToField(fldname);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs"); // 로우 블록
                                    axHwpCtrl.Run("TableResizeUp"); // 업, 1~3번정도 해도되는데 정확계산은 어려우므로 한번정도만..
                                    if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        // 넘기면 중지한다.
                                        pageover = true;
                                        break;
                                    }
                                }
                                if (pageover) break;
                                if (yname != "" && edit_filename == "")
                                {
                                    yname = yname + ".";
                                    panel_progress.Refresh();
                                    g.DrawString(yname, this.Font, Brushes.Black, 5, 8);
                                }
                                officecount++;
                                send_event_progress(1);
                            }
                        }
                    }
                }
                // 페이지를 어쨌건 넘기지 않았으면, 실제 다운수행한 다운갯수만큼 더해준다.
                int dvcount = downnum - officecount;
                if (dvcount > 0)
                {
                    this.add_adjh_num_progress(dvcount, 1);
                }

                axHwpCtrl.MovePos();

                // 여기서 미리 복사된 컨텐츠테이블을 삭제하고자 한다.
                if (delet_pasted)
                {
                    // Removes the table placed by the clipboard paste earlier. Any exception is
                    // swallowed, so a missing table does not fail the call.
                    try { this.dell_table_top("", axHwpCtrl); }
                    catch { }
                }

                // 이닦 치환 작업.
                if (st_old2 != null && st_old2.Count > 0)
                {
                    // This second set of pairs runs after the table is filled and merged, so
                    // unlike the first set it also reaches record text.
                    DHwpAction actReplace = (DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    DHwpParameterSet Repset = (DHwpParameterSet)actReplace.CreateSet();

                    for (int i = 0; i < st_old2.Count; i++)
                    {
                        Repset.SetItem("FindString", st_old2[i]);
                        Repset.SetItem("ReplaceString", st_new2[i]);
                        Repset.SetItem("Direction", 2);
                        Repset.SetItem("IgnoreMessage", 1);

                        actReplace.Execute(Repset);
                    }
                }

                send_event_progress(1);

                // 필드 명을 일괄 삭제하자. 필드명은 꼭 지우지 않아도 되긴 한다.
                for (int c = 1; c < reccount_db; c++)
                {
                    // Clears the names "0_1" and up in column 0 but keeps "0_0", which the
                    // bookmark step below moves to. Names in other columns stay. For example, with
                    // 3 records, "0_1" and "0_2" are cleared.
                    axHwpCtrl.RenameField("0_" + c.ToString(), "");
                }

                // 필드를 삭제시키고자 할 때는 추가로 여기에서 루핑을 걸어주도록 한다.
                if (dellfield != null)
                {
                    foreach (string sd in dellfield)
                    {
                        // Each listed name is renamed to an empty string.
                        axHwpCtrl.RenameField(sd, "");
                    }
                }

                // 문서의 갈피 만들기는 여기서 작동시킨다.
                if (jgiho != "")
                {
                    // Renames cell 0_0 to jgiho and sets a bookmark with the same name. This step
                    // needs "0_0" to have survived the renaming above.
                    axHwpCtrl.MoveToField("0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);
                    this.set_bookmark(jgiho, axHwpCtrl);
                }

                ////////////// 여기서 만들어진 파일을 파일로 저장한다. /////////////

                if (savefilename != "")
                {
                    // savefilename is either a path alone or a path and a second part separated by
                    // 'レ'. The two-part form also passes "setcurdir:false". Parts after the second
                    // are ignored. After saving, the control is cleared with Clear(1). With no
                    // savefilename, the filled document stays in the control.
                    string[] st_n = savefilename.Split('レ');
                    if (st_n.Length == 1)
                    {
                        axHwpCtrl.SaveAs(savefilename);
                    }
                    else
                    {
                        object staaf = "setcurdir:false";
                        axHwpCtrl.SaveAs(st_n[0], st_n[1], staaf);
                    }
                    axHwpCtrl.Clear(1);
                }

                send_event_progress(1);

                return true;
            }
            catch
            {
                // Any exception in any step lands here. Edits already made to the document stay in
                // place, and progress already reported is not taken back.
                return false;
            }
        }

        /// <summary>
        /// Maps a row type code to a cell colour. Codes not listed, such as "2", give White. In
        /// this file the merge step passes every code except "1", "5", "4" and "j", and the
        /// single-cell step passes only "4" and "j".
        /// </summary>
        private Color get_bgcolor_byilsu_jd(string jj)
        {
            if (jj == "4") return Color.PowderBlue;
            else if (jj == "9" || jj == "19") return Color.Gainsboro;
            else if (jj == "0" || jj == "50" || jj == "31") return Color.Pink;
            else if (jj == "3" || jj == "7") return Color.Gainsboro;
            else if (jj == "6") return Color.LightSkyBlue;
            else if (jj == "j") return Color.PeachPuff;
            else return Color.White;
        }

        private string fix_jname_sisup(string[] s)
        {
            // 1~3 사이에 있어야할 텍스트를 조정원본에서 받아온다.
            if (s.Length < 3) return "";
            // Needs at least three parts and returns "" otherwise. The third part is cut to three
            // characters. For example, {"A","B","CDEF"} gives "A", a line break, then "(B-CDE)".
            string infra = s[2];
            if (infra.Length > 3)
            {
                infra = infra.Substring(0, 3);
            }
            return s[0] + "\r\n(" + s[1] + "-" + infra + ")";
        }

        /// <summary>
        /// Splits on '-' and rewrites only when the second part is longer than 3 characters. The
        /// text before '(' goes on the first line, then the number before '-' and the first three
        /// characters of the second part, without ')', go in brackets. For example,
        /// "Topic(12-3456)" becomes "Topic", a line break, then "(12-345)". Shorter second parts
        /// and text without '-' are returned unchanged.
        /// </summary>
        private string jfix_sub(string a) // 주제,관련 20090113
        {
            if (a == "") return "";
            string[] xa = a.Split('-');
            if (xa.Length >= 2)
            {
                if (xa[1].Length > 3)
                {
                    // The first part must contain '(' for fa[1] to exist.
                    string[] fa = xa[0].Split('(');
                    string fb = xa[1].TrimEnd(')');
                    fb = fb.Substring(0, 3);
                    return fa[0] + "\r\n(" + fa[1] + "-" + fb + ")";
                }
                else
                    return a;
            }
            else
                return a;
        }

        private string jfix_page(string jupage, string bupage) // 쪽,관련 20090113
        {
            // Any of the five listed names returns bupage alone, even when bupage is empty.
            if (jupage == "안전한생활" || jupage == "자율활동" || jupage == "동아리활동" || jupage == "봉사활동" || jupage == "진로활동")
            {
                return bupage;
            }

            // Otherwise the two texts are joined with a line break and bupage is put in brackets.
            // For example, "12" and "34" give "12", a line break, then "(34)". An empty bupage
            // gives jupage, and an empty jupage gives "(34)".
            if (bupage == "") return jupage;
            if (jupage == "") return "(" + bupage + ")";
            return jupage + "\r\n" + "(" + bupage + ")";
        }

        private string jfix_bigo(string bigo, string junbimul, bool junbiadd) // 비고,관련 20090113
        {
            // Appends junbimul under bigo on a new line only when junbiadd is true and junbimul is
            // not empty. An empty bigo then becomes junbimul alone, and in every other case bigo
            // is returned unchanged.
            if (junbimul == "") return bigo;
            if (junbiadd)
            {
                if (bigo == "") return junbimul;
                else return bigo + "\r\n" + junbimul;			
            }
            return bigo;
        }

        private string jfix_subtable(string a) // 주제 관련 20090113
        {
            // Builds a short key from the last and first characters of the text before '-' and the
            // text after it, without ')'. For example, "A(12-34)" gives "2A_34". Only the first
            // two parts are used, and text without '-' gives "".
            if (a == "") return "";
            string[] xa = a.Split('-');
            if (xa.Length >= 2)
            {
                return xa[0].Substring(xa[0].Length - 1) + xa[0][0].ToString() + "_" + xa[1].TrimEnd(')');
            }
            return "";
        }

        // 양식 한글변환창
        private void set_printhml_font(bool set_font, bool set_size, bool set_bcolor, bool set_align, AxHwpCtrl axHwpCtrl)
        {
            // <setting> 내부에 데이터를 읽어온다. 만일 데이터가 없으면 넘어간다.
            string notgibon = inicls.IniControl.getIni(@".\printhml.ini", "set", "notgibon");
            // Setting notgibon to "1" in the [set] section skips all formatting.
            if (notgibon == "1") return;

            // printhml.ini 에 있는것을 
            // 방위나 문외인 적당히 0 없으면 2 (공백이면 0)
            // w,h==간단하므로 일단 로직을 벼리고, 예외처리에 치중하잔 말이다.
            // 바탕글(공백제거후 토픽글)의 bcolor는 "a":기본설정 안함; "텍스트":(교시제외) 바탕글에 배경색칠안함 우선"

            int[] linenums = new int[] { 1, 1, 1, 2, 2 };
            int[] rows = new int[5];

            bool b0 = false;
            List<string> liginon = new List<string>();
            List<string> gidonly = new List<string>();
            List<string> jjonly = new List<string>();
            List<string> yeon1only = new List<string>();
            List<string> yeon2only = new List<string>();
            List<string> xwidth = new List<string>(); // 넓이
            List<string> yheight = new List<string>(); // 높이
            bool field_y1 = true; // bncol
            bool field_y2 = true; // bgsca
            bool field_y3 = true; // bjjun
            bool field_y4 = true; // bttitle
            bool field_y5 = true; // btontop
            bool ttex_a1scol = false; // 바탕글 2행
            bool ttex_w2oneb = false; // 방위 무조건 1행
            bool ttex_a4scol = false; // 바탕글 하나로                                                       

            // gfont is read up to index 6, where indices 5 and 6 are fill colours, and gheight up
            // to index 5, where index 5 is the alignment code. Both values need that many 'ロ'
            // parts, because a missing part throws out of this method.
            string[] arr = inicls.IniControl.getIni(@".\printhml.ini", "gyangsic", "gfont").Split('ロ');
            string[] arz = inicls.IniControl.getIni(@".\printhml.ini", "gyangsic", "gheight").Split('ロ');

            // Every part of every field name is sorted by its first two characters. "#$0…" and
            // "$$0…" go to liginon, while any other "#$" part and "$$1…" go to jjonly. "##0",
            // "##1" and "##2" fill gidonly, yeon1only and yeon2only. "%%" parts set options
            // instead of naming cells.
            List<string> allsform = new List<string>(axHwpCtrl.GetFieldList().Split((char)2));
            foreach (string stri in allsform)
            {
                if (stri.Length >= 3)
                {
                    string[] strsf = stri.Split('&');
                    foreach (string strh in strsf)
                    {
                        string px = strh.Substring(0, 2);
                        if (px == "#$")
                        {
                            if (strh[2].ToString() == "0")
                            {
                                liginon.Add(strh);
                            }
                            else jjonly.Add(strh);
                        }
                        else if (px == "##")
                        {
                            string kstri = strh[2].ToString();
                            if (kstri == "0")
                            {
                                gidonly.Add(strh);
                            }
                            else if (kstri == "1")
                            {
                                yeon1only.Add(strh);
                            }
                            else if (kstri == "2")
                            {
                                yeon2only.Add(strh);
                            }

                        }
                        else if (px == "$$")
                        {
                            string kstri = strh[2].ToString();
                            if (kstri == "0")
                            {
                                liginon.Add(strh);
                            }
                            else if (kstri == "1")
                            {
                                jjonly.Add(strh);
                            }
                        }
                        else if (px == "%%")
                        {
                            if (strh == "%%0_0")
                            {
                                b0 = true;
                            }
                            else if (strh == "%%i") // 아래버퍼 삽입 루틴 - 건너뜀.
                            {
                            }
                            else if (strh[2].ToString() == "n")
                            {
                                try
                                {
                                    // "%%n" gives a group index followed by a row count. For
                                    // example, "%%n33" sets linenums[3] to 3. A bad number or an
                                    // index past 4 is ignored.
                                    int x = int.Parse(strh[3].ToString());
                                    linenums[x] = int.Parse(strh.Substring(4));
                                }
                                catch { }
                            }
                            else if (strh[2].ToString() == "x")
                            {
                                // 넓이
                                xwidth.Add(strh.Substring(3));
                            }
                            else if (strh[2].ToString() == "y")
                            {
                                // 높이
                                yheight.Add(strh.Substring(3));
                            }
                            else if (strh == "%%m2")
                            {
                                ttex_a1scol = true;
                            }
                            else if (strh == "%%m3")
                            {
                                ttex_w2oneb = true;
                            }
                            else if (strh == "%%m4")
                            {
                                ttex_a4scol = true;
                            }
                            else if (strh[2].ToString() == "e")
                            {
                                // 행번호 읽기. 0번행은 제외된다.
                                try
                                {
                                    // "%%e" gives a group index followed by a cell count. For
                                    // example, "%%e27" sets rows[2] to 7. Parse and range errors
                                    // are ignored.
                                    int x = int.Parse(strh[3].ToString());
                                    rows[x] = int.Parse(strh.Substring(4));
                                }
                                catch { }
                            }
                        }
                    }
                }
            }

            ///////////////////////////////////////////////////////////////
            // 원천 배제.
            if (xwidth.Contains("a")) return;
            //////////////////////////////////////////////////////////////

            if (xwidth.Contains("0")) field_y1 = false;
            // Each "%%x" code turns off formatting groups. "0" to "4" turn off one group each, "8"
            // turns off groups 3 and 4, and "9" turns off groups 2 to 4, counting from 0. "a"
            // returns before any of this.
            if (xwidth.Contains("1")) field_y2 = false;
            if (xwidth.Contains("2") || xwidth.Contains("9")) field_y3 = false;
            if (xwidth.Contains("3") || xwidth.Contains("8") || xwidth.Contains("9")) field_y4 = false;
            if (xwidth.Contains("4") || xwidth.Contains("8") || xwidth.Contains("9")) field_y5 = false;

            // Because b0 is forced true when jjonly is empty, the last branch of group 3 runs only
            // when jjonly has entries and there is no "%%0_0" field.
            if (jjonly.Count == 0) { b0 = true; }

            // title_oneline is a form field. When it is true, both title groups work on cells
            // beside "##0" rather than on the sorted lists.
            if (title_oneline)
            {
                //////// 이 코드가 디폴트 양식에서 두줄로 만들어지고 있다. 한줄조정 ////////
                // 한줄 실행이라면 교사명만 한줄로 묶고나머지셀을 모두 필드에서 딜리트한다. //
                // 이때, 학년 방문 로직같은 것들은 모두 삭제한다. 학년을 눈에 띄게 구분하여 주는 로직임. //
                // ##0 (1행행,1열열)
                // ##1 (1행,3열)
                // t-t0_0 기타 전체
                if (field_y1)
                {
                    // With an empty name, ff_font_and_size formats the cell the cursor is in, one
                    // to the right of "##0". linenum 0 and linerow 0 keep the block to that one
                    // cell.
                    axHwpCtrl.MoveToField("##0");
                    axHwpCtrl.Run("TableRightCell");
                
                    this.ff_font_and_size("", set_font, set_size, 0, false,
                        arr[0], arz[0] + "00", false,
                        "", false, "",0, axHwpCtrl);
                }

                if (field_y2)
                {
                    // set_field_font is applied to "##0" itself and then to the cell two places to
                    // its right.
                    set_field_font("##0", arr[1], arz[1] + "00", set_font, set_size, axHwpCtrl);
                    axHwpCtrl.MoveToField("##0");
                    axHwpCtrl.Run("TableRightCell");
                    axHwpCtrl.Run("TableRightCell");
                    this.set_field_font("", arr[1], arz[1] + "00", set_font, set_size, axHwpCtrl);
                }
            }
            else
            {
                // Formats every "##0" field, spanning linenums[0] rows and extending rows[0] cells
                // to the right.
                if (field_y1) // 기본이 2행 처리인 기간형 = true
                {
                    // 기간형 - 이루이만, 즉 방위, 학년.
                    this.ff_font_and_size(gidonly, set_font, set_size, linenums[0], false,
                        arr[0], arz[0] + "00", false,
                        "", false, "", rows[0], axHwpCtrl);
                }
                // lineall is passed as true here, but a rows[1] value above 0 takes precedence, as
                // it does in ff_font_and_size.
                if (field_y2) // 기본이 1행 처리인 쪽,일자,과목 = true
                {
                    // 쪽,일자,과목
                    this.ff_font_and_size("##1", set_font, set_size, linenums[1], true,
                        arr[1], arz[1] + "00", false,
                        "", false, "",rows[1], axHwpCtrl);
                }
            }
            if (field_y3) // 기본이 1행 처리인 줄노주제(import)
            {
                // 줄,노,주제
                bool lineall = true; if (yeon2only.Count > 1) lineall = false;
                // The whole-row block is used unless there is more than one "##2" field, and
                // "%%m2" forces it back on. A "%%y" code of "2" turns off the fill with colour
                // arr[5].
                if (ttex_a1scol) lineall = true;
                bool backcol = true;
                if (yheight.Contains("2")) backcol = false;

                this.ff_font_and_size(yeon2only, set_font, set_size, linenums[2], lineall,
                    arr[2], arz[2] + "00", backcol, 
                    arr[5], false, "", rows[2], axHwpCtrl
                    );
            } 
            if (field_y4) // 기본이 2행 처리인 기간형에서 '내용'만 적용하는 루틴. - false
            {

                // 기본행2, 행이 여러줄이면 1행으로만 한다. 그리고 b0이면 정리한다.
                bool lineall = true; int linero_a3X = 2;
                // More than one field in jjonly drops the span to one row and turns off the
                // whole-row block. A linenums[3] value other than 2 overrides the span, and "%%m3"
                // forces the whole-row block on.
                if (jjonly.Count > 1)
                {
                    lineall = false;
                    linero_a3X = 1;
                }

                if (linenums[3] != 2) // 1 아니면 2가 아니면 강제입력, 2 입력이 온전함.
                {
                    linero_a3X = linenums[3];
                }

                if (ttex_w2oneb) lineall = true;

                // Only this group applies alignment, with set_align and the code in arz[5]. With
                // b0 and no jjonly fields only "0_0" is formatted, and with b0 and jjonly fields
                // both are formatted.
                if (b0 && jjonly.Count == 0)
                {
                    this.ff_font_and_size("0_0", set_font, set_size, linero_a3X, lineall,
                        arr[3], arz[3] + "00", false,
                        "", set_align, arz[5], rows[3], axHwpCtrl);
                }
                else if (b0 && jjonly.Count > 0)
                {
                    this.ff_font_and_size(jjonly, set_font, set_size, linero_a3X, lineall,
                        arr[3], arz[3] + "00", false,

                        "", set_align, arz[5], rows[3], axHwpCtrl);
                    // 또는 0자리에서의 데이터도 반영해버린다. lineall = true 로하고, 이때 병합로직의 점검이 필요.
                    this.ff_font_and_size("0_0", set_font, set_size, linero_a3X, false,
                        arr[3], arz[3] + "00", false,

                        "", set_align, arz[5], 0, axHwpCtrl);
                }
                else
                {
                    this.ff_font_and_size(jjonly, set_font, set_size, linero_a3X, lineall,
                        arr[3], arz[3] + "00", false,

                        "", set_align, arz[5], rows[3], axHwpCtrl);
                }
            }
            if (field_y5) // b0 일이상을 제외한 반점안행일때, 기본이 1행 처리인 '노트 등만' 적용하는 (설정가능하음) 루틴.
            {
                bool backcol = false;
                if (!b0)
                {
                    // Without "%%0_0", cell 0_0 joins this group. A second field therefore drops
                    // the default span from 2 to 1 row, unless linenums[4] gives a value other
                    // than 2.
                    liginon.Add("0_0");
                }

                int linero_a4X = 2; // 기본 2행

                if (liginon.Count > 1) linero_a4X = 1; // 2개 이상이면 1행
                // 1 or 2 중에 필드수에 따라 자동조정인데
                // 필드가 하나일때 다른걸 넣어주기 위한 루틴.

                if (linenums[4] != 2) // 1 아니면 2가 아니면 강제입력, 2 입력이 온전함.
                {
                    linero_a4X = linenums[4];
                }

                if (ttex_a4scol) backcol = true;
                bool lineall = set_bcolor;
                if (yheight.Contains("4")) lineall = false;

                // The arguments are matched by position. backcol goes into the lineall parameter,
                // so "%%m4" turns on the whole-row block. lineall goes into set_bcolor, so the
                // fill with colour arr[6] follows this method's set_bcolor and is turned off by a
                // "%%y" code of "4".
                this.ff_font_and_size(liginon, set_font, set_size, linero_a4X, backcol,
                    arr[4], arz[4] + "00", lineall, // bnote_backcol 배경색 바탕글 칠하기
                    arr[6], false, "", rows[4], axHwpCtrl);
            }

            axHwpCtrl.MovePos();
        }

        // 한글 필드 폰트 만들기
        private void ff_font_and_size(string field_name, bool set_font, bool set_size, int linenum, bool lineall,
            string fontname, string fontsize, bool set_bcolor, string bbcolor,
            bool set_align, string aligionj, int linerow,
            AxHwpCtrl axHwpCtrl
            )
        {
            // Wraps one name in a list so that both overloads share one body. An empty name means
            // the current cursor position.
            List<string> ns = new List<string>();
            ns.Add(field_name);
            this.ff_font_and_size(ns, set_font, set_size,
                linenum, lineall,
                fontname, fontsize, set_bcolor, bbcolor, set_align, aligionj, linerow
                , axHwpCtrl);
        }

        // 한글 필드 다량 폰트 만들기
        private void ff_font_and_size(List<string> field_name, bool set_font, bool set_size, int linenum, bool lineall,
            string fontname, string fontsize, bool set_bcolor, string bbcolor,
            bool set_align, string aligionj, int linerow,
            AxHwpCtrl axHwpCtrl
            )
        {
            // 여기서 fieldname 은 필드이름 스트링리스트이며 리스트기능을 추가한 자체이다.
            foreach (string stem in field_name)
            {
                // Names with no matching field are skipped without error. An empty name formats
                // from wherever the cursor already is.
                if (stem == "" || axHwpCtrl.FieldExist(stem))
                {
                    if (stem != "")
                    {
                        axHwpCtrl.MoveToField(stem);
                    }

                    // 셀블록 지정
                    axHwpCtrl.Run("TableCellBlockExtendAbs");

                    // The block starts at the field's cell and grows linenum-1 cells down, then
                    // linerow cells right. For example, linenum 2 and linerow 3 give 2 rows by 4
                    // columns.
                    if (linenum > 1)
                    {
                        for (int i = 0; i < linenum - 1; i++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                    }

                    // A positive linerow takes precedence, and lineall is used only when linerow
                    // is 0 or less.
                    if (linerow > 0)
                    {
                        for (int i = 0; i < linerow; i++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }
                    }
                    else if (lineall)
                    {
                        // 먼저 3으로 전체 셀블록을 만든다. 어짜피 포커스를 가짐으로 1행, 2열부터 시작된다. 그러므로
                        // 추가로 TableColBeginCell 을 해준다.
                        axHwpCtrl.MovePos("105", "", "");
                    }
                    // 굴림/바탕/돋움/궁서/함초롬바탕/함초롬돋움/굴림체/바탕체/돋움체/궁서체
                    DHwpParameterSet item = (DHwpParameterSet)axHwpCtrl.CharShape;

                    if (set_font)
                    {
                        item.SetItem("FaceNameHangul", fontname);
                        item.SetItem("FaceNameLatin", fontname);
                        item.SetItem("FaceNameHanja", fontname);
                        item.SetItem("FaceNameJapanese", fontname);
                        item.SetItem("FaceNameOther", fontname);
                        item.SetItem("FaceNameSymbol", fontname);
                        item.SetItem("FaceNameUser", fontname);
                    }

                    if (set_size)
                    {

                        try
                        {
                            // Callers append "00" to the configured size, so a value of 10 becomes
                            // 1000 in the Height item's hundredths of a point. A value that does
                            // not parse leaves the size unchanged.
                            item.SetItem("Height", int.Parse(fontsize));
                        }
                        catch { }
                    }

                    // Writing the shape back applies it to the whole cell block chosen above.
                    axHwpCtrl.CharShape = item;

                    // 셀 배경색 바꾸기(바꾸려면, 위에서 셀블록을 지정하기 바람.)

                    if (set_bcolor)
                    {
                        try
                        {
                            // 0 이나 16777215(흰색)일 때는 채우기를 없앤다.
                            int cx = int.Parse(bbcolor);
                            // A colour value of 0 or white removes the fill, and any other number
                            // fills with that colour. A colour string that does not parse, such as
                            // an empty one, skips the fill change silently.
                            if (cx == 0 || cx == 16777215)
                            {
                                DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("CellFill");
                                item = (DHwpParameterSet)act.CreateSet();
                                DHwpParameterSet par = (DHwpParameterSet)item.CreateItemSet("FillAttr", "DrawFillAttr");
                                par.SetItem("Type", 0); // 0 : 채우지 않음, 1: 색으로 채움
                                act.Execute(item);
                            }
                            else
                            {
                                // 블록셀에 배경색 칠하기
                                DHwpAction act = (DHwpAction)axHwpCtrl.CreateAction("CellFill");
                                item = (DHwpParameterSet)act.CreateSet();
                                DHwpParameterSet par = (DHwpParameterSet)item.CreateItemSet("FillAttr", "DrawFillAttr");
                                par.SetItem("Type", 1); // 0 : 채우지 않음, 1: 색으로 채움
                                par.SetItem("WinBrushFaceColor", cx); // 색상.
                                par.SetItem("WinBrushHatchColor", cx); // 색상.
                                par.SetItem("WinBrushFaceStyle", 6); // 매우 중요. 맘대로 바꾸지 말자.

                                act.Execute(item);
                            }
                        }
                        catch
                        {
                        }
                    }

                    // 정렬
                    if (set_align)
                    {
                        // Alignment codes are "1" left, "2" centre and "3" right, and any other
                        // value, including an empty one, justifies.
                        if (aligionj == "1")
                        {
                            // 앞쪽정렬 : left
                            axHwpCtrl.Run("ParagraphShapeAlignLeft");
                        }
                        else if (aligionj == "2")
                        {
                            // 가운데정렬 : center
                            axHwpCtrl.Run("ParagraphShapeAlignCenter");
                        }
                        else if (aligionj == "3")
                        {
                            // 뒷쪽정렬: right
                            axHwpCtrl.Run("ParagraphShapeAlignRight");
                        }
                        else
                        {
                            // 양쪽정렬
                            axHwpCtrl.Run("ParagraphShapeAlignJustify");
                        }
                    }
                }
            }
        }


        ////////////////////////////////week end
    }
}
