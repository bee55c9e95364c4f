/*
 * Fits tables in documents held by an HWP control to the page, and reads, applies or copies page
 * setup between documents. Page values come from the control's PageSetup action, and table size
 * and outside margins come from TablePropertyDialog at a named field, "0_0" by default. To resize
 * a table, a routine saves the document as HWPML2X to a free temp name under "bin", loads it into
 * the shared xdo, scales every CELL Width or Height attribute by one ratio, writes the file back
 * and reopens it in the control. Most overloads default to the form's axHwpCtrl1 and work on
 * whatever document it holds, so opening, fitting and saving must run in that order on the same
 * control. conv_biyul separately splits a total among weights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Media;
using System.Xml;
using dravalio.schoolmaster.inicls;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.smhamsu;
using dravalio.schoolmaster.db_out_in;

namespace dravalio.schoolmaster.hmake_week
{
    /// <summary>
    /// 용지 크기
    /// </summary>
    public enum paper_size { A4, A3, A5, A6, B4, B5 }

    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// 표너비를 조정하여 100%비율로 만들어준다. 
        /// </summary>
        /// <param name="go_toppage"></param>
        /// <param name="openfile"></param>
        /// <param name="savefile"></param>
        /// <param name="reopen"></param>
        /// <returns></returns>
        public bool set_tablewidth_to_pagewidth_allcell_usingxml(bool go_toppage, string openfile, string savefile, bool reopen)
        {
            // Uses the form's own control, axHwpCtrl1.
            return set_tablewidth_to_pagewidth_allcell_usingxml(go_toppage, openfile, savefile, reopen, this.axHwpCtrl1);
        }
        /// <summary>
        /// Scales every cell width by one ratio so the table at field "0_0" fills the usable page
        /// width. Returns true when the fit succeeds or no change is needed, and false when any
        /// step throws. Work done before an exception is not undone.
        /// </summary>
        public bool set_tablewidth_to_pagewidth_allcell_usingxml(bool go_toppage, string openfile, string savefile, bool reopen, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                if (openfile != "")
                {
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    // An empty openfile means the document the control already holds is used.
                    axHwpCtrl.Open(openfile);
                }
                if (go_toppage)
                {
                    // When go_toppage is false, the caret stays where the caller left it before
                    // page setup is read.
                    axHwpCtrl.Run("MoveDocBegin");
                }
                //페이지 폭을 구한다. 
                HWPCONTROLLib.DHwpAction page_setup_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("PageSetup");
                HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)page_setup_action.CreateSet();
                page_setup_action.GetDefault(pset);
                HWPCONTROLLib.DHwpParameterSet page_def = (HWPCONTROLLib.DHwpParameterSet)pset.Item("PageDef");
                // Page setup items come back as objects and are parsed through their string form,
                // so a value that is not an integer throws and the method returns false.
                int LeftMargin0 = int.Parse(page_def.Item("LeftMargin").ToString());
                int RightMargin0 = int.Parse(page_def.Item("RightMargin").ToString());
                int PaperWidth0 = int.Parse(page_def.Item("PaperWidth").ToString());
                // In landscape, the paper height is taken as the horizontal extent.
                if (page_def.Item("Landscape").ToString() == "1")
                {
                    PaperWidth0 = int.Parse(page_def.Item("PaperHeight").ToString());
                }
                int GutterLen0 = int.Parse(page_def.Item("GutterLen").ToString());

                // The gutter is subtracted from the width except for GutterType "2", where it is
                // dropped. get_pageheight_useful does the reverse for the height and subtracts the
                // gutter only for type "2".
                if (GutterLen0 != 0)
                {
                    string GutterType0 = page_def.Item("GutterType").ToString();
                    /* 0:스프레드법 1:맞쪽법 2:스프레드법+맞쪽법  */
                    if (GutterType0 == "2")
                    {
                        GutterLen0 = 0;
                    }
                }

                // Example: paper width 59528, left and right margins of 8504 each and no gutter
                // give 42520.
                int pagewidth_useful = PaperWidth0 - LeftMargin0 - RightMargin0 - GutterLen0;


                // The table is reached through the field "0_0", so the document must contain it.
                // Width is the whole table, and the outside margins are the space kept on either
                // side.
                axHwpCtrl.MoveToField("0_0");
                HWPCONTROLLib.DHwpAction table_property_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("TablePropertyDialog");
                pset = (HWPCONTROLLib.DHwpParameterSet)table_property_action.CreateSet();
                table_property_action.GetDefault(pset);
                int tablewidth = int.Parse(pset.Item("Width").ToString());
                int OutsideMarginLeft = int.Parse(pset.Item("OutsideMarginLeft").ToString());
                int OutsideMarginRight = int.Parse(pset.Item("OutsideMarginRight").ToString());
                // Example: 42520 usable minus outside margins of 283 each gives 41954, and 41954 /
                // 40000 gives 1.04885. Because of the rounding, any ratio within 0.000005 of 1
                // counts as already fitting.
                float biyul = (float)Math.Round((double)(pagewidth_useful - OutsideMarginLeft - OutsideMarginRight) / tablewidth, 5);
                // If the table already fits, only the save and reopen steps run and no temp file
                // is made.
                if (biyul == 1.0)
                {
                    if (savefile != "")
                    {
                        axHwpCtrl.SaveAs(savefile);
                    }

                    if (reopen == true && savefile != "")
                    {
                        axHwpCtrl.Open(savefile);
                    }
                    return true;
                }
                string tempfilename = "ttablefixfile.hml";
                // The temp file goes under bin with the first free name; it is removed once the
                // result is saved to savefile.
                string tempfilefull = get_copyfilename(tempfilename, "bin");

                // The HWPML2X save writes an XML form of the document, which xdo loads so the cell
                // widths can be edited as attributes.
                axHwpCtrl.SaveAs(tempfilefull, "HWPML2X", "lock:FALSE");
                //그리고 그 결과를 xml로 얻어온다. 
                xdo.Load(tempfilefull);
                string attrname = "Width";
                string xpath = "//CELL[@" + attrname + "]";

                // Every CELL with a Width anywhere in the document is scaled, not only the cells
                // of the table at "0_0", so every table changes by the same ratio. Example: 8000 ×
                // 1.04885 is about 8390.8, which rounds to 8391.
                foreach (XmlNode node in xdo.SelectNodes(xpath))
                {
                    // A cell whose Width does not parse keeps its value and the loop goes on.
                    try
                    {
                        int new_width = (int)Math.Round((double)(int.Parse(node.Attributes[attrname].Value) * biyul));
                        node.Attributes[attrname].Value = new_width.ToString();
                    }
                    catch
                    {

                    }
                }
                //그런 다음 저장 하고 다시 그 파일에서 열어와서, tempfilename 으로 저장한다.
                var sw = new StreamWriter(tempfilefull);
                // The edited XML overwrites the temp file before the control reopens it.
                sw.Write(xdo.OuterXml);
                sw.Close();

                // From here the control holds the temp file. When savefile is empty, the document
                // stays open under the temp name and the temp file is kept.
                axHwpCtrl.Open(tempfilefull);

                if (savefile != "")
                {
                    axHwpCtrl.SaveAs(savefile);
                    File.Delete(tempfilefull);
                }

                if (reopen == true && savefile != "")
                {
                    axHwpCtrl.Open(savefile);
                }
                return true;
            }
            catch
            {
                // An exception from the control, from parsing or from file access ends here with
                // false.
                return false;
            }
        }        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="gheight_hunit">용지방향에 따른 내용 기준 표높이</param>
        /// <param name="gtop_bottommargin">용지방향에 따른 여백기준 표높이</param>
        /// <param name="openfile">열쇠 표가 있는 파일</param>
        /// <param name="savefile">세이브할 파일</param>
        /// <param name="jgiho">열쇠 표를 찾을 수 있는 책갈피</param>
        /// <param name="reopen">변경파일을 다시 열지여부</param>
        /// <returns>내부에서 쓰인 beforefile 이름을 반환하는데, 이곳에서 변경해서 저장하였는데, keysave 시킬 때, 다시 한번 씩 변경해주어야 한다</returns>
        public string set_tableheight_allcell_usingxml(int gheight_hunit, int gtop_bottommargin, string openfile, 
            string savefile, string jgiho, bool reopen, bool perpage)
        {
            // Uses the form's own control, axHwpCtrl1.
            return set_tableheight_allcell_usingxml(gheight_hunit, gtop_bottommargin, openfile,
            savefile, jgiho, reopen, perpage, this.axHwpCtrl1);
        }
        /// <summary>
        /// Scales every cell height so the table at field jgiho ("0_0" when empty), plus its
        /// outside margins, reaches gheight_hunit plus gtop_bottommargin. A first-row correction
        /// then absorbs rounding. Returns the temp path that holds the result, or "" when no change
        /// was needed or an exception occurred, so callers cannot tell those two apart.
        /// </summary>
        public string set_tableheight_allcell_usingxml(int gheight_hunit, int gtop_bottommargin, 
            string openfile, string savefile, string jgiho, bool reopen, bool perpage, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                string here = jgiho;
                if (jgiho=="")
                {
                    here = "0_0";
                }
                if (openfile != "")
                {
                    axHwpCtrl.RegisterModule("FilePathCheckDLL", modulename);
                    axHwpCtrl.Open(openfile);
                }
                
                axHwpCtrl.MoveToField(here);
                // Height and outside margins are read with the table set to treat-as-char. It is
                // switched off again before the cells are scaled.
                set_treat_char(true, "", axHwpCtrl);
                
                //높이 획득    
                HWPCONTROLLib.DHwpAction table_property_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("TablePropertyDialog");
                // The table properties are read at the caret, which is why MoveToField runs first.
                HWPCONTROLLib.DHwpParameterSet table_property_set = (HWPCONTROLLib.DHwpParameterSet)table_property_action.CreateSet();
                table_property_action.GetDefault(table_property_set);
                int tableheight = int.Parse(table_property_set.Item("Height").ToString());
                // Holds the top and bottom outside margins added together.
                int OutsideMarginTopBottom = int.Parse(table_property_set.Item("OutsideMarginTop").ToString())
                       + int.Parse(table_property_set.Item("OutsideMarginBottom").ToString());

                //----페이지 높이에 따라 표 높이 키우기
                if (perpage)//페이지 단위로 늘어나게 한다
                {
                    // With perpage, the target is moved in whole usable page heights. Without it,
                    // the target is used exactly as given.
                    int now_table_total_height = gheight_hunit + gtop_bottommargin;
                    int real_table_total_height = tableheight + OutsideMarginTopBottom;
                    // Growing case: page heights are added until the target covers the table.
                    // Example: a target of 70000 with margin 0 and a table of 150000 plus 1000 of
                    // margins goes 140000, then 210000, and stops at three pages.
                    if (now_table_total_height < real_table_total_height)
                    {
                        int page_useful_height = get_pageheight_useful(axHwpCtrl);
                        do
                        {
                            gheight_hunit += page_useful_height;
                            now_table_total_height = gheight_hunit + gtop_bottommargin;
                            real_table_total_height = tableheight + OutsideMarginTopBottom;
                        } while (now_table_total_height < real_table_total_height);
                    }
                    else if (now_table_total_height > real_table_total_height)
                    {
                        // Shrinking case: pages come off only while the target exceeds the table
                        // by more than one page. Example: a target of 280000 against a table total
                        // of 151000 gives an excess of 129000, drops to 210000, and stops at an
                        // excess of 59000.
                        int page_useful_height = get_pageheight_useful(axHwpCtrl);
                        int excess = (now_table_total_height - real_table_total_height);
						if (excess > page_useful_height) {
							do {
								gheight_hunit -= page_useful_height;
								now_table_total_height = gheight_hunit + gtop_bottommargin;
								real_table_total_height = tableheight + OutsideMarginTopBottom;
								excess = now_table_total_height - real_table_total_height;
							} while(excess > page_useful_height);
						}
                    }
                }
                //------------------------------
                int gTopBottomMargin = gtop_bottommargin - OutsideMarginTopBottom;
                // The table's own outside margins are taken out of the target so that only the
                // table body is scaled. Example: 210000 + 0 − 1000 gives 209000, and 209000 /
                // 150000 rounds to a ratio of 1.39333.
                int gheight = gheight_hunit + gTopBottomMargin;
                set_treat_char(false, "", axHwpCtrl);                
                //원래 표 높이에 비해 얼마 만큼 더하고 뺐는지 조정.
                float biyul = (float)Math.Round((double)gheight / tableheight, 5);
                //표높이가 조정할 필요가 없을 경우
                if (biyul == 1.0)
                {
                    // When no change is needed, "" is returned even after saving, so a caller that
                    // reopens only a non-empty result keeps the open document.
                    if (savefile != "")
                    {
                        axHwpCtrl.SaveAs(savefile);
                    }
                    if (reopen == true && savefile != "")
                    {
                        axHwpCtrl.Open(savefile);
                    }
                    return "";
                }

                string tempfilename = "ttablefixfile2.hml";
                string tempfilefull = get_copyfilename(tempfilename, "bin");
                // This is the same XML round trip as the width routine, under its own temp name,
                // and the file is kept afterwards.
                axHwpCtrl.SaveAs(tempfilefull, "HWPML2X", "lock:FALSE");
                //그리고 그 결과를 xml로 얻어온다. 
                xdo.Load(tempfilefull);

                string attrname = "Height";
                string xpath = "//CELL[@" + attrname + "]";

                // Every CELL Height in the document is scaled by the ratio. A value that does not
                // parse is left as it was.
                foreach (XmlNode node in xdo.SelectNodes(xpath))
                {
                    try
                    {
                        int new_height = (int)Math.Round((double)(int.Parse(node.Attributes[attrname].Value) * biyul));
                        node.Attributes[attrname].Value = new_height.ToString();
                    }
                    catch
                    {

                    }
                }
                //그런 다음 저장 하고 다시 그 파일에서 열어와서, tempfilename 으로 저장한다.
                xdo.Save(tempfilefull);
                // The edited XML overwrites the temp file, and the control then reopens that file.
                var sw = new StreamWriter(tempfilefull);
                sw.Write(xdo.OuterXml);
                sw.Close();
                //xml 파일로 조정해야 하는 까닭은 실수가 우려되기 때문이다. 

                axHwpCtrl.Open(tempfilefull);

                // The table is measured again from the reopened file. This moves to the field and
                // sets treat-as-char on and then off once more.
                int[] new_table_height = get_table_height(here, axHwpCtrl);

                // Per-cell rounding after scaling can leave the table slightly off target, so its
                // height is measured again and the difference goes to the first row. Example:
                // target total 71000, remeasured height 69990 and outside margins 1000 give diff_height
                // 10.
                int diff_height = (gheight_hunit + gtop_bottommargin) - new_table_height[0] - OutsideMarginTopBottom;
                //조금 부정확하다. 
                if (diff_height != 0)
                {
                    // The remeasured document is saved back to the same temp file as XML and the
                    // control is cleared. The file is then rewritten from xdo with the first-row
                    // change.
                    axHwpCtrl.SaveAs(tempfilefull, "HWPML2X", "lock:FALSE");
                    axHwpCtrl.Clear(1);
                    xdo.Load(tempfilefull);

                    // Only cells that start in row 0 and span one row get the difference, so a
                    // merged cell reaching down from row 0 is left alone. This loop has no
                    // per-cell catch, so a cell without a Height makes the method return "".
                    xpath = @"//CELL[@RowAddr=""0"" and @RowSpan=""1""]";
                    foreach (XmlNode node in xdo.SelectNodes(xpath))
                    {
                        int new_height = int.Parse(node.Attributes["Height"].Value) + diff_height;
                        node.Attributes["Height"].Value = (new_height).ToString();
                    }

                    xdo.Save(tempfilefull);
                    var sw_fix = new StreamWriter(tempfilefull);
                    sw_fix.Write(xdo.OuterXml);
                    sw_fix.Close();

                    // The corrected file is reopened only when it will be saved as savefile.
                    // Otherwise the control stays cleared and the result exists only in the
                    // returned temp file.
                    if (savefile != "")
                    {
                        axHwpCtrl.Open(tempfilefull);
                    }
                }

                ///------------------------------
                if (savefile != "")
                {
                    axHwpCtrl.SaveAs(savefile);
                }

                if (reopen == true && savefile != "")
                {
                    axHwpCtrl.Open(savefile);
                }
                // The temp file is not deleted; its path goes to the caller, which may open it.
                return tempfilefull;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 페이지에 알맞게 주간학습양식(0_0 이 든 표)의 높이를 자동 조절한다. 표가 한 쪽을 넘으면 쪽 단위로 맞춘다.
        /// </summary>
        private void adjust_height_page()
        {
            // One usable page height with a margin of 0 is the target, so perpage moves it in
            // whole pages until it covers the table.
            int page_height = get_pageheight_useful(axHwpCtrl1);
            // No savefile is given, so the resized document exists only in the returned temp file.
            string fixfile = set_tableheight_allcell_usingxml(page_height, 0, "", "", "0_0", false, true);
            // 저장파일 없이 조절하면 결과는 임시파일에만 남으므로 다시 연다.
            if (fixfile != "")
            {
                // A non-empty result is opened so the control shows the resized table. With "" the
                // control keeps its current document.
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(fixfile);
            }
        }


        /// <summary>
        /// Returns the table height at index 0 and the sum of the top and bottom outside margins at
        /// index 1, measured while the table treats itself as a character. The caret is left at the
        /// field and treat-as-char is left off.
        /// </summary>
        private int[] get_table_height(string fieldname, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            axHwpCtrl.MoveToField(fieldname);
            
            set_treat_char(true, "", axHwpCtrl);

            HWPCONTROLLib.DHwpAction table_property_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("TablePropertyDialog");
            HWPCONTROLLib.DHwpParameterSet table_property_set = (HWPCONTROLLib.DHwpParameterSet)table_property_action.CreateSet();

            table_property_action.GetDefault(table_property_set);
            int tableheight = int.Parse(table_property_set.Item("Height").ToString());
            int OutsideMarginTopBottom = int.Parse(table_property_set.Item("OutsideMarginTop").ToString())
                       + int.Parse(table_property_set.Item("OutsideMarginBottom").ToString());

            set_treat_char(false, "", axHwpCtrl);

            return new int[] { tableheight, OutsideMarginTopBottom };
        }

        /// <summary>
        /// Returns a path under dir that no file uses, creating dir if needed. If dir\fromfile is
        /// free it is returned; otherwise a counter is appended after the whole name, for example
        /// bin\ttablefixfile.hml0, then bin\ttablefixfile.hml1. A relative dir is resolved against
        /// the process's current directory. Returns "" when counters 0 through 8999 are all taken.
        /// </summary>
        private string get_copyfilename(string fromfile, string dir)
        {
            if (Directory.Exists(dir) == false)
            {
                Directory.CreateDirectory(dir);
            }
            if (File.Exists(Path.GetFullPath(dir + "\\" + fromfile)) == false)
            {
                return dir + "\\" + fromfile;
            }
            string copyname = fromfile;
            for (int i = 0; i < 9000; i++)
            {
                copyname = dir + "\\" + fromfile + i.ToString();
                if (File.Exists(Path.GetFullPath(copyname)) == false)
                {
                    return copyname;
                }
            }
            return "";
        }
        /// <summary>
        /// Same search as get_copyfilename, except the counter goes before the extension, for
        /// example bin\ttablefixfile0.hml.
        /// </summary>
        private string get_copyfilename2(string fromfile, string dir)
        {
            if (Directory.Exists(dir) == false)
            {
                Directory.CreateDirectory(dir);
            }
            if (File.Exists(Path.GetFullPath(dir + "\\" + fromfile)) == false)
            {
                return dir + "\\" + fromfile;
            }
            string fromfile_na = System.IO.Path.GetFileNameWithoutExtension(fromfile);
            string fromfile_ex = System.IO.Path.GetExtension(fromfile);
            string copyname = fromfile;
            for (int i = 0; i < 9000; i++)
            {
                copyname = dir + "\\" + fromfile_na + i.ToString() + fromfile_ex;
                if (File.Exists(Path.GetFullPath(copyname)) == false)
                {
                    return copyname;
                }
            }
            return "";
        }
        /// <summary>
        /// Works at the caret with axHwpCtrl1.
        /// </summary>
        private void set_treat_char(bool treatchar)
        {
            set_treat_char(treatchar, "");
        }
        /// <summary>
        /// Uses axHwpCtrl1, moving to field first when it is not empty.
        /// </summary>
        private void set_treat_char(bool treatchar, string field)
        {
            set_treat_char(treatchar, field, this.axHwpCtrl1);
        }
        /// <summary>
        /// Sets TreatAsChar to 1 or 0 on the table at the caret by executing TablePropertyDialog.
        /// Any exception is swallowed, so callers go on whether the change took effect or not.
        /// </summary>
        private void set_treat_char(bool treatchar, string field, AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            try
            {
                if (field != "")
                {
                    axHwpCtrl.MoveToField(field);
                }

                HWPCONTROLLib.DHwpAction mact = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("TablePropertyDialog");
                HWPCONTROLLib.DHwpParameterSet mset = (HWPCONTROLLib.DHwpParameterSet)mact.CreateSet();
                mact.GetDefault(mset);
                int tct = 0;
                if (treatchar == true)
                {
                    tct = 1;
                }
                mset.SetItem("TreatAsChar", tct);
                mact.Execute(mset);
            }
            catch
            {

            }
        }        
        /// <summary>
        /// 페이지 안의 유효 용지높이를 구한다. 가정통신문 충돌 없음.
        /// </summary>
        /// <returns></returns>
        private int get_pageheight_useful(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            //페이지에 넣을 높이 판단 .  맞쪽 폭 페이지 상관 없음.(각각의 표는 페이지에 의해 높이가 결정되므로)
            HWPCONTROLLib.DHwpAction page_setup_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("PageSetup");
            // Usable page height is derived from the current page setup and used as the height of
            // one page step by the table-height routine.
            HWPCONTROLLib.DHwpParameterSet page_setup_set = (HWPCONTROLLib.DHwpParameterSet)page_setup_action.CreateSet();
            page_setup_action.GetDefault(page_setup_set);
            HWPCONTROLLib.DHwpParameterSet page_def = (HWPCONTROLLib.DHwpParameterSet)page_setup_set.Item("PageDef");
            string TopMargin0 = page_def.Item("TopMargin").ToString();
            string BottomMargin0 = page_def.Item("BottomMargin").ToString();
            string PaperWidth0 = page_def.Item("PaperWidth").ToString();
            string PaperHeight0 = page_def.Item("PaperHeight").ToString();
            string HeaderLen0 = page_def.Item("HeaderLen").ToString();
            string FooterLen0 = page_def.Item("FooterLen").ToString();
            string Landscape0 = page_def.Item("Landscape").ToString();
            string GutterLen0    = page_def.Item("GutterLen").ToString();
            string GutterType0   = page_def.Item("GutterType").ToString();
            /* 0:스프레드법 1:맞쪽법 2:스프레드법+맞쪽법  */
            
            int pageheight_useful = 0;

            // Landscape 0 takes PaperHeight as the vertical extent, and any other value takes
            // PaperWidth.
            if (Landscape0 == "0")
            {
                // Example: portrait paper of height 84188 with top margin 5669 and bottom margin
                // 4252 gives 74267.
                pageheight_useful = int.Parse(PaperHeight0);
            }
            else
            {
                pageheight_useful = int.Parse(PaperWidth0);
            }
                // Only the top and bottom margins are subtracted here. HeaderLen and FooterLen are
                // read but are not part of the result.
                pageheight_useful = pageheight_useful - int.Parse(TopMargin0) - int.Parse(BottomMargin0);
                // The gutter reduces the height only for GutterType "2" with a non-zero length,
                // which is the opposite of the width calculation.
                if (GutterType0=="2" && GutterLen0 != "0")
                {
                    pageheight_useful -= int.Parse(GutterLen0);
                }
            return pageheight_useful;            
        }

        /// <summary>
        /// 비율로 나누어진 값을 조절해 합이 tatalvalue 가 되도록 한다. 
        /// </summary>
        /// <param name="comedb"></param>
        /// <param name="totalvalue"></param>
        /// <returns></returns>
        public List<int> conv_biyul(List<int> comedb, int totalvalue)
        {
            //총 tatalvalue 의 비율로 각각의 요소 구하기 
            var hap_arr = new List<int>();
            // A null or empty list gives an empty list. Otherwise the result has as many entries
            // as comedb.
            if (comedb == null || comedb.Count == 0)
            {
                return hap_arr;
            }
            int k_num = comedb.Count;
            // If every entry is zero, the sum is 0 and the last entry receives all of totalvalue.
            double t_hap = 0;
            // The sum is kept as a double so that dividing the running sum by it gives a fraction
            // and not an integer quotient.
            for (int i = 0; i < k_num; i++)
            {
                t_hap += comedb[i];
            }
            int hap_hap = 0;
            double t_cum = 0;
            // The running sum is rounded and each share but the last is its step over the shares
            // before, so no share goes negative; the last takes what is left, so the list always
            // sums to totalvalue. Example: [1,1,1] with 100 gives 33, 34, 33; [1,1,0] with 3 gives
            // 2, 1, 0.
            for (int j = 0; j < k_num - 1; j++)
            {
                t_cum += comedb[j];
                // Math.Round rounds halves to the even neighbour. Example: [1,1] with 5 puts 2.5
                // at the first step, which rounds to 2, so the shares are 2 and 3.
                int t_value = t_hap == 0 ? 0 : Convert.ToInt32(Math.Round(t_cum / t_hap * totalvalue)) - hap_hap;
                hap_arr.Add(t_value);
                hap_hap += t_value;
            }
            int last_value = totalvalue - hap_hap;
            hap_arr.Add(last_value);
            return hap_arr;
        }
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string left_mm, string right_mm, string top_mm, string bottom_mm,
            string head_mm, string tail_mm)
        {
            // An empty string becomes -1, which the core overload treats as leave unchanged. Any
            // other text that is not an integer makes int.Parse throw out of this method.
            int num_left_mm = -1;
            if (left_mm != "")
            {
                num_left_mm = int.Parse(left_mm);
            }
            int num_right_mm = -1;
            if (right_mm != "")
            {
                num_right_mm = int.Parse(right_mm);
            }
            int num_top_mm = -1;
            if (top_mm != "")
            {
                num_top_mm = int.Parse(top_mm);
            }
            int num_bottom_mm = -1;
            if (bottom_mm != "")
            {
                num_bottom_mm = int.Parse(bottom_mm);
            }
            int num_head_mm = -1;
            if (head_mm != "")
            {
                num_head_mm = int.Parse(head_mm);
            }
            int num_tail_mm = -1;
            if (tail_mm != "")
            {
                num_tail_mm = int.Parse(tail_mm);
            }

            // Paper size, orientation and gutter are all left unchanged.
            int gubon_mm = -1; int Landscape_mm =-1; int PaperWidth_mm =-1; int PaperHeight_mm =-1; int GutterType =-1; 

            // The result is applied to the current section, ApplyTo 3, through the eleven-value
            // overload.
            return set_page_blank(axHwpCtrl, num_left_mm, num_right_mm, num_top_mm, num_bottom_mm, num_head_mm, num_tail_mm, gubon_mm, Landscape_mm, PaperWidth_mm, PaperHeight_mm, GutterType);
        }
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string left_mm, string right_mm, string top_mm, string bottom_mm, 
            string head_mm, string tail_mm, string jabon_mm , string Landscape_mm, string PaperWidth_mm, string PaperHeight_mm, string GutterType)
        {
            // Same empty-to-minus-one rule as above, here for all eleven values.
            int num_left_mm = -1;
            if (left_mm != "")
            {
                num_left_mm = int.Parse(left_mm);
            }
            int num_right_mm = -1;
            if (right_mm != "")
            {
                num_right_mm = int.Parse(right_mm);
            }
            int num_top_mm = -1;
            if (top_mm != "")
            {
                num_top_mm = int.Parse(top_mm);
            }
            int num_bottom_mm = -1;
            if (bottom_mm != "")
            {
                num_bottom_mm = int.Parse(bottom_mm);
            }
            int num_head_mm = -1;
            if (head_mm != "")
            {
                num_head_mm = int.Parse(head_mm);
            }
            int num_tail_mm = -1;
            if (tail_mm != "")
            {
                num_tail_mm = int.Parse(tail_mm);
            }
            int num_jabon_mm = -1;
            if (jabon_mm != "")
            {
                num_jabon_mm = int.Parse(jabon_mm);
            }
            int num_Landscape_mm = -1;
            if (Landscape_mm != "")
            {
                num_Landscape_mm = int.Parse(Landscape_mm);
            }
            int num_PaperWidth_mm = -1;
            if (PaperWidth_mm != "")
            {
                num_PaperWidth_mm = int.Parse(PaperWidth_mm);
            }
            int num_PaperHeight_mm = -1;
            if (PaperHeight_mm != "")
            {
                num_PaperHeight_mm = int.Parse(PaperHeight_mm);
            }
            int intGutterType = -1;
            if (GutterType != "")
            {
                intGutterType = int.Parse(GutterType);
            }
            return set_page_blank(axHwpCtrl, num_left_mm, num_right_mm, num_top_mm, num_bottom_mm, num_head_mm, num_tail_mm , num_jabon_mm  , num_Landscape_mm , num_PaperWidth_mm , num_PaperHeight_mm , intGutterType);
        }

        /// <summary>
        /// 인쇄여백 설정
        /// </summary>
        /// <param name="axHwpCtrl"></param>
        /// <param name="left_mm">단위 : 1/7200</param>
        /// <param name="right_mm">단위 : 1/7200</param>
        /// <param name="top_mm">단위 : 1/7200</param>
        /// <param name="bottom_mm">단위 : 1/7200</param>
        /// <param name="head_mm">단위 : 1/7200</param>
        /// <param name="tail_mm">단위 : 1/7200</param>
        /// <returns></returns>
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left_mm, int right_mm, int top_mm, int bottom_mm,
        int head_mm, int tail_mm)
        {
            // Passing -1 keeps the gutter, orientation, paper size and gutter type as they are.
            return set_page_blank(axHwpCtrl, left_mm, right_mm, top_mm, bottom_mm, head_mm, tail_mm, -1, -1, -1, -1,-1);
        }
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left_mm, int right_mm, int top_mm, int bottom_mm,
        int head_mm, int tail_mm, int jabon_mm, int Landscape, int PaperWidth_mm, int PaperHeight_mm, int GutterType)
        {
            // The scope defaults to 3, the whole current section.
            return set_page_blank(axHwpCtrl, left_mm, right_mm, top_mm, bottom_mm,
        head_mm, tail_mm, jabon_mm, Landscape, PaperWidth_mm, PaperHeight_mm, GutterType, 3);
        }
        /// <summary>
        /// Builds a PageDef from the values that are not negative and executes PageSetup on the
        /// control's current document within the scope given by apply. It always returns true, and
        /// exceptions reach the caller.
        /// </summary>
        public bool set_page_blank(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left_mm, int right_mm, int top_mm, int bottom_mm,
        int head_mm, int tail_mm, int jabon_mm, int Landscape, int PaperWidth_mm, int PaperHeight_mm, int GutterType, int apply)
        {
            //ApplyTo 필드는 설정의 적용 범위이다.
            //0 : 구역 전체
            //1 : 현재 구역의 왼쪽
            //2 : 현재 구역의 오른쪽
            //3 : 현재 구역 전체
            //4 : 문서 전체
            //5 : 앞으로
            //6 : 첫 쪽만
            //7 : 강제로 첫 쪽
            //8 : 강제로 다음 쪽
            //9 : 강제로 짝수 쪽
            //10 : 강제로 홀수 쪽

            HWPCONTROLLib.DHwpAction page_setup_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("PageSetup");

            HWPCONTROLLib.DHwpParameterSet page_setup_set = (HWPCONTROLLib.DHwpParameterSet)page_setup_action.CreateSet();

            //-- 전체 페이지 여백 설정----------
            page_setup_action.GetDefault(page_setup_set);

            // The scope given by apply goes into the action's ApplyTo item.
            page_setup_set.SetItem("ApplyTo", apply);
            HWPCONTROLLib.DHwpParameterSet page_def = (HWPCONTROLLib.DHwpParameterSet)page_setup_set.CreateItemSet("PageDef", "PageDef");

            if (left_mm >= 0)
            {
                // Margins, header, footer and gutter lengths all pass through conv_mm_to_hunit
                // before being set.
                page_def.SetItem("LeftMargin", conv_mm_to_hunit(left_mm));
            }
            if (right_mm >= 0)
            {
                page_def.SetItem("RightMargin", conv_mm_to_hunit(right_mm));
            }
            if (top_mm >= 0)
            {
                page_def.SetItem("TopMargin", conv_mm_to_hunit(top_mm));
            }
            if (bottom_mm >= 0)
            {
                page_def.SetItem("BottomMargin", conv_mm_to_hunit(bottom_mm));
            }
            if (head_mm >= 0)
            {
                page_def.SetItem("HeaderLen", conv_mm_to_hunit(head_mm));
            }
            if (tail_mm >= 0)
            {
                page_def.SetItem("FooterLen", conv_mm_to_hunit(tail_mm));
            }
            if (jabon_mm >= 0)
            {
                page_def.SetItem("GutterLen", conv_mm_to_hunit(jabon_mm));
            }

            // Only 0 and 1 set the orientation. Any other value, such as -1, leaves it as it is.
            if (Landscape == 0 || Landscape == 1)
            {
                page_def.SetItem("Landscape", Landscape);
            }

            if (PaperWidth_mm >= 0)
            {
                // A size below 10000 is passed through conv_mm_to_hunit, and 10000 or more is set
                // unchanged. So 210 is converted while 59528 is set as given.
                if (PaperWidth_mm < 10000)
                {
                    page_def.SetItem("PaperWidth", conv_mm_to_hunit(PaperWidth_mm));
                }
                else
                {
                    page_def.SetItem("PaperWidth", PaperWidth_mm);
                }
            }
            if (PaperHeight_mm >= 0)
            {
                if (PaperHeight_mm < 10000)
                {
                    page_def.SetItem("PaperHeight", conv_mm_to_hunit(PaperHeight_mm));
                }
                else
                {
                    page_def.SetItem("PaperHeight", PaperHeight_mm);
                }
            }
            if (GutterType >= 0)//0:스프레드법 1:맞쪽법 2:스프레드법+맞쪽법
            {
                page_def.SetItem("GutterType", GutterType);
            }
            // Nothing is saved here. The change lives only in the control's open document.
            page_setup_action.Execute(page_setup_set);

            return true;
        }
        //디폴트 용지로 변환하는 것이다. 
        public bool set_page_blank_tofile(string tofile, int left_mm, int right_mm, int top_mm, int bottom_mm,
        	int head_mm, int tail_mm, int jabon_mm, int Landscape, paper_size papersize, int GutterType, bool adj_tablewidth)
        {
            // get_default_papersize must return two integers joined by "_". They become the paper
            // width and height and follow the below-10000 rule in set_page_blank.
            string paperwidthandheight = get_default_papersize(papersize);
            string[] wh_h_arr = paperwidthandheight.Split('_');
            int PaperWidth_mm = int.Parse(wh_h_arr[0]);
            int PaperHeight_mm = int.Parse(wh_h_arr[1]);
            
            return set_page_blank_tofile(tofile, left_mm, right_mm, top_mm, bottom_mm,
        head_mm, tail_mm, jabon_mm, Landscape, PaperWidth_mm, PaperHeight_mm, GutterType, adj_tablewidth);
        }

        /// <summary>
        /// Opens tofile in axHwpCtrl1, applies the page setup to the current section, then saves
        /// either through the table-width fit or with a plain Save. Any exception gives false.
        /// </summary>
        public bool set_page_blank_tofile(string tofile, int left_mm, int right_mm, int top_mm, int bottom_mm,
        	int head_mm, int tail_mm, int jabon_mm, int Landscape, int PaperWidth_mm, int PaperHeight_mm, int GutterType, bool adj_tablewidth)
        {
        	//ApplyTo 필드는 설정의 적용 범위이다.
            //0 : 구역 전체
            //1 : 현재 구역의 왼쪽
            //2 : 현재 구역의 오른쪽
            //3 : 현재 구역 전체
            //4 : 문서 전체
            //5 : 앞으로
            //6 : 첫 쪽만
            //7 : 강제로 첫 쪽
            //8 : 강제로 다음 쪽
            //9 : 강제로 짝수 쪽
            //10 : 강제로 홀수 쪽

            try
            {
            	this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                this.axHwpCtrl1.Open(tofile);
                

                // The table-width fit below reads the page setup this call has just applied.
                set_page_blank(axHwpCtrl1, left_mm, right_mm, top_mm, bottom_mm,
        head_mm, tail_mm, jabon_mm, Landscape, PaperWidth_mm, PaperHeight_mm, GutterType, 3);
                // The width routine saves to tofile and reopens it itself. When it fails, nothing
                // is saved and false comes back.
                if (adj_tablewidth)
                {
                    //3) 표 전체의 CELL의 너비 속성을 재조정
                    if (!set_tablewidth_to_pagewidth_allcell_usingxml(false, "", tofile, true))
                    {
                        return false;
                    }
                }
                else
                {
                    // The document was opened from tofile, so Save writes back to tofile.
                    axHwpCtrl1.Save();
                }

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// 인쇄여백 설정 헌글자 단위로 처리.
        /// </summary>
        /// <param name="axHwpCtrl"></param>
        /// <param name="left">단위 : 1/7200</param>
        /// <param name="right">단위 : 1/7200</param>
        /// <param name="top">단위 : 1/7200</param>
        /// <param name="bottom">단위 : 1/7200</param>
        /// <param name="head">단위 : 1/7200</param>
        /// <param name="tail">단위 : 1/7200</param>
        /// <returns></returns>
        public bool set_page_blank_hunit(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left, int right, int top, int bottom,
        int head, int tail, int jabon, int Landscape, int PaperWidth, int PaperHeight, int GutterType)
        {
            // The scope defaults to 3, the whole current section.
            return set_page_blank_hunit(axHwpCtrl, left, right, top, bottom,
        head, tail, jabon, Landscape, PaperWidth, PaperHeight, GutterType, 3);
        }
        
        /// <summary>
        /// Opens tofile in axHwpCtrl1 and parses every value. Unlike the string overloads of
        /// set_page_blank, an empty string throws here, and it is not caught.
        /// </summary>
        public bool set_page_blank_hunit(string tofile, string left, string right, string top, string bottom,
        string head, string tail, string jabon, string Landscape, string PaperWidth, string PaperHeight, string GutterType)
        {
            this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
            this.axHwpCtrl1.Open(tofile);
            return set_page_blank_hunit(axHwpCtrl1, int.Parse(left), int.Parse(right), int.Parse(top), int.Parse(bottom),
        int.Parse(head), int.Parse(tail), int.Parse(jabon), int.Parse(Landscape), int.Parse(PaperWidth), int.Parse(PaperHeight), int.Parse(GutterType),3);
        }

        /// <summary>
        /// Each value must parse as an integer. There is no empty-string default.
        /// </summary>
        public bool set_page_blank_hunit(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string left, string right, string top, string bottom,
        string head, string tail, string jabon, string Landscape, string PaperWidth, string PaperHeight, string GutterType)
        {
            return set_page_blank_hunit(axHwpCtrl, int.Parse(left), int.Parse(right), int.Parse(top), int.Parse(bottom),
        int.Parse(head), int.Parse(tail), int.Parse(jabon), int.Parse(Landscape), int.Parse(PaperWidth), int.Parse(PaperHeight), int.Parse(GutterType),3);
        }
        /// <summary>
        /// Same as the core set_page_blank, but each value is set unchanged with no conversion, and
        /// -1 leaves a setting as it is. Always returns true.
        /// </summary>
        public bool set_page_blank_hunit(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, int left, int right, int top, int bottom,
        int head, int tail, int jabon, int Landscape, int PaperWidth, int PaperHeight, int GutterType, int apply)
        {
            //ApplyTo 필드는 설정의 적용 범위이다.
            //0 : 구역 전체
            //1 : 현재 구역의 왼쪽
            //2 : 현재 구역의 오른쪽
            //3 : 현재 구역 전체
            //4 : 문서 전체
            //5 : 앞으로
            //6 : 첫 쪽만
            //7 : 강제로 첫 쪽
            //8 : 강제로 다음 쪽
            //9 : 강제로 짝수 쪽
            //10 : 강제로 홀수 쪽

            HWPCONTROLLib.DHwpAction page_setup_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("PageSetup");

            HWPCONTROLLib.DHwpParameterSet page_setup_set = (HWPCONTROLLib.DHwpParameterSet)page_setup_action.CreateSet();

            //-- 전체 페이지 여백 설정----------
            page_setup_action.GetDefault(page_setup_set);

            page_setup_set.SetItem("ApplyTo", apply);
            HWPCONTROLLib.DHwpParameterSet page_def = (HWPCONTROLLib.DHwpParameterSet)page_setup_set.CreateItemSet("PageDef", "PageDef");

            if (left >= 0)
            {
                page_def.SetItem("LeftMargin", left);
            }
            if (right >= 0)
            {
                page_def.SetItem("RightMargin", right);
            }
            if (top >= 0)
            {
                page_def.SetItem("TopMargin", top);
            }
            if (bottom >= 0)
            {
                page_def.SetItem("BottomMargin", bottom);
            }
            if (head >= 0)
            {
                page_def.SetItem("HeaderLen", head);
            }
            if (tail >= 0)
            {
                page_def.SetItem("FooterLen", tail);
            }
            if (jabon >= 0)
            {
                page_def.SetItem("GutterLen", jabon);
            }

            if (Landscape == 0 || Landscape == 1)
            {
                page_def.SetItem("Landscape", Landscape);
            }

            if (PaperWidth >= 0)
            {
                page_def.SetItem("PaperWidth", PaperWidth);
            }
            if (PaperHeight >= 0)
            {
                page_def.SetItem("PaperHeight", PaperHeight);
            }
            if (GutterType >= 0)//0:스프레드법 1:맞쪽법 2:스프레드법+맞쪽법
            {
                page_def.SetItem("GutterType", GutterType);
            }
            page_setup_action.Execute(page_setup_set);

            return true;
        }
        /// <summary>
        /// Copies page setup from fromfile to tofile through the single control axHwpCtrl1. Reading
        /// opens fromfile, then applying opens tofile in its place.
        /// </summary>
        public bool set_page_blank_from_file(string fromfile, string tofile, bool adj_tablewidth)
        {
            try
            {
                List<string> list_pageinfo = get_page_blank_info(fromfile);

                // Indexes 0 to 10 follow the order in which get_page_blank_info adds the values,
                // which matches this overload's parameter order.
                set_page_blank_hunit(tofile, list_pageinfo[0], list_pageinfo[1], list_pageinfo[2], list_pageinfo[3],
                    list_pageinfo[4], list_pageinfo[5], list_pageinfo[6], list_pageinfo[7], list_pageinfo[8], list_pageinfo[9], list_pageinfo[10]);
                
                // The width fit saves to tofile and leaves it open without reopening, then the
                // control is cleared below.
                if (adj_tablewidth)
                {
                    //3) 표 전체의 CELL의 너비 속성을 재조정
                    if (!set_tablewidth_to_pagewidth_allcell_usingxml(false, "", tofile, false))
                    {
                        return false;
                    }
                }
                else
                {
                    axHwpCtrl1.Save(false);
                }
                // The control is cleared only on success. A failed width fit returns before this
                // point.
                axHwpCtrl1.Clear(1);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// fromfile 에 기반하여 tofile 쌍에 설정을 적용한다. 
        /// </summary>
        /// <param name="fromfile"></param>
        /// <param name="tofile"></param>
        /// <returns></returns>
        public bool set_page_blank_from_file(string fromfile, List<string> tofile, bool adj_tablewidth)
        {
            try
            {
                // The source is read once and the same eleven values go to every target file.
                List<string> list_pageinfo = get_page_blank_info(fromfile);

                // Files are done in turn. An exception or a failed width fit on one stops the rest
                // and returns false, and the earlier files stay saved. An empty list only clears
                // the control.
                foreach (string hfile in tofile)
                {
                    // Each target is opened in axHwpCtrl1, which replaces the previous file before
                    // it is saved below.
                    set_page_blank_hunit(hfile, list_pageinfo[0], list_pageinfo[1], list_pageinfo[2], list_pageinfo[3],
                        list_pageinfo[4], list_pageinfo[5], list_pageinfo[6], list_pageinfo[7], list_pageinfo[8], list_pageinfo[9], list_pageinfo[10]);
                    
                    if (adj_tablewidth)
                    {
                        //3) 표 전체의 CELL의 너비 속성을 재조정
                        if (!set_tablewidth_to_pagewidth_allcell_usingxml(false, "", hfile, false))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        axHwpCtrl1.Save(false);
                    }
                }
                axHwpCtrl1.Clear(1);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool set_page_blank_from_file(string fromfile)
        {
            return set_page_blank_from_file(this.axHwpCtrl1, fromfile);
        }
        /// <summary>
        /// Reads the page setup through the control of a separate Form1 instance, so the document
        /// open in axHwpCtrl stays in place. The setup is then applied to it without saving.
        /// </summary>
        public bool set_page_blank_from_file(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl, string fromfile)
        {
            // An empty path fails at once, before any form is created.
            if (fromfile == "")
            {
                return false;
            }
            try
            {
                var fm = new dravalio.schoolmaster.hmake_week.Form1();
                List<string> list_pageinfo;
                try
                {
                    list_pageinfo = fm.get_page_blank_info(fromfile);
                }
                finally
                {
                    // The temporary form is disposed even when reading throws. The exception then
                    // reaches the outer catch, which returns false.
                    fm.Dispose();
                }

                set_page_blank_hunit(axHwpCtrl, list_pageinfo[0], list_pageinfo[1], list_pageinfo[2], list_pageinfo[3],
                    list_pageinfo[4], list_pageinfo[5], list_pageinfo[6], list_pageinfo[7], list_pageinfo[8], list_pageinfo[9], list_pageinfo[10]);

                return true;
            }
            catch
            {
                return false;
            }
        }
        //페이지 용지 설정 정보 읽어오기.
        public List<string> get_page_blank_info(string fromfile)
        {
            // With an empty fromfile, the document already open in axHwpCtrl1 is read.
            if (fromfile != "")
            {
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(fromfile);
            }
            return get_page_blank_info(this.axHwpCtrl1);
        }
        /// <summary>
        /// Returns eleven strings in this order: left, right, top and bottom margin, header length,
        /// footer length, gutter length, landscape, paper width, paper height and gutter type. They
        /// are the values as the control reports them, with no unit conversion.
        /// </summary>
        public List<string> get_page_blank_info(AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl)
        {
            List<string> pageinfo = new List<string>(10);

            //전체 페이지 여백 설정 구하기 
            HWPCONTROLLib.DHwpAction act = (HWPCONTROLLib.DHwpAction)axHwpCtrl.CreateAction("PageSetup");
            HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)act.CreateSet();
            act.GetDefault(pset);

            HWPCONTROLLib.DHwpParameterSet pset_sub = (HWPCONTROLLib.DHwpParameterSet)pset.Item("PageDef");

            // Each value is taken as the string form of the PageDef item, so callers parse them
            // back with int.Parse.
            string LeftMargin = pset_sub.Item("LeftMargin").ToString();
            string RightMargin = pset_sub.Item("RightMargin").ToString();
            string TopMargin = pset_sub.Item("TopMargin").ToString();
            string BottomMargin = pset_sub.Item("BottomMargin").ToString();

            string HeaderLen = pset_sub.Item("HeaderLen").ToString();
            string FooterLen = pset_sub.Item("FooterLen").ToString();
            string GutterLen = pset_sub.Item("GutterLen").ToString();
            string Landscape = pset_sub.Item("Landscape").ToString();

            string PaperWidth = pset_sub.Item("PaperWidth").ToString();
            string PaperHeight = pset_sub.Item("PaperHeight").ToString();
            string GutterType = pset_sub.Item("GutterType").ToString();

            pageinfo.Add(LeftMargin);
            pageinfo.Add(RightMargin);
            pageinfo.Add(TopMargin);
            pageinfo.Add(BottomMargin);

            pageinfo.Add(HeaderLen);
            pageinfo.Add(FooterLen);
            pageinfo.Add(GutterLen);
            pageinfo.Add(Landscape);

            pageinfo.Add(PaperWidth);
            pageinfo.Add(PaperHeight);
            pageinfo.Add(GutterType);
            
            return pageinfo;
        }


    }
}
