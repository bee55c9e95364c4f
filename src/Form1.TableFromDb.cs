using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;



namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Scales comedb so the result sums to totalvalue. Indices listed in noadjidx keep their
        /// own value; the rest share what is left in proportion to their size. When the rest are
        /// all 0, what is left is added to element 0, even when index 0 is in noadjidx. Example:
        /// {1,1,1,5}, total 15, noadjidx {3}: adjust = 10, tw = 3, the running sums round 3.33,
        /// 6.67 and 10 to 3, 7 and 10, so the result is {3,4,3,5}.
        /// </summary>
        public List<int> conv_biyul(List<int> comedb, int totalvalue, 
            List<int> noadjidx)
        {
            // Null or empty input yields this empty list, whatever totalvalue is.
            List<int> retlst = new List<int>();
            if (comedb == null || comedb.Count == 0)
            {
                return retlst;
            }
            else
            {
                if (noadjidx == null || noadjidx.Count == 0)
                {
                    // With no fixed indices, the whole list is scaled by the two-argument
                    // overload.
                    return conv_biyul(comedb, totalvalue);
                }
                else
                {
                    // This first pass splits the input sum into noad, the sum of the fixed
                    // indices, and tw, the sum of the rest. noadjidx is checked with Contains, so
                    // duplicate indices count once and indices outside 0..Count-1 have no effect.
                    int ccount = comedb.Count;
                    double tw = 0;
                    double noad = 0;
                    for (int i = 0; i < ccount; i++)
                    {
                        if (noadjidx.Contains(i))
                        {
                            noad = noad + comedb[i];
                            continue;
                        }
                        tw = tw + comedb[i];
                    }
                    // adjust is what the adjustable elements must share, and it goes negative when
                    // the fixed values exceed totalvalue. Example: {5,5}, total 3, noadjidx {0}:
                    // noad 5, adjust -2, tw 5, so element 1 becomes -2 and the result is {5,-2}.
                    double adjust = ((double)totalvalue) - noad;
                    int retsum = 0;
                    double twcum = 0;
                    int adjsum = 0;
                    for (int i = 0; i < ccount; i++)
                    {
                        // A fixed index is copied unchanged, so retsum counts it toward the total.
                        int worknum = 0;
                        if (noadjidx.Contains(i))
                        {
                            worknum = comedb[i];
                        }
                        else
                        {
                            // The running sum of the adjustable values is rounded and each share is
                            // its step over the shares before, so no share goes negative. If the
                            // adjustable values sum to 0, tw is 0 and each share is 0. Math.Round
                            // rounds halves to even here, so 2.5 becomes 2.
                            twcum = twcum + comedb[i];
                            worknum = tw == 0 ? 0 :
                                Convert.ToInt32(Math.Round((twcum / tw) * adjust)) - adjsum;
                            // adjsum holds the shares already handed out, so the next share is its
                            // rounded running sum minus adjsum.
                            adjsum = adjsum + worknum;
                        }
                        retlst.Add(worknum);
                        retsum = retsum + worknum;
                    }
                    // The residue is left only when the adjustable values sum to 0.
                    int w_last_adjust = totalvalue - retsum;
                    if (w_last_adjust != 0)
                    {
                        // Element 0 takes the residue even when it is a fixed index, so its value
                        // can change in that case.
                        retlst[0] = retlst[0] + w_last_adjust;
                    }
                    return retlst;
                }
            }         
        }
        
        /// <summary>
        /// Multiplies by 283.465 and rounds. Example: 10 mm gives 2834.65, which rounds to 2835.
        /// Math.Round rounds halves to even. Convert.ToInt32 throws OverflowException once the
        /// product passes the int range, from about 7.58 million mm.
        /// </summary>
        public int conv_mm_to_hunit(int mm)
        {
            return Convert.ToInt32(Math.Round(283.465 * (double)mm));
        }
        
        
        
        /// <summary>
        /// Maps each listed paper_size to a fixed pair of numbers joined by '_'. In the A and the B
        /// series, each size's first number equals the second number of the next smaller size
        /// listed.
        /// </summary>
        public string get_default_papersize(paper_size papersize)
        {
            if (papersize == paper_size.A4)
            {
                return "59528_84188";
            }
            else if (papersize == paper_size.A3)
            {
                return "84188_119052";
            }
            else if (papersize == paper_size.A5)
            {
                return "41976_59528";
            }
            else if (papersize == paper_size.A6)
            {
                return "29736_41976";
            }
            else if (papersize == paper_size.B4)
            {
                return "72852_103180";
            }
            else if (papersize == paper_size.B5)
            {
                return "51592_72852";
            }   //Tab//2014/10/9
            // Any other paper_size value gets an empty string, so callers must handle "" as no
            // size.
            return "";
        }

        //2014/08/24
        public bool make_line_set_field_load_db3(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename,
            bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, List<string> st_old2, List<string> st_new2,int maxpage)
        {
            // Forwards with no bookmark lists, so no bookmark is inserted or deleted, and drives
            // the form's own axHwpCtrl1 control.
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            null, null, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, st_old2, st_new2, maxpage, axHwpCtrl1);
        }

        /// <summary>
        /// Same as the overload above, but drives the control the caller passes.
        /// </summary>
        public bool make_line_set_field_load_db3(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            bool past_clipboard, bool delet_pasted, string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            null, null, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, st_old2, st_new2, maxpage, axHwpCtrl);
        }

        public bool make_line_set_field_load_db3(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            string insertfile_inbookmark, string dellbookmark, bool past_clipboard, bool delet_pasted, 
            string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, List<string> st_old2, List<string> st_new2, int maxpage)
        {
            // Each single bookmark string is wrapped in a one-element list. An empty dellbookmark
            // is still added, and the list form skips empty entries, so nothing is deleted for it.
            List<string> w_insertfile_inbookmark = new List<string>();
            List<string> w_dellbookmark = new List<string>();

            // A lone "" here makes the main method call insert_file_to_bookmark with only the
            // bookmark directory, and a lone "-1" turns insertion off.
            w_insertfile_inbookmark.Add(insertfile_inbookmark);
            w_dellbookmark.Add(dellbookmark);
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            w_insertfile_inbookmark, w_dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, st_old2, st_new2, maxpage, axHwpCtrl1);
        }

        public bool make_line_set_field_load_db3(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            string insertfile_inbookmark, string dellbookmark, bool past_clipboard, bool delet_pasted, 
            string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            List<string> w_insertfile_inbookmark = new List<string>();
            List<string> w_dellbookmark = new List<string>();

            w_insertfile_inbookmark.Add(insertfile_inbookmark);
            // Unlike the overload above, an empty dellbookmark is left out of the list. The
            // outcome is the same, since the main method skips empty names.
            if (dellbookmark != "")
            {
                w_dellbookmark.Add(dellbookmark);
            }
            
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            w_insertfile_inbookmark, w_dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, st_old2, st_new2, maxpage, axHwpCtrl);
        }

        public bool make_line_set_field_load_db3m(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, 
            string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, List<string> st_old2, List<string> st_new2, int maxpage)
        {
            // Forwards to the overload that takes a control, passing the form's axHwpCtrl1.
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, st_old2, st_new2, maxpage, axHwpCtrl1);
        }

        public bool make_line_set_field_load_db3m(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, 
            string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, List<string> st_old2, List<string> st_new2, int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // Supplies "hdbbook" as the directory that insert_file_to_bookmark receives.
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, "hdbbook", st_old2, st_new2, maxpage, axHwpCtrl);
        }

        public bool make_line_set_field_load_db3m(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, 
            string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, int maxpage)
        {
            // Forwards with an explicit bookmark directory and the form's axHwpCtrl1 control.
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl1);
        }
        public bool make_line_set_field_load_db3m(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, 
            string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, 
            int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // Supplies an empty yname and no Graphics, so the row-height passes draw no progress
            // text.
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl, "", null, null);
        }
        public bool make_line_set_field_load_db3m(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, 
            string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, 
            int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string yname, System.Drawing.Graphics g)
        {
            // Supplies no dellfield list, so only the 0_1 and later names are cleared at the end.
            return make_line_set_field_load_db3m(dbarr, hwpfile, open_file,
            st_old, st_new, adjust_height, downnum,
            hap_colume, thickline, adjcolnumidx, savefilename, 
            insertfile_inbookmark, dellbookmark, past_clipboard, delet_pasted, adjust_paperblank, adjust_tablewidth,
            jgiho, bookmarkfiledir, st_old2, st_new2, maxpage, axHwpCtrl, yname, g, null);
        }
        /// <summary>
        /// dbarr[0] must hold the column names joined by 'も', and every later element is one data
        /// row joined the same way. The method returns true only if every step completes. It
        /// returns false on an empty dbarr, when no free copy slot is found, or on any exception,
        /// which the catch swallows. In each of these paths g is disposed before the method
        /// returns.
        /// </summary>
        public bool make_line_set_field_load_db3m(List<string> dbarr, string hwpfile, string open_file,
            List<string> st_old, List<string> st_new, bool adjust_height, int downnum,
            string hap_colume, string thickline, string adjcolnumidx, string savefilename, 
            List<string> insertfile_inbookmark, List<string> dellbookmark, bool past_clipboard, bool delet_pasted, 
            string adjust_paperblank, bool adjust_tablewidth,
            string jgiho, string bookmarkfiledir, List<string> st_old2, List<string> st_new2, 
            int maxpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, 
            string yname, System.Drawing.Graphics g, List<string> dellfield)
        {
            try
            {
                // With no header row there is nothing to fill, so the method returns before it
                // touches the control.
                if (dbarr == null || dbarr.Count == 0)
                {
                    if (g != null)
                    {
                        g.Dispose();
                    }
                    return false;
                }
                // dbarrcount is the number of data rows, so table rows 0..dbarrcount-1 take
                // dbarr[1]..dbarr[dbarrcount]. Example: a header plus 4 rows gives dbarrcount 4.
                int dbarrcount = dbarr.Count - 1;
                int columncount = dbarr[0].Split('も').Length;
                string open_filename = "";
                
                // When pre_openfile is true, all the opening below is skipped and the document the
                // control already holds is used.
                if (pre_openfile == false)
                {
                    /////////////////////////////////////////////////////////////
                    //            --------------------start------------------------////////////
                    /////////////////////////////////////////////////////////////
                    //testfileは、テスト専用ファイルなり。
                    if (testfile != "")
                    {
                        // A non-empty testfile takes precedence over every other source and is
                        // opened directly.
                        open_filename = testfile;
                        axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                        axHwpCtrl.Open(open_filename);                       
                    }
                    else
                    {
                        if (open_file == "")
                        {
                            if (edit_filename == "")
                            {

                                //2014/08/16
                                string orig_filename = Path.GetFileName(hwpfile);
                                string hdb_dir = "";
                                if (orig_filename == hwpfile)
                                {
                                    hdb_dir = @"hdb\";
                                }

                                string worksoutokdir = @"bin2\";
                                // Up to 200 numbered copies are tried, and the first name that
                                // does not exist yet receives the copy.
                                for (int copyno = 0; copyno < 200; copyno++)
                                {
                                    //2014/08/04
                                    open_filename = worksoutokdir + orig_filename + copyno.ToString();
                                    if (File.Exists(Path.GetFullPath(open_filename)) == false)
                                    {
                                        File.Copy(hdb_dir + hwpfile, open_filename, true);
                                        break;
                                    }
                                    // The name is reset on each miss, so if all 200 slots exist
                                    // open_filename stays "" and the method returns false below.
                                    open_filename = "";
                                }
                            }
                            else
                            {
                                // A non-empty edit_filename is used in place of a fresh copy, and
                                // nothing is copied.
                                open_filename = edit_filename;
                            }
                            if (open_filename == "")
                            {
                                if (g != null)
                                {
                                    g.Dispose();
                                }
                                return false;
                            }
                            // With adjust_paperblank set, the file goes to
                            // set_tablewidth_to_pagewidth_allcell_usingxml instead of this direct
                            // Open.
                            if (adjust_paperblank != "")
                            {
                                set_tablewidth_to_pagewidth_allcell_usingxml(false, open_filename, open_filename, true, axHwpCtrl);
                            }
                            else
                            {
                                axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                                axHwpCtrl.Open(open_filename);
                            }
                        }
                        else
                        {
                            // When open_file is given and adjust_paperblank is empty, nothing is
                            // opened here.
                            open_filename = open_file;
                            if (adjust_paperblank != "")
                            {
                                set_tablewidth_to_pagewidth_allcell_usingxml(false, "", open_filename, true, axHwpCtrl);
                            }
                        }
                    }
                }

                //文章置換をする
                if (st_old != null && st_old.Count > 0)
                {
                    // The control's AllReplace action runs once per pair, in list order, so a
                    // later pair can match text an earlier one produced. st_new needs at least as
                    // many entries as st_old, or the indexer throws and the method returns false.
                    HWPCONTROLLib.DHwpAction replace_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    HWPCONTROLLib.DHwpParameterSet replace_set = (HWPCONTROLLib.DHwpParameterSet)replace_action.CreateSet();
                    for (int i = 0; i < st_old.Count; i++)
                    {
                        // The same parameter set is reused, with each item overwritten on every
                        // pass.
                        replace_set.SetItem("FindString", st_old[i]);
                        replace_set.SetItem("ReplaceString", st_new[i]);
                        replace_set.SetItem("Direction", 2);
                        replace_set.SetItem("IgnoreMessage", 1);
                        replace_action.Execute(replace_set);
                    }
                }
                ///////////////////////////////////////////////////////////////////////

                List<string> setting_fields = new List<string> ();
                // The control returns every field name in one string separated by character 2.
                string[] fieldnames = axHwpCtrl.GetFieldList().Split((char)2);
                //2014/07/09
                foreach (string fname in fieldnames)
                {
                    // Field names that start with "#$" and are longer than 3 characters carry
                    // settings. One name may hold several settings joined by '&'. Example:
                    // "#$4a^b&#$6a" yields "#$4a^b" and "#$6a". The first three characters of each
                    // setting pick its kind.
                    if (fname.Length > 3 && fname.Substring(0, 2) == "#$")
                    {
                        foreach (var setting in fname.Split('&'))
                        {
                            setting_fields.Add(setting);
                        }
                    }
                }
                /////
                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);
                ////////

                //不明な題名セルは消去する。
                dell_titelcell(axHwpCtrl); 
                // The clipboard is pasted only when it holds text, whatever past_clipboard says.
                if (past_clipboard && Clipboard.GetText() != "")
                {
                    //貼り付け
                    paste_clipboard_top("", axHwpCtrl);
                }

                //既存表の行数確認
                int colcount = 1;
                // The table must have a cell field named 0_0, because every later step starts its
                // navigation from it.
                axHwpCtrl.MoveToField(@"0_0");
                // This counts the cells across the first row by stepping right from 0_0 until
                // GetTableCellAddr(0) returns 0 again, capped at 500 steps.
                // colcount is used below as the number of cells per table row.
                for (int i = 0; i < 500; i++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                    {
                        break;
                    }
                    colcount++;
                }
                
                //ここで、ブックマークの差し込み、存続OKになったお。
                if (insertfile_inbookmark != null && insertfile_inbookmark.Count > 0 &&
                    insertfile_inbookmark[0] != "-1")
                {
                    // An empty first entry inserts from bookmarkfiledir alone. Any other entries
                    // are split on 'レ', and those with at least two parts pass the first two parts
                    // on. Entries without 'レ' are skipped.
                    if (insertfile_inbookmark[0] == "")
                    {        
                        insert_file_to_bookmark(bookmarkfiledir, axHwpCtrl);
                    }
                    else
                    {
                        foreach (string ins in insertfile_inbookmark)
                        {
                            string[] inslst = ins.Split('レ');
                            if (inslst.Length > 1)
                            {
                                insert_file_to_bookmark(inslst[0], inslst[1], bookmarkfiledir, axHwpCtrl);
                            }
                        }
                    }
                }
                if (dellbookmark != null && dellbookmark.Count > 0)
                {
                    // Empty names are skipped, so a list of only "" deletes nothing.
                    foreach (string del in dellbookmark)
                    {
                        if (del != "")
                        {
                            delete_bookmark(del, true, axHwpCtrl);
                        }
                    }
                }
                /////////////////////////////////////////////////////////////////////

                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);
               
                //見せたい列を選抜する
                List<int> want_to_see = new List<int>();
                // The first #$4 setting wins. Its value is the header names to show, joined by
                // '^', in table column order.
                string w_tosee = "";
                List<string> shown_columns = new List<string>();
                List<string> header_columns = new List<string>(dbarr[0].Split('も'));
                foreach (string setting in setting_fields)
                {
                    if (setting.Substring(0, 3) == "#$4")
                    {
                        w_tosee = setting.Substring(3);
                        break;
                    }
                }
                if (w_tosee == "")    
                {
                    // Without a #$4 setting, every header column is shown in its original order.
                    shown_columns = header_columns;
                    for (int i = 0; i < header_columns.Count; i++)
                    {
                        want_to_see.Add(i);
                    }
                }
                else
                {
                    shown_columns = new List<string>(w_tosee.Split('^'));
                    for (int i = 0; i < shown_columns.Count; i++)
                    {
                        // A name missing from the header maps to -1, and that table column gets no
                        // data. Example: header "idもnameもage" with #$4 "name^age" gives
                        // want_to_see {1,2}, so table column 0 shows name and column 1 shows age.
                        int ids = header_columns.IndexOf(shown_columns[i]);
                        want_to_see.Add(ids);
                    }
                }

                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);
                
                int want_to_see_count = want_to_see.Count;

                //規定行数に至るまで増やしておく
                axHwpCtrl.MoveToField(@"0_0");
                // Row 1 moves down into the second row the table must already have, and each later
                // row is appended. Each row's first cell is named 0_row. Example: 4 data rows name
                // 0_1..0_3, while 0_0 already exists. With 0 or 1 data rows the loop does nothing.
                for (int row = 1; row < dbarrcount; row++)
                {
                    string fieldname = @"0_" + row.ToString();
                    if (row == 1)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                    }
                    else
                    {
                        axHwpCtrl.Run("TableAppendRow");
                    }
                    axHwpCtrl.SetCurFieldName(fieldname);
                }

                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);

                //標準データ投入
                axHwpCtrl.MoveToField("0_0");
                for (int row = 0; row < dbarrcount; row++)
                {
                    string fieldname = @"0_" + row.ToString();
                    // A data row with fewer 'も' parts than a chosen column index throws here or
                    // below, and the method returns false.
                    string[] dbarrarr = dbarr[row + 1].Split('も');
                    axHwpCtrl.MoveToField(fieldname);
                    int w_inn = want_to_see[0];
                    if (w_inn != -1)
                    {
                        // Only rows 0 and 1, which came with the table, clear an empty value with
                        // DeleteLine. Appended rows are left as they are.
                        if (row < 2 && dbarrarr[want_to_see[0]] == "")
                        {
                            axHwpCtrl.MoveToField(fieldname);
                            axHwpCtrl.Run("DeleteLine");
                        }
                        else
                        {
                            axHwpCtrl.PutFieldText(fieldname, dbarrarr[want_to_see[0]]);
                        }
                    }
                    //縦
                    for (int col = 1; col < colcount; col++)
                    {
                        //横...2014/08/10
                        fieldname = (col).ToString() + "_" + row.ToString();
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.SetCurFieldName(fieldname);

                        // Table columns beyond the chosen columns, or mapped to -1, are cleared
                        // only in rows 0 and 1.
                        if (col < want_to_see_count)
                        {
                            w_inn = want_to_see[col];
                            if (w_inn != -1)
                            {
                                if (row < 2 && dbarrarr[w_inn] == "")
                                {
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                                else
                                {
                                    axHwpCtrl.PutFieldText(fieldname, dbarrarr[w_inn]);
                                }
                            }
                            else
                            {
                                if (row < 2)
                                {
                                    axHwpCtrl.PutFieldText(fieldname, "");
                                    axHwpCtrl.MoveToField(fieldname);
                                    axHwpCtrl.Run("DeleteLine");
                                }
                            }
                        }
                        else
                        {
                            if (row < 2)
                            {
                                axHwpCtrl.PutFieldText(fieldname, "");
                                axHwpCtrl.MoveToField(fieldname);
                                axHwpCtrl.Run("DeleteLine");
                            }
                        }
                        
                    }
                    // add_dbnum_num_progress is called once per data row written.
                    add_dbnum_num_progress();
                }

                //データが空なら、1行削ります.
                if (dbarr.Count == 1)
                {
                    // With only a header, each cell of row 0 is cleared and the second row is
                    // deleted, leaving one empty row.
                    axHwpCtrl.MoveToField(@"0_0");
                    axHwpCtrl.Run("DeleteLine");
                    for (int i = 1; i < colcount; i++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        axHwpCtrl.Run("DeleteLine");
                    }
                    axHwpCtrl.MoveToField(@"0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                }
                else if (dbarr.Count == 2)
                {
                    // With one data row, the unused second row is deleted.
                    axHwpCtrl.MoveToField(@"0_0");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableDeleteRow");
                }

                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);

                ////////////////////////////////////
                //ここから、色々と
                axHwpCtrl.MoveToField(@"0_0");
                axHwpCtrl.Run("TableCellBlock");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableCellBlockExtend");
                axHwpCtrl.Run("TableResizeDown");
                axHwpCtrl.Run("TableResizeUp");
                axHwpCtrl.MoveToField(@"0_0");
                // hap_colume "-1" turns merging off, and "" falls back to the #$6 setting. The
                // value is column names joined by '^'.
                string h_col = hap_colume;

                //hap_columeをh_colに代入
                if (h_col == "" && hap_colume != "-1")
                {
                    string get_s = "";
                    foreach (string setting in setting_fields)
                    {
                        if (setting.Substring(0, 3) == "#$6")
                        {
                            get_s = setting.Substring(3);
                            break;
                        }
                    }
                    h_col = get_s;
                }

                //h_colの値から、配列作成...列数を割り出します
                List<string> merge_target = new List<string>();
                if (h_col != "" && hap_colume != "-1")
                {
                    // merge_target keeps the positions in shown_columns, as strings, of the named
                    // columns. Names that are not shown are dropped.
                    string[] work_ary = h_col.Split('^');
                    //見せたい列で調整します
                    for (int i = 0; i < work_ary.Length; i++)
                    {
                        int ids = shown_columns.IndexOf(work_ary[i]);
                        if (ids != -1)
                        {
                            merge_target.Add(ids.ToString());
                        }
                    }

                    //ハインの合併のため配列
                    List<string> merge_range = new List<string>();
                    string celladdr = "";
                    foreach (string colk in merge_target)
                    {
                        // Each column is scanned top to bottom for runs of equal text, and every
                        // run longer than one is stored as "startcell レ text レ length". Example:
                        // texts A,A,B,B,B,C in column 1 give "1_0レAレ2" and "1_2レBレ3". Consecutive
                        // empty cells form runs too.
                        int run_len = 0;
                        string run_text = "";
                        string run_cell = "";
                        //for文の始点を、1にしておくと、もし、i列が空白なら、カウントされずに、
                        //その後に一致が続いても、違うと判断されます。
                        for (int row = 0; row < dbarrcount; row++)
                        {
                            celladdr = colk + "_" + row.ToString();
                            string bufstr = axHwpCtrl.GetFieldText(celladdr).ToString();
                            if (row == 0)
                            {
                                run_text = bufstr;
                                run_len = 1;
                                run_cell = celladdr;
                            }
                            else
                            {
                                if (run_text == bufstr)
                                {
                                    run_len++;
                                }
                                else
                                {
                                    if (run_len > 1)
                                    {
                                        merge_range.Add(run_cell + "レ" + run_text + "レ" + run_len.ToString());
                                    }
                                    run_text = bufstr;
                                    run_len = 1;
                                    run_cell = celladdr;
                                }

                            }
                        }
                        if (run_len > 1)
                        {
                            merge_range.Add(run_cell + "レ" + run_text + "レ" + run_len.ToString());
                        }
                    }

                    // Merging starts only after every column is scanned, so all reads see unmerged
                    // cells.
                    for (int i = 0; i < merge_range.Count; i++)
                    {
                        string[] worklst = merge_range[i].Split('レ');
                        axHwpCtrl.MoveToField(worklst[0]);
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        // The block is extended length - 1 rows down from the run's first cell.
                        // The length is the last part, so a text holding 'レ' keeps its parts.
                        int ccount = int.Parse(worklst[worklst.Length - 1]) - 1;
                        for (int i2 = 0; i2 < ccount; i2++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableMergeCell");
                        // The run's text is written back into the merged cell. Parts are rejoined
                        // with 'レ', so text that held 'レ' is kept whole.
                        axHwpCtrl.PutFieldText(worklst[0], string.Join("レ", worklst, 1, worklst.Length - 2));
                    }
                }

                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);
                
                //3つ線---------------------------
                //thickline設定
                //3つ線をひく列もしくは、"-1".列しているなら、-1
                //無ければ、ハム関数用.hwpファイルを参照。
                string thline = thickline;
                //ファイルを確認
                if (thickline == "" && thickline != "-1")
                {
                    //無ければ、ハム関数用.hwpファイルを参照。
                    string get_s = "";
                    foreach (string s in setting_fields)
                    {
                        if (s.Substring(0, 3) == "#$7")
                        {
                            get_s = s.Substring(3);
                            break;
                        }
                    }
                    thline = get_s;
                }

                if (thline != "" && thickline != "-1")
                {
                    //もしくは、"-1".列しているなら、-1。指定列が無い場合は、何もしない。
                    //"^"で分ける。指定列文字列と、太さの指定文字列。
                    string[] thline_arr = thline.Split('^');

                    //数値を渡す。↓
                    string w_long = "";
                    // A column name that is not shown leaves w_long empty, and no border is drawn.
                    int w_int = shown_columns.IndexOf(thline_arr[0]);
                    if (w_int != -1)
                    {
                        w_long = w_int.ToString();
                    }

                    if (w_long != "")
                    {
                        
                        int wid = 5;
                        if (thline_arr.Length >= 2)
                        {
                            // The width defaults to 5 when no '^' part is given. A part that is
                            // not a number throws and the method returns false.
                            wid = int.Parse(thline_arr[1]);
                        }
                        //!!!2014/09/11...空行の2個処理
                        string lastrow = "";
                        // lastrow is the highest-numbered row whose cell field still exists in
                        // that column, and that cell gets no border.
                        for (int row = dbarrcount - 1; row >= 0; row--)
                        {
                            string checkcellname = w_long + "_" + row.ToString();
                            if (axHwpCtrl.FieldExist(checkcellname))
                            {
                                lastrow = checkcellname;
                                break;
                            }
                        }
                        
                        // Rows 0..dbarrcount-2 whose field exists, other than lastrow, get their
                        // whole row's bottom border set to wid. Example: 5 rows in column 2, all
                        // present, border rows 0 to 3.
                        for (int i = 0; i < dbarrcount - 1; i++)
                        {
                            string cellname = w_long + "_" + i.ToString();
                            if (axHwpCtrl.FieldExist(cellname) && cellname != lastrow)
                            {
                                axHwpCtrl.MoveToField(cellname);
                                axHwpCtrl.Run("TableCellBlockRow");
                                // GetDefault fills the set with the current cell's border settings
                                // before only BorderWidthBottom is changed.
                                HWPCONTROLLib.DHwpAction border_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                                HWPCONTROLLib.DHwpParameterSet border_set = (HWPCONTROLLib.DHwpParameterSet)border_action.CreateSet();
                                border_action.GetDefault(border_set);    //既存のに、きえてしまいました。
                                border_set.SetItem("BorderWidthBottom", wid);
                                border_action.Execute(border_set);            
                            }
                        }
                    }
                }
                ////-----------3つ線---------here to End-----------
                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);
                
                //-------------セルの中での計算　start---------
                foreach (string setting in setting_fields)
                {
                    // The first five characters of a #$8 setting choose the formula, and the rest
                    // is cell names joined by '^'. Each cell is emptied with DeleteLine first, so
                    // an unknown kind still clears the cells.
                    if (setting.Length > 5 && setting.Substring(0, 3) == "#$8")
                    {
                        string formula_kind = setting.Substring(0, 5);
                        foreach (string cellname in setting.Substring(5).Split('^'))
                        {
                            axHwpCtrl.MoveToField(cellname);
                            axHwpCtrl.Run("DeleteLine");
                            if (formula_kind == "#$811")
                            {
                                axHwpCtrl.Run("TableFormulaSumHor");
                            }
                            else if (formula_kind == "#$812")
                            {
                                axHwpCtrl.Run("TableFormulaSumVer");
                            }             
                            else if (formula_kind == "#$821")
                            {
                                axHwpCtrl.Run("TableFormulaAvgHor");
                            }
                            else if (formula_kind == "#$822")
                            {
                                axHwpCtrl.Run("TableFormulaAvgVer");
                            }            
                        }
                    }
                }
                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);
                 
                int adjustednum = 0;
                if (adjust_height)
                {
                    //adjcolnumidx...自動調整注目列、
                    //もしくは、hwpファイル内の#$5フィールドを参照
                    string adjustcol = adjcolnumidx;
                    if (adjustcol == "")
                    {
                        string get_s = "";
                        foreach (string setting in setting_fields)
                        {
                            if (setting.Substring(0, 3) == "#$5")
                            {
                                get_s = setting.Substring(3);
                                break;
                            }
                        }
                        adjustcol = get_s;
                        if (adjustcol == "")
                        {
                            for (int col = 0; col < colcount; col++)
                            {
                                if (!merge_target.Contains(col.ToString()))
                                {
                                    adjustcol = col.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    /////////////////////////////////////////////////
                    if (adjustcol != "")
                    {
                        //規定ペースに至るまで下げる
                        int nowpagenum = axHwpCtrl.PageCount;
                        if (nowpagenum <= maxpage || maxpage == 0)
                        {
                            List<string> workflds = new List<string> ();
                            for (int i = 0; i < downnum; i++)
                            {
                                for (int ij = 0; ij < dbarrcount; ij++)
                                {
                                    string celln = adjustcol + "_" + ij.ToString();
                                    // workflds collects every cell grown so far across all passes,
                                    // repeats included, so the undo walks back through them in
                                    // reverse.
                                    workflds.Add(celln);
                            
                                    axHwpCtrl.MoveToField(celln);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeDown");
                                    // Once growing adds a page, the cells are shrunk again from
                                    // the most recent back. The first shrink that restores the
                                    // page count jumps to OKDO and ends the resizing.
                                    if (axHwpCtrl.PageCount != nowpagenum)
                                    {
                                        int OKcount = 0;
                                        for (int i2 = workflds.Count - 1; i2 >= 0; i2--)
                                        {
                                            axHwpCtrl.MoveToField(workflds[i2]);
                                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                                            axHwpCtrl.Run("TableResizeUp");
                                            if (axHwpCtrl.PageCount == nowpagenum)    
                                            {
                                                OKcount++;
                                                if (OKcount >= 0)
                                                {
                                                    goto OKDO;
                                                }
                                            }
                                        }
                                    }
                                }
                                //Tab///2014/10/9
                                //2014/08/31
                                if (yname != "" && edit_filename == "")
                                {
                                    // One dot is added to yname for each pass and the text is
                                    // redrawn on g, only while edit_filename is empty.
                                    yname = yname + ".";
                                    panel_progress.Refresh();
                                    g.DrawString(yname, this.Font, Brushes.Black, (float)5, (float)8);
                                }

                                // adjustednum counts finished passes, so a pass ended by the jump
                                // to OKDO is not counted.
                                adjustednum++;
                                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                                send_event_progress(1);
                            }
                        }
                        //規定ペースに至るまで上げる
                        else
                        {
                            for (int i = 0; i < downnum; i++)
                            {
                                for (int ij = 0; ij < dbarrcount; ij++)
                                {
                                    string celln = adjustcol + "_" + ij.ToString();
                                    
                                    axHwpCtrl.MoveToField(celln);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    // Shrinking stops at the first cell after which the page count
                                    // equals maxpage exactly. If that count is never hit, all
                                    // downnum passes run.
                                    if (axHwpCtrl.PageCount == maxpage)
                                    {
                                        goto OKDO;
                                    }

                                }
                                //Tab///2014/10/9
                                //2014/08/31
                                if (yname != "" && edit_filename == "")
                                {
                                    yname = yname + ".";
                                    panel_progress.Refresh();
                                    g.DrawString(yname, this.Font, Brushes.Black, (float)5, (float)8);
                                }

                                adjustednum++;
                                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                                send_event_progress(1);
                            }
                        }
                    }
                }

            OKDO:
                if (g != null)
                {
                    g.Dispose();
                }

                // The passes that did not run are reported to add_adjh_num_progress. Example:
                // downnum 5 with the jump during pass 3 reports 3. With adjust_height false, all
                // downnum passes are reported.
                int skipped_passes = downnum - adjustednum;
                if (skipped_passes > 0)
                {   //2014/09/05...if文条件を調整
                    add_adjh_num_progress(skipped_passes, 1);
                }
                axHwpCtrl.MovePos();
                
                //2015                
                if (delet_pasted)
                {
                    // dell_table_top runs only when delet_pasted is set.
                    dell_table_top("",axHwpCtrl);
                }
                //文章置換　2つめ 
                if (st_old2 != null && st_old2.Count > 0)
                {
                    // This second replacement pass runs after the resizing, and st_new2 must be at
                    // least as long as st_old2.
                    HWPCONTROLLib.DHwpAction replace_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
                    HWPCONTROLLib.DHwpParameterSet replace_set = (HWPCONTROLLib.DHwpParameterSet)replace_action.CreateSet();
                    for (int i = 0; i < st_old2.Count; i++)
                    {
                        replace_set.SetItem("FindString", st_old2[i]);
                        replace_set.SetItem("ReplaceString", st_new2[i]);
                        replace_set.SetItem("Direction", 2);
                        replace_set.SetItem("IgnoreMessage", 1);
                        replace_action.Execute(replace_set);
                    }
                }

                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);
                
                //ここから、整形
                //IDセルのフィールド名を消します
                for (int row = 1; row < dbarrcount; row++)
                {
                    // Clearing the names of 0_1 and later leaves 0_0 as the only named cell in
                    // column 0. Cells in other columns keep their "column_row" names.
                    axHwpCtrl.RenameField(@"0_" + row.ToString(), "");
                }

                if (dellfield != null)
                {
                    foreach (var fname in dellfield)
                    {
                        // Each name in dellfield is also cleared, which lets a caller drop further
                        // field names.
                        axHwpCtrl.RenameField(fname, "");
                    }
                }

                //左上のセル名---2014/09/07
                if (jgiho != "")
                {
                    // This renaming runs last among the field steps because every earlier step
                    // finds the table through 0_0. set_bookmark then receives the same name.
                    axHwpCtrl.MoveToField(@"0_0");
                    axHwpCtrl.SetCurFieldName(jgiho);

                    //ブックマークも指定があれば、
                    set_bookmark(jgiho, axHwpCtrl);
                }
                
                //ここで、おしまい。
                if (savefilename != "")
                {
                    // Without 'レ', the whole string is the save path. With it, the first two parts
                    // are the path and format, saved with "setcurdir:false". After saving,
                    // Clear(1) empties the control. With no savefilename, the document stays
                    // loaded.
                    string[] savefilenames = savefilename.Split('レ');
                    if (savefilenames.Length == 1)
                    {
                        axHwpCtrl.SaveAs(savefilename);
                    }
                    else
                    {
                        axHwpCtrl.SaveAs(savefilenames[0], savefilenames[1], "setcurdir:false");
                    }                
                    axHwpCtrl.Clear(1);    //保存したから...とりあえず無かったことに。
                }
                //2015/01/24滞りの経路を円滑な自動化とするためのプログレス更新
                send_event_progress(1);
                ///////////
                return true;
            }
            catch
            {
                // Any exception ends here with false, and the document keeps whatever changes were
                // already made.
                if (g != null)
                {
                    g.Dispose();
                }
                return false;
            }
        }
    }
}
