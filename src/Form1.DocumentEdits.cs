/*
 * Edits an HWP document hosted in an AxHwpCtrl: it pastes clipboard data into a table and
 * stretches one column to fill the page, merges files, swaps bookmarks for file contents, replaces
 * text and restyles fonts. Most public methods have overloads that fill in axHwpCtrl1 or a default
 * folder and forward to the overload taking a control. The table code finds cells by field names
 * built as column number, underscore, row number, starting at "0_0". Fields starting "##" mark
 * rows that may be deleted, and fields starting "#$" carry settings. Each method that opens a file
 * calls RegisterModule with modulename just before Open. Many methods catch every exception and
 * report failure as false or "".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Fills the open document from the clipboard and then stretches one column's rows down to
        /// the page. First it reads the "#$" field list from hwpfile, optionally takes the page
        /// margins from gfile and widens the tables to the page. Any exception, or a failed
        /// widening, makes it return false.
        /// </summary>
        public bool paste_clipboard_adjustwidth(string savefile, string hwpfile, string gfile, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                // A separate Form1 is used so that get_fieldlist opens hwpfile in that instance's
                // control, leaving the document in axHwpCtrl as it is. The form is disposed as
                // soon as the list is read, or the read fails.
                Form1 ff = new Form1();
                System.Collections.Generic.List<string> setting_fields;
                try
                {
                    setting_fields = ff.get_fieldlist(hwpfile);
                }
                finally
                {
                    ff.Dispose();
                }
                if (gfile != "")
                {
                    set_page_blank_from_file(axHwpCtrl, gfile);
                }
                // The widening gets the arguments false, "", savefile and true. If it fails, the
                // method stops before anything is pasted, so the document keeps no half-filled
                // table.
                if (!set_tablewidth_to_pagewidth_allcell_usingxml(false, "", savefile, true, axHwpCtrl))
                {
                    return false;
                }
                // Pasting starts at field "0_0", because paste_clipboard_top is given an empty
                // name. The column and row counts below are therefore taken from the table after
                // the data is in.
                paste_clipboard_top("", axHwpCtrl); //데이터 넣고
                int colcount = 1;
                // Counts the cells in the row of field "0_0". TableRightCell is run until
                // GetTableCellAddr(0) reads 0 again, and 500 is the upper bound. With four cells
                // in the row, three moves succeed and colcount ends at 4.
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 500; i++)
                {
                    axHwpCtrl.Run("TableRightCell");
                    if (axHwpCtrl.GetTableCellAddr(0) == 0)
                    {
                        break;
                    }
                    colcount++;
                }
                // Counts data rows by moving down from "0_0" with TableLowerCell, for at most 2000
                // moves. The walk stops when the caret leaves every field, when the field name
                // stops changing (the move went nowhere), or when it reaches a field starting with
                // "$". Example: 0_0, 0_1 and 0_2 with "$sum" below them give rowcount 3.
                int rowcount = 1;
                string oldcurfield = "";
                axHwpCtrl.MoveToField("0_0");
                for (int i = 0; i < 2000; i++)
                {
                    axHwpCtrl.Run("TableLowerCell");
                    string curfield = axHwpCtrl.GetCurFieldName();
                    if (curfield == "" || curfield == oldcurfield)
                    {
                        break;
                    }
                    // The empty-name test above runs first, so curfield[0] is only read from a
                    // non-empty name.
                    if (curfield[0].ToString() == "$")
                    {
                        break;
                    }
                    oldcurfield = curfield;
                    rowcount++;
                }
                string adjustcol = "";
                if (adjustcol == "")
                {
                    // Chooses the column to stretch from the first setting that begins with "#$5",
                    // dropping those three characters. For example, "#$52" selects column "2" and
                    // its fields 2_0, 2_1 and so on. Without such a setting, the last counted
                    // column, colcount - 1, is used.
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
                        adjustcol = (colcount - 1).ToString();
                    }
                }
                // This is the upper bound on full passes down the column. Each pass grows every
                // counted row once.
                int maxattemp = 30;
                if (adjustcol != "")
                {
                    // This is the page count before any growing. A change in it means the table
                    // has pushed content onto another page.
                    int pcount = axHwpCtrl.PageCount;
                    System.Collections.Generic.List<string> oldfs = new System.Collections.Generic.List<string>();
                    bool resized = false;
                    // Grows the cells of the chosen column one row at a time with TableResizeDown
                    // and watches the page count. When a grow adds a page, the latest grows are
                    // undone in reverse order with TableResizeUp. As soon as the page count equals
                    // pcount again, resized is set and both loops end. Example: with rowcount 3
                    // and column "2", pass one grows 2_0, 2_1 and 2_2, then pass two starts again
                    // at 2_0.
                    for (int jk = 0; jk < maxattemp && !resized; jk++)
                    {
                        for (int i = 0; i < rowcount && !resized; i++)
                        {
                            string fieldname = adjustcol + "_" + i.ToString();
                            // oldfs records every grown field in order, with repeats across
                            // passes. This lets the undo loop shrink the most recent cells first.
                            oldfs.Add(fieldname);
                            axHwpCtrl.MoveToField(fieldname);
                            // The cell of the current field is selected as a block so that the
                            // resize command acts on that row.
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            axHwpCtrl.Run("TableResizeDown");
                            if (axHwpCtrl.PageCount != pcount)
                            {
                                int OKcount = 0;
                                for (int i2 = oldfs.Count - 1; i2 >= 0; i2--)
                                {
                                    axHwpCtrl.MoveToField(oldfs[i2]);
                                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                                    axHwpCtrl.Run("TableResizeUp");
                                    if (axHwpCtrl.PageCount == pcount)
                                    {
                                        OKcount++;
                                        if (OKcount >= 0)
                                        {
                                            resized = true;
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                // A successful call advances progressBar1 by two steps: one here and one after the
                // empty rows are removed.
                progressBar1.Value++;
                axHwpCtrl.MovePos();
                //data 없는 행들 없애기                
                dell_table_top("", axHwpCtrl);
                progressBar1.Value++;
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Opens hfile in this instance's axHwpCtrl1, which replaces what that control held. It
        /// keeps fields whose names are longer than three characters and start with "#$". Each kept
        /// name is split on '&amp;' and every piece is added. Example: "#$52&amp;#$7x" yields
        /// "#$52" and "#$7x". Only the first piece is certain to carry the "#$" prefix.
        /// </summary>
        private System.Collections.Generic.List<string> get_fieldlist(string hfile)
        {
            axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
            axHwpCtrl1.Open(hfile);
            System.Collections.Generic.List<string> setting_fields = new System.Collections.Generic.List<string>();
            // GetFieldList separates field names with character 2, so splitting on it gives one
            // entry per field.
            foreach (string fname in axHwpCtrl1.GetFieldList().Split('\x02'))
            {
                if (fname.Length > 3)
                {
                    if (fname.Substring(0, 2) == "#$")
                    {
                        foreach (string setting in fname.Split('&'))
                        {
                            setting_fields.Add(setting);
                        }
                    }
                }
            }
            return setting_fields;
        }
        public string open_hfilecopy(string hwpfile)
        {
            // Uses the form's own control axHwpCtrl1.
            return open_hfilecopy(hwpfile, axHwpCtrl1);
        }
        public string open_hfilecopy(string hwpfile, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // An empty name returns "" at once, without touching files or the control.
            if (hwpfile == "")
            {
                return "";
            }
            try
            {
                // Only the file name of hwpfile is used; the source is always read from the "hdb"
                // folder. Example: "x\\week.hwp" copies "hdb\\week.hwp" to "bin2\\week.hwp0", or
                // to "bin2\\week.hwp1" if the first name is taken.
                string fname = System.IO.Path.GetFileName(hwpfile);
                string copyfile = "";
                for (int i = 0; i < 200; i++)
                {
                    // The paths are relative, so they resolve against the process's current
                    // directory. Up to 200 suffixes, 0 to 199, are tried.
                    copyfile = "bin2\\" + fname + i.ToString();
                    if (!System.IO.File.Exists(System.IO.Path.GetFullPath(copyfile)))
                    {
                        System.IO.File.Copy("hdb\\" + fname, copyfile, true);
                        break;
                    }
                    copyfile = "";
                }
                // All 200 names were taken, so nothing is copied or opened.
                if (copyfile == "")
                {
                    return "";
                }
                axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                // The copy is opened, not the source, so edits and saves made through the control
                // do not touch the "hdb" file.
                axHwpCtrl.Open(copyfile);
                return copyfile;
            }
            catch
            {
                // A missing source file or any control error makes the method return "".
                return "";
            }
        }
        public string open_filecopy(string hwpfile)
        {
            // Copies into "bin2" and opens the copy in axHwpCtrl1.
            return open_filecopy(hwpfile, "bin2", axHwpCtrl1);
        }
        public string open_filecopy(string hwpfile, string todir, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            if (hwpfile == "")
            {
                return "";
            }
            // An empty todir becomes "bin2" without an existence check; any other folder is
            // created when missing.
            if (todir == "")
            {
                todir = "bin2";
            }
            else
            {
                if (!System.IO.Directory.Exists(todir))
                {
                    System.IO.Directory.CreateDirectory(todir);
                }
            }
            try
            {
                string fname = System.IO.Path.GetFileName(hwpfile);
                string copyfile = "";
                for (int i = 0; i < 200; i++)
                {
                    // Finds the first free name by appending 0 to 199 to the file name inside
                    // todir. Example: "a\\plan.hwp" becomes "bin2\\plan.hwp0".
                    copyfile = todir + "\\" + fname + i.ToString();
                    if (!System.IO.File.Exists(System.IO.Path.GetFullPath(copyfile)))
                    {
                        // Unlike open_hfilecopy, this copies hwpfile itself from its own path.
                        System.IO.File.Copy(hwpfile, copyfile, true);
                        break;
                    }
                    copyfile = "";
                }
                if (copyfile == "")
                {
                    return "";
                }
                axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl.Open(copyfile);
                return copyfile;
            }
            catch
            {
                return "";
            }
        }
        public bool insert_file_to_bookmark()
        {
            // Uses the default "hdbbook" folder and axHwpCtrl1.
            return insert_file_to_bookmark("", axHwpCtrl1);
        }
        public bool insert_file_to_bookmark(string bdir)
        {
            return insert_file_to_bookmark(bdir, axHwpCtrl1);
        }
        public bool insert_file_to_bookmark(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            return insert_file_to_bookmark("", axHwpCtrl);
        }
        /// <summary>
        /// Replaces each bookmark whose name starts with "#ba" and is longer than three characters
        /// with the file in dirr named by the rest of the bookmark name. Example: bookmark
        /// "#bawk1.hwp" pulls in "hdbbook\\wk1.hwp". Returns false if the folder is missing.
        /// </summary>
        public bool insert_file_to_bookmark(string bdir, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                string dirr = "hdbbook";
                if (bdir != "")
                {
                    dirr = bdir;
                }
                if (!System.IO.Directory.Exists(dirr))
                {
                    return false;
                }
                dirr = dirr + "\\";
                bool bCheckParagraph = false;
                // After each insertion the walk restarts from HeadCtrl, because inserting a file
                // changes the control chain being walked. The loop ends after a full pass that
                // inserted nothing.
                while (true)
                {
                    bCheckParagraph = false;
                    for (HWPCONTROLLib.DHwpCtrlCode ctrl = (HWPCONTROLLib.DHwpCtrlCode)axHwpCtrl.HeadCtrl; ctrl != null;
                    ctrl = (HWPCONTROLLib.DHwpCtrlCode)ctrl.Next)
                    {
                        if (ctrl.ctrlid == "bokm")
                        {
                            HWPCONTROLLib.DHwpParameterSet p = (HWPCONTROLLib.DHwpParameterSet)ctrl.Properties;
                            if (p.ItemExist("CtrlData"))
                            {
                                string strBookmarkName = (string)((HWPCONTROLLib.DHwpParameterSet)p.Item("CtrlData")).Item("Name");
                                if (strBookmarkName.Length > 3)
                                {
                                    if (strBookmarkName.Substring(0, 3) == "#ba")
                                    {
                                        // Moves the caret to the bookmark's anchor so that the
                                        // file lands where the bookmark was.
                                        p = (HWPCONTROLLib.DHwpParameterSet)ctrl.GetAnchorPos(0);
                                        axHwpCtrl.SetPosBySet(p);
                                        // The bookmark is deleted before the file check. A
                                        // bookmark whose file does not exist is therefore removed
                                        // and leaves nothing behind.
                                        axHwpCtrl.DeleteCtrl(ctrl);

                                        string hfile = dirr + strBookmarkName.Substring(3);
                                        if (System.IO.File.Exists(System.IO.Path.GetFullPath(hfile)))
                                        {
                                            axHwpCtrl.Insert(hfile);
                                            bCheckParagraph = true;
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    if (bCheckParagraph) continue;//다시해야할 경우
                    else break;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Replaces only the first bookmark named exactly bmarkname with dirr plus filename. It
        /// does not check whether the file exists. It returns true whether or not a bookmark
        /// matched.
        /// </summary>
        public bool insert_file_to_bookmark(string bmarkname, string filename, string bdir, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                string dirr = "hdbbook";
                if (bdir != "")
                {
                    dirr = bdir;
                }
                if (!System.IO.Directory.Exists(dirr))
                {
                    return false;
                }
                dirr = dirr + "\\";
                for (HWPCONTROLLib.DHwpCtrlCode ctrl = (HWPCONTROLLib.DHwpCtrlCode)axHwpCtrl.HeadCtrl; ctrl != null;
                    ctrl = (HWPCONTROLLib.DHwpCtrlCode)ctrl.Next)
                {
                    if (ctrl.ctrlid == "bokm")
                    {
                        HWPCONTROLLib.DHwpParameterSet p = (HWPCONTROLLib.DHwpParameterSet)ctrl.Properties;
                        if (p.ItemExist("CtrlData"))
                        {
                            string strBookmarkName = (string)((HWPCONTROLLib.DHwpParameterSet)p.Item("CtrlData")).Item("Name");
                            if (strBookmarkName == bmarkname)
                            {
                                // Places the caret at the bookmark's anchor before deleting it, so
                                // the insert goes into the bookmark's old spot.
                                p = (HWPCONTROLLib.DHwpParameterSet)ctrl.GetAnchorPos(0);
                                axHwpCtrl.SetPosBySet(p);

                                axHwpCtrl.DeleteCtrl(ctrl);

                                axHwpCtrl.Insert(dirr + filename);
                                break;
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool replaceall_string(System.Collections.Generic.List<string> st_old, System.Collections.Generic.List<string> st_new)
        {
            return replaceall_string(st_old, st_new, axHwpCtrl1);
        }
        /// <summary>
        /// Runs AllReplace once per pair, pairing st_old[i] with st_new[i]. Nothing here catches
        /// exceptions, so a shorter st_new throws out of the method. Pairs run in order, so a later
        /// pair can change an earlier result: "A"→"B" then "B"→"C" turns every "A" into "C".
        /// </summary>
        public bool replaceall_string(System.Collections.Generic.List<string> st_old, System.Collections.Generic.List<string> st_new, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            HWPCONTROLLib.DHwpAction replace_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
            HWPCONTROLLib.DHwpParameterSet replace_set = (HWPCONTROLLib.DHwpParameterSet)replace_action.CreateSet();
            // The same parameter set is reused for every pair, and all four items are set again
            // each time.
            for (int i = 0; i < st_old.Count; i++)
            {
                replace_set.SetItem("FindString", st_old[i]);
                replace_set.SetItem("ReplaceString", st_new[i]);
                replace_set.SetItem("Direction", 2);
                replace_set.SetItem("IgnoreMessage", 1);
                replace_action.Execute(replace_set);
            }

            return true;
        }
        /// <summary>
        /// Deletes the bookmark named del_bookmark, then runs DeleteBack at the current caret after
        /// each deletion. With dellall, the walk restarts from HeadCtrl after each deletion until a
        /// pass finds no match. Without it, only the first match goes. It returns true even when
        /// nothing matched.
        /// </summary>
        public bool delete_bookmark(string del_bookmark, bool dellall, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                bool bCheckParagraph = false;
                while (true)
                {
                    bCheckParagraph = false;
                    for (HWPCONTROLLib.DHwpCtrlCode ctrl = (HWPCONTROLLib.DHwpCtrlCode)axHwpCtrl.HeadCtrl; ctrl != null;
                    ctrl = (HWPCONTROLLib.DHwpCtrlCode)ctrl.Next)
                    {
                        if (ctrl.ctrlid == "bokm")
                        {
                            HWPCONTROLLib.DHwpParameterSet p = (HWPCONTROLLib.DHwpParameterSet)ctrl.Properties;
                            if (p.ItemExist("CtrlData"))
                            {
                                string strBookmarkName = (string)((HWPCONTROLLib.DHwpParameterSet)p.Item("CtrlData")).Item("Name");
                                if (strBookmarkName == del_bookmark)
                                {                                   
                                    axHwpCtrl.DeleteCtrl(ctrl);                                   
                                    axHwpCtrl.Run("DeleteBack");                                                                    
                                    if (!dellall)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        bCheckParagraph = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // A restart is needed because the deletion changed the control chain being
                    // walked.
                    if (bCheckParagraph) continue;//다시해야할 경우
                    else break;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Left-pads a number string with zeros to four characters: "" gives "0000", "7" gives
        /// "0007" and "123" gives "0123". Strings of four or more characters come back unchanged.
        /// </summary>
        private string conv_4num(string num)
        {
            int len = num.Length;
            if (num == "")
                return "0000";
            else if (len == 1)
                return "000" + num;
            else if (len == 2)
                return "00" + num;
            else if (len == 3)
                return "0" + num;
            else
                return num;
        }
        /// <summary>
        /// Returns false when field "0_0" is absent. First it reads the top border type and width
        /// from the CellBorder defaults near "0_0". Then it deletes title rows according to jj.
        /// Unless it returned early, it selects the "0_0" row and applies the saved width to the
        /// top, left and right borders and the saved type to the top border.
        /// </summary>
        private bool dell_headsell_old(string jj, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                if (!axHwpCtrl.FieldExist("0_0"))
                {
                    return false;
                }
                string bordertype_top = "1";
                string borderwidth = "1";
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.MovePos(102, "", "");
                HWPCONTROLLib.DHwpAction border_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("CellBorder");
                HWPCONTROLLib.DHwpParameterSet border_set = (HWPCONTROLLib.DHwpParameterSet)border_action.CreateSet();
                border_action.GetDefault(border_set);
                // The values are kept as strings and turned back into numbers with int.Parse when
                // the border is reapplied. A parse failure lands in the catch and returns false.
                bordertype_top = border_set.Item("BorderTypeTop").ToString();
                borderwidth = border_set.Item("BorderWidthTop").ToString();
                border_action.Execute(border_set);
                // "1" drops the ##0 row and returns before the border step if ##1 remains. "2"
                // drops the ##1 row and returns early if ##0 remains. Any other value drops both
                // rows and always reaches the border step.
                if (jj == "1")
                {
                    if (axHwpCtrl.FieldExist("##0"))
                    {
                        axHwpCtrl.MoveToField("##0");
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    if (axHwpCtrl.FieldExist("##1"))
                    {
                        return true;
                    }
                }
                else if (jj == "2")
                {
                    if (axHwpCtrl.FieldExist("##1"))
                    {
                        axHwpCtrl.MoveToField("##1");
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    if (axHwpCtrl.FieldExist("##0"))
                    {
                        return true;
                    }
                }
                else
                {

                    if (axHwpCtrl.FieldExist("##0"))
                    {
                        axHwpCtrl.MoveToField("##0");
                        axHwpCtrl.Run("TableDeleteRow");
                    }
                    if (axHwpCtrl.FieldExist("##1"))
                    {
                        axHwpCtrl.MoveToField("##1");
                        axHwpCtrl.Run("TableDeleteRow");
                    }

                }
                axHwpCtrl.MoveToField("0_0");
                axHwpCtrl.MovePos(102, "", "");
                // Selects the whole row of "0_0" so the border set applies to every cell in it,
                // not just one.
                axHwpCtrl.Run("TableCellBlockRow");
                border_set.SetItem("BorderTypeTop", int.Parse(bordertype_top));
                border_set.SetItem("BorderWidthTop", int.Parse(borderwidth));
                border_set.SetItem("BorderWidthLeft", int.Parse(borderwidth));
                border_set.SetItem("BorderWidthRight", int.Parse(borderwidth));
                border_action.Execute(border_set);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Inserts a bookmark named bname at the caret through the Bookmark action.
        /// </summary>
        private void set_bookmark(string bname, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            HWPCONTROLLib.DHwpAction bookmark_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("Bookmark");

            HWPCONTROLLib.DHwpParameterSet bookmark_set = (HWPCONTROLLib.DHwpParameterSet)bookmark_action.CreateSet();
            bookmark_set.SetItem("Type", 0);
            bookmark_set.SetItem("Name", bname);
            bookmark_set.SetItem("Command", 0);
            bookmark_action.Execute(bookmark_set);
        }
        private void replace_string(System.Collections.Generic.List<string> olds, System.Collections.Generic.List<string> news)
        {
            replace_string(olds, news, axHwpCtrl1);
        }
        private void replace_string(System.Collections.Generic.List<string> olds, System.Collections.Generic.List<string> news, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // Any null, empty or unequal-length list makes this a silent no-op, so the loop never
            // indexes past the end of news.
            if (olds == null) return;
            if (news == null) return;
            if (olds.Count == 0) return;
            if (news.Count == 0) return;
            if (olds.Count != news.Count) return;
            HWPCONTROLLib.DHwpAction replace_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("AllReplace");
            HWPCONTROLLib.DHwpParameterSet replace_set = (HWPCONTROLLib.DHwpParameterSet)replace_action.CreateSet();
            // Pairs are applied in list order, and each one sees the text left by the previous
            // pairs.
            for (int i = 0; i < olds.Count; i++)
            {
                replace_set.SetItem("FindString", olds[i]);
                replace_set.SetItem("ReplaceString", news[i]);
                replace_set.SetItem("Direction", 2);
                replace_set.SetItem("IgnoreMessage", 1);
                replace_action.Execute(replace_set);
            }
        }


        public bool hapchigi_hfile(string dirr_hfile, string save_filename, string format, bool breakpage, bool breakpage_last, bool gotoppage)
        {
            // Takes only the files directly inside dirr_hfile and sorts them with the default
            // string comparison. Example: "p10.hwp" comes before "p2.hwp" because '1' sorts before
            // '2'.
            System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>(System.IO.Directory.GetFiles(dirr_hfile, "*.*", System.IO.SearchOption.TopDirectoryOnly));
            files.Sort();
            return hapchigi_hfile(files, save_filename, format, breakpage, breakpage_last, gotoppage, axHwpCtrl1);
        }
        public bool hapchigi_hfile(string dirr_hfile, string save_filename, string format, bool breakpage, bool breakpage_last, bool gotoppage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // Uses the same file listing and sorting as the overload above, but works on the given
            // control.
            System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>(System.IO.Directory.GetFiles(dirr_hfile, "*.*", System.IO.SearchOption.TopDirectoryOnly));
            files.Sort();
            return hapchigi_hfile(files, save_filename, format, breakpage, breakpage_last, gotoppage, axHwpCtrl);
        }
        public bool hapchigi_hfile(System.Collections.Generic.List<string> hfile, string save_filename, string format, bool breakpage, bool breakpage_last, bool gotoppage)
        {
            return hapchigi_hfile(hfile, save_filename, format, breakpage, breakpage_last, gotoppage, axHwpCtrl1);
        }

        /// <summary>
        /// A single file is either copied to save_filename or just opened. With two or more, the
        /// first is opened and each later file that exists is inserted after it; missing files are
        /// skipped without error. Output is saved only when save_filename is not empty.
        /// </summary>
        public bool hapchigi_hfile(System.Collections.Generic.List<string> hfile, string save_filename, string format, bool breakpage, bool breakpage_last, bool gotoppage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // file을 하나로 합침
            try
            {
                if (hfile == null) return false;
                if (hfile.Count == 0) return false;

                if (hfile.Count == 1 && save_filename != "")
                {
                    System.IO.File.Copy(hfile[0], save_filename, true);
                    return true;
                }
                if (hfile.Count == 1 && save_filename == "")
                {
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    axHwpCtrl.Open(hfile[0]);
                    return true;
                }

                // An existing output file is deleted before merging, so it is gone even if a later
                // step fails.
                if (save_filename != "")
                {
                    if (System.IO.File.Exists(save_filename))
                    {
                        System.IO.File.Delete(save_filename);
                    }
                }
                axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl.Open(hfile[0]);
                axHwpCtrl.MovePos(3, "", "");
                // With breakpage, a page break follows every file except the last, unless
                // breakpage_last is set. Example: three files with breakpage_last false get breaks
                // after the first and the second file only.
                if (breakpage)
                {
                    axHwpCtrl.Run("BreakPage");
                }
                for (int i = 1; i < hfile.Count; i++)
                {
                    if (System.IO.File.Exists(hfile[i]))
                    {
                        if (!breakpage)
                        {
                            // Compares the caret position after MovePos(3) with the one after
                            // MovePos(22), each written as "List-Para-Pos". When they differ, a
                            // line break is inserted at the MovePos(3) spot before the next file
                            // goes in.
                            axHwpCtrl.MovePos(3, "", "");
                            string first_cur_pos = "";
                            HWPCONTROLLib.DHwpParameterSet p = (HWPCONTROLLib.DHwpParameterSet)axHwpCtrl.GetPosBySet();
                            first_cur_pos = (p.Item("List")) + "-" + (p.Item("Para")) + "-" + (p.Item("Pos"));
                            axHwpCtrl.MovePos(22, "", "");
                            p = (HWPCONTROLLib.DHwpParameterSet)axHwpCtrl.GetPosBySet();
                            string end_cur_pos = (p.Item("List")) + "-" + (p.Item("Para")) + "-" + (p.Item("Pos"));

                            if (first_cur_pos != end_cur_pos)
                            {
                                axHwpCtrl.MovePos(3, "", "");
                                HWPCONTROLLib.DHwpAction insert_text_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("InsertText");
                                p = (HWPCONTROLLib.DHwpParameterSet)insert_text_action.CreateSet();
                                insert_text_action.GetDefault(p);
                                p.SetItem("Text", "\r\n");
                                insert_text_action.Execute(p);
                            }
                        }
                        // The file is inserted keeping its section, character and paragraph
                        // shapes; see insert_hfile with yangsic true.
                        insert_hfile(hfile[i], true, axHwpCtrl);
                        axHwpCtrl.MovePos(3, "", "");

                        if (breakpage)
                        {
                            if (breakpage_last || i < hfile.Count - 1)
                            {
                                axHwpCtrl.Run("BreakPage");
                            }
                        }
                    }
                }
                // gotoppage moves the caret with MovePos(2) after all files are merged.
                if (gotoppage)
                {
                    axHwpCtrl.MovePos(2, "", "");
                }
                if (save_filename != "")
                {
                    // "hwp", "HWP" or "" use the single-argument SaveAs. Any other value is passed
                    // on as the format name together with "setcurdir:false".
                    if (format == "hwp" || format == "HWP" || format == "")
                    {
                        axHwpCtrl.SaveAs(save_filename);
                    }
                    else
                    {
                        axHwpCtrl.SaveAs(save_filename, format, "setcurdir:false");
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Inserts fname at the caret. yangsic true sets KeepSection, KeepCharshape and
        /// KeepParashape to 1, and false sets them to 0.
        /// </summary>
        private void insert_hfile(string fname, bool yangsic, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            int keep = 0;
            if (yangsic)
                keep = 1;
            HWPCONTROLLib.DHwpAction insert_file_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("InsertFile");
            HWPCONTROLLib.DHwpParameterSet p = (HWPCONTROLLib.DHwpParameterSet)insert_file_action.CreateSet();
            insert_file_action.GetDefault(p);
            p.SetItem("FileName", fname);
            p.SetItem("KeepSection", keep);
            p.SetItem("KeepCharshape", keep);
            p.SetItem("KeepParashape", keep);
            insert_file_action.Execute(p);
        }
        public bool set_font_gongtong(string filename, string fontj, string heightj, int color1, int color2, string aligionj)
        {
            // Wraps the single file in a list so that the list overload does the work on
            // axHwpCtrl1.
            System.Collections.Generic.List<string> hfile = new System.Collections.Generic.List<string>();
            hfile.Add(filename);
            return set_font_gongtong(hfile, fontj, heightj, color1, color2, aligionj, axHwpCtrl1);
        }
        public bool set_font_gongtong(string filename, string fontj, string heightj, int color1, int color2, string aligionj, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            System.Collections.Generic.List<string> hfile = new System.Collections.Generic.List<string>();
            hfile.Add(filename);
            return set_font_gongtong(hfile, fontj, heightj, color1, color2, aligionj, axHwpCtrl);
        }
        public bool set_font_gongtong(System.Collections.Generic.List<string> filename, string fontj, string heightj, int color1, int color2, string aligionj)
        {
            return set_font_gongtong(filename, fontj, heightj, color1, color2, aligionj, axHwpCtrl1);
        }
        public bool set_font_gongtong(System.Collections.Generic.List<string> filename, string fontj, string heightj, int color1, int color2, string aligionj, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            // Forwards with gongtong set to true, so field contents are restyled as well as the
            // whole document.
            return set_font_gongtong(filename, fontj, heightj, color1, color2, aligionj, true, axHwpCtrl);
        }

        /// <summary>
        /// 파일들을 차례로 열어 문서 전체(SelectAll)에 글꼴, 크기, 글자색(color1), 음영색(color2), 정렬을 입히고 저장한다.
        /// gongtong 이면 표 셀 같은 필드마다 한번 더 입혀 모두 같게 한다. 빈 글자나 음수는 그대로 둔다.
        /// </summary>
        public bool set_font_gongtong(List<string> filename, string fontj, string heightj, int color1, int color2, string aligionj, bool gongtong, AxHwpCtrl axHwpCtrl)
        {
            try
            {
                foreach (string hfile in filename)
                {
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    // The first file that fails to open ends the call with false. Files processed
                    // before it have already been saved.
                    if (!axHwpCtrl.Open(hfile))
                    {
                        return false;
                    }
                    List<string> fields = new List<string>();
                    // The leading "" entry stands for the whole document and is always handled
                    // first. The field names follow only when gongtong is set.
                    fields.Add("");
                    if (gongtong)
                    {
                        fields.AddRange(axHwpCtrl.GetFieldList().Split((char)2));
                    }
                    foreach (string fname in fields)
                    {
                        // "" 은 문서 전체, 그 밖은 그 필드의 글자를 블록으로 잡는다.
                        if (fname == "")
                        {
                            axHwpCtrl.Run("SelectAll");
                        }
                        else if (!axHwpCtrl.MoveToField(fname, true, true, true))
                        {
                            // A field the caret cannot move to is skipped, and the rest still get
                            // the style.
                            continue;
                        }
                        // The current character shape is read, changed only for the non-empty or
                        // non-negative inputs, and written back to the selection.
                        DHwpParameterSet char_shape = (DHwpParameterSet)axHwpCtrl.CharShape;
                        if (fontj != "")
                        {
                            foreach (string fc in new string[] { "Hangul", "Latin", "Hanja", "Japanese", "Other", "Symbol", "User" })
                            {
                                char_shape.SetItem("FaceName" + fc, fontj);
                            }
                        }
                        if (heightj != "")
                        {
                            // heightj must be an integer string; anything else throws and the call
                            // returns false.
                            char_shape.SetItem("Height", int.Parse(heightj));
                        }
                        if (color1 >= 0)
                        {
                            char_shape.SetItem("TextColor", color1);
                        }
                        if (color2 >= 0)
                        {
                            char_shape.SetItem("ShadeColor", color2);
                        }
                        axHwpCtrl.CharShape = char_shape;

                        // 1 앞쪽, 2 가운데, 3 뒷쪽, 그 밖은 양쪽정렬
                        if (aligionj == "1")
                        {
                            axHwpCtrl.Run("ParagraphShapeAlignLeft");
                        }
                        else if (aligionj == "2")
                        {
                            axHwpCtrl.Run("ParagraphShapeAlignCenter");
                        }
                        else if (aligionj == "3")
                        {
                            axHwpCtrl.Run("ParagraphShapeAlignRight");
                        }
                        else if (aligionj != "")
                        {
                            axHwpCtrl.Run("ParagraphShapeAlignJustify");
                        }
                    }
                    // Each file is saved in place before the next one is opened.
                    axHwpCtrl.Save(false);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 글이 없는 제목(##)셀은 그 행을 지운다.
        /// </summary>
        private void dell_titelcell(AxHwpCtrl axHwpCtrl)
        {
            // The field list is read once before any deletion, so rows removed earlier do not
            // change which names are visited.
            foreach (string fname in axHwpCtrl.GetFieldList().Split((char)2))
            {
                if (fname.StartsWith("##") && axHwpCtrl.GetFieldText(fname) == "")
                {
                    axHwpCtrl.MoveToField(fname);
                    axHwpCtrl.Run("TableDeleteRow");
                }
            }
        }

        /// <summary>
        /// 클립보드의 자료를 표 맨 위 셀(field, 없으면 0_0)부터 붙여넣는다.
        /// </summary>
        private void paste_clipboard_top(string field, AxHwpCtrl axHwpCtrl)
        {
            // An empty field name starts the paste at "0_0".
            axHwpCtrl.MoveToField(field == "" ? "0_0" : field);
            axHwpCtrl.Run("Paste");
        }

        /// <summary>
        /// 표 맨 위 셀(field, 없으면 0_0)부터 아래로 내려가며 첫 셀에 글이 없는 행을 지운다.
        /// </summary>
        private void dell_table_top(string field, AxHwpCtrl axHwpCtrl)
        {
            // Moves down the column from the start field for at most 2000 steps. It stops when the
            // caret leaves every field or TableLowerCell leaves it in the same field. Example:
            // cells "a", "" and "b" keep the first row, delete the second, then check the row now
            // under the caret.
            axHwpCtrl.MoveToField(field == "" ? "0_0" : field);
            string oldcurfield = "";
            for (int i = 0; i < 2000; i++)
            {
                string curfield = axHwpCtrl.GetCurFieldName();
                if (curfield == "" || curfield == oldcurfield)
                {
                    break;
                }
                if (axHwpCtrl.GetFieldText(curfield) == "")
                {
                    axHwpCtrl.Run("TableDeleteRow");
                    // Clearing oldcurfield makes sure the field the caret lands in after the
                    // deletion is checked, not taken for a move that went nowhere.
                    oldcurfield = "";
                }
                else
                {
                    axHwpCtrl.Run("TableLowerCell");
                    oldcurfield = curfield;
                }
            }
        }
    }
}
