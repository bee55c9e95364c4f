/*
 * Turns subject codes, page numbers, date ranges and list entries into display strings, and sets
 * page margins and character shapes through the axHwpCtrl1 document control. One group of methods
 * maps one-character subject codes to full, short, grouped or area names and formats page
 * references in a few forms. A second group joins 'レ'-separated entries into cell text and wraps
 * long lines by inserting a line break plus indent at a space. The wrap limits come from
 * get_maxlines by cell font size. Shared state is the page_margin_edit flag, the tonghapsubjname
 * list (filled on demand from tonghap_bookname) and gat_nae, which receives pasted clipboard text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using System.Data.OleDb;

using dravalio.schoolmaster.kjuclass;

using Microsoft.Win32;
using dravalio.schoolmaster.g_siilsu_get;
using dravalio.schoolmaster.web_hamsu;
using dravalio.schoolmaster.inicls;
using dravalio.schoolmaster.db_out_in;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {

        /// <summary>
        /// Applies the margins only while page_margin_edit is set, and clears the flag afterwards,
        /// so repeat calls do nothing until the flag is set again.
        /// </summary>
        private void set_paper_margin_ini()
        {
            if (!this.page_margin_edit)
                return;

            // The parameter set is created from this same PageSetup action, so Execute below can
            // take it.
            HWPCONTROLLib.DHwpAction g_hwp_action = (HWPCONTROLLib.DHwpAction)axHwpCtrl1.CreateAction("PageSetup");
            HWPCONTROLLib.DHwpParameterSet g_hwp_pset = (HWPCONTROLLib.DHwpParameterSet)g_hwp_action.CreateSet();


            // GetDefault loads the current page settings into the set, so PageDef items not
            // overwritten below keep their present values.
            g_hwp_action.GetDefault(g_hwp_pset);

            // 적용대상 - 0: 현재 구역, 1: 문서전체, 3: 본문 아래/윗부분
            g_hwp_pset.SetItem("ApplyTo", 3);
            // 페이지 설정 세트아이템 생성
            HWPCONTROLLib.DHwpParameterSet g_hwp_pageset_item = (HWPCONTROLLib.DHwpParameterSet)g_hwp_pset.CreateItemSet("PageDef", "PageDef");

            // Only these four PageDef items change: bottom margin, footer length and top margin
            // share one value, and header length gets a larger one.
            g_hwp_pageset_item.SetItem("BottomMargin", 1417);
            g_hwp_pageset_item.SetItem("FooterLen", 1417);
            g_hwp_pageset_item.SetItem("TopMargin", 1417);
            g_hwp_pageset_item.SetItem("HeaderLen", 2835);

         
            /////////////////////
            // Action 실행
            g_hwp_action.Execute(g_hwp_pset);

            // Cleared only after Execute, so the margins are applied once per setting of the flag.
            this.page_margin_edit = false;
        }


        /// <summary>
        /// Returns a new list of only the paths that exist on disk, in their original order, with
        /// duplicates kept. A null list throws at nn.Count, and a null entry is dropped because
        /// File.Exists returns false for it.
        /// </summary>
        private List<string> fix_file_exit(List<string> nn)
        {
            List<string> xks = new List<string>(nn.Count);

            foreach (string ss in nn)
            {
                if (File.Exists(ss))
                    xks.Add(ss);
            }

            return xks;
        }




        /// <summary>
        /// The paste happens only when the copy reports success and paste_ga is true. With paste_ga
        /// false, the clipboard is filled but the document and gat_nae are left alone.
        /// </summary>
        private void copy__paste_gajungtongsin_clipboard(string ahakgig, string weektg, string dbpath, bool paste_ga)
        {
            pop_gajungtong popform = new pop_gajungtong();

            bool copyok = popform.copy_gajungtongsin_clipboard(ahakgig, weektg, dbpath);
            if (copyok && paste_ga)
            {
                // The caret moves to this named field first, so Paste inserts the clipboard
                // content there instead of at the current position.
                string tagn = "#$g3";
                axHwpCtrl1.MoveToField(tagn);

                axHwpCtrl1.Run("Paste");


                // If reading the clipboard throws, the empty catch leaves gat_nae with its
                // previous value.
                try
                {
                    // Read after the paste, so gat_nae holds the same text that was just inserted
                    // into the field.
                    gat_nae = Clipboard.GetText();
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// AccessConnection를 해제한 다음에 수행하여야 한다. - 찾아보기 형식의 문구
        /// </summary>
        private string get_hhname(string mmdd, OleDbConnection Connsmmd)
        {
            // Returns the nayoung value of the first huhangsa row whose shmd equals mmdd, or ""
            // when no row matches. A null mmdd is sent as "".
            string gg = "";
            // OleDb binds parameters by position, so the single "?" placeholder takes the one
            // value added below.
            OleDbCommand comm0 = new OleDbCommand("Select nayoung From huhangsa Where shmd = ?", Connsmmd);
            comm0.Parameters.AddWithValue("?", mmdd ?? "");
            OleDbDataReader OleReader0 = comm0.ExecuteReader();

            // The break means at most one row is read. If several rows match, the first one the
            // reader returns wins, because no ORDER BY is given.
            while (OleReader0.Read())
            {
                // A DBNull column turns into "" through ToString.
                gg = OleReader0[0].ToString();
                break;
            }

            OleReader0.Close();

            return gg;
        }

        //5.17
        private void font_set_cellhap()
        {
            // Sets height 1200, the "궁서" Hangul face and bold on the current character shape. When
            // the set has no "Height" item, the unchanged set is written back.
            HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)axHwpCtrl1.CharShape;
            if (pset.ItemExist("Height"))
            {
                pset.SetItem("Height", 1200);
                pset.SetItem("FaceNameHangul", "궁서");
                pset.SetItem("Bold", 1);			//1굵게 0는 예스
            }
            axHwpCtrl1.CharShape = pset;
        }


        /// <summary>
        /// Same as the overload above, but the caller supplies the height.
        /// </summary>
        private void font_set_cellhap(int num)
        {
            HWPCONTROLLib.DHwpParameterSet pset = (HWPCONTROLLib.DHwpParameterSet)axHwpCtrl1.CharShape;
            if (pset.ItemExist("Height"))
            {
                pset.SetItem("Height", num);
                pset.SetItem("FaceNameHangul", "궁서");
                pset.SetItem("Bold", 1);			//1굵게 0는 예스
            }
            axHwpCtrl1.CharShape = pset;
        }


        /// <summary>
        /// Takes the text after the first '.', for example "5.17" becomes " (17일)". With no '.' or
        /// a null input, the exception is caught and "" is returned. "5.17.3" still gives " (17일)".
        /// </summary>
        private string getdd(string mmdd)
        {
            try
            {

                return " (" + mmdd.Split('.')[1] + "일)";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Like getdd but without the leading space and parentheses: "5.17" becomes "17일".
        /// </summary>
        private string getdd2(string mmdd)
        {
            try
            {

                return mmdd.Split('.')[1] + "일";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Folds codes into group codes: 자, 동, 봉, 진 and 안 become 창, and 즐, 슬 and 바 become 통. Any
        /// other input is returned unchanged.
        /// </summary>
        private string fixsj_subj(string ss)
        {
            if (ss == "자" || ss == "동" || ss == "봉" || ss == "진" || ss == "안")
            {
                return "창";
            }
            else
            {
                if (ss == "즐" || ss == "슬" || ss == "바")
                {
                    return "통";
                }
                return ss;
            }
        }


        /// <summary>
        /// weekt is parsed here, outside the try below, so non-numeric text throws FormatException
        /// to the caller instead of producing "".
        /// </summary>
        private string fix_gigan(string gigan, string weekt, string hakgi) { return fix_gigan(gigan, int.Parse(weekt), hakgi); }
        /// <summary>
        /// Example: gigan "03.02 ~ 3.08", weekt 1, hakgi "1" gives "&lt;1학기&gt; 3월 2일 ~ 3월 8일
        /// (1주)". int.Parse accepts the surrounding spaces and drops leading zeros. Parts after a
        /// second '~' are ignored.
        /// </summary>
        private string fix_gigan(string gigan, int weekt, string hakgi)
        {
            try
            {
                string vv = "";
                string[] aa = gigan.Split('~');				//2.5.4 ~
                if (aa.Length >= 2)
                {
                    string[] bb = aa[0].Split('.');
                    string[] cc = aa[1].Split('.');
                    // Each side must split into exactly month and day. Otherwise vv stays "", and
                    // a parse failure is caught, which also gives "".
                    if ((bb.Length == 2) && (cc.Length == 2))
                    {
                        vv = "<" + hakgi + "학기> " + int.Parse(bb[0]).ToString() + "월 " + int.Parse(bb[1]).ToString() + "일 ~ " + int.Parse(cc[0]).ToString() + "월 " + int.Parse(cc[1]).ToString() + "일 (" + weekt.ToString() + "주)";
                    }
                }

                return vv;
            }
            catch
            {
                return "";
            }
        }

        //2.5.4
        private void set_tonghap_subjlist()
        {
            // Fills tonghapsubjname from comma-separated tonghap_bookname. The guard skips only
            // when more than one name is stored, so with zero or one stored name the split runs
            // and appends again.
            if (this.tonghapsubjname.Count > 1)
                return;

            foreach (string ddw in this.tonghap_bookname.Split(','))
            {
                // Empty pieces, for example from ",," or a trailing comma, are skipped. Pieces are
                // not trimmed, so surrounding spaces stay part of a stored name.
                if (ddw != "")
                {
                    this.tonghapsubjname.Add(ddw);
                }
            }
        }




        /// <summary>
        /// Removes all spaces and puts each character on its own line with a blank line between: "국
        /// 어" becomes "국\r\n\r\n어". Input that is empty or only spaces gives "", and null throws at
        /// Replace.
        /// </summary>
        private string vertical_text(string nn)
        {
            if (nn == "")
                return "";

            nn = nn.Replace(" ", "");
            string tmmp = "";

            for (int iij = 0; iij < nn.Length; iij++)
            {
                tmmp = tmmp + nn[iij].ToString() + "\r\n\r\n";
            }


            // Four trims are needed because each TrimEnd stops at the other character. The
            // trailing "\r\n\r\n" is peeled off as '\n', '\r', '\n', '\r'.
            return tmmp.TrimEnd('\n').TrimEnd('\r').TrimEnd('\n').TrimEnd('\r');
        }

        /// <summary>
        /// Removes spaces, then puts a single space between characters: "국 어" becomes "국 어", and
        /// "국어" becomes "국 어".
        /// </summary>
        private string spaced_text(string nn)
        {
            if (nn == "")
                return "";

            nn = nn.Replace(" ", "");
            string tmmp = "";

            for (int iij = 0; iij < nn.Length; iij++)
            {
                tmmp = tmmp + nn[iij].ToString() + " ";
            }


            return tmmp.Trim();
        }


        /// <summary>
        /// Full names. 창, 자, 동, 봉 and 진 all become "창의적 체험활동", while 안 becomes "안전한생활". Unknown
        /// codes and multi-character text are returned unchanged.
        /// </summary>
        private string subj_fullname(string aa)
        {
            string kk = "";
            switch (aa)
            {
                case "국":
                    kk = "국어";
                    break;
                case "도":
                    kk = "도덕";
                    break;
                case "사":
                    kk = "사회";
                    break;
                case "수":
                    kk = "수학";
                    break;
                case "과":
                    kk = "과학";
                    break;
                case "실":
                    kk = "실과";
                    break;
                case "체":
                    kk = "체육";
                    break;
                case "음":
                    kk = "음악";
                    break;
                case "미":
                    kk = "미술";
                    break;
                case "영":
                    kk = "영어";
                    break;
                case "통":
                    kk = "통합교과";
                    break;
                case "즐":
                    kk = "즐거운생활";
                    break;
                case "슬":
                    kk = "슬기로운생활";
                    break;
                case "바":
                    kk = "바른생활";
                    break;
                case "창":
                    kk = "창의적 체험활동";
                    break;
                case "자":
                    kk = "창의적 체험활동";
                    break;
                case "동":
                    kk = "창의적 체험활동";
                    break;
                case "봉":
                    kk = "창의적 체험활동";
                    break;
                case "진":
                    kk = "창의적 체험활동";
                    break;
                case "안":
                    kk = "안전한생활";
                    break;
                default:
                    kk = aa;
                    break;
            }
            return kk;
        }

        /// <summary>
        /// Short names. 즐, 슬 and 바 keep separate short forms, while 창, 자, 동, 봉, 진 and 안 all become
        /// "창체". Unknown input is returned unchanged.
        /// </summary>
        private string subj_shortname(string aa)
        {
            string kk = "";
            switch (aa)
            {
                case "국":
                    kk = "국어";
                    break;
                case "도":
                    kk = "도덕";
                    break;
                case "사":
                    kk = "사회";
                    break;
                case "수":
                    kk = "수학";
                    break;
                case "과":
                    kk = "과학";
                    break;
                case "실":
                    kk = "실과";
                    break;
                case "체":
                    kk = "체육";
                    break;
                case "음":
                    kk = "음악";
                    break;
                case "미":
                    kk = "미술";
                    break;
                case "영":
                    kk = "영어";
                    break;
                case "통":
                    kk = "통합";
                    break;
                case "즐":
                    kk = "즐생";
                    break;
                case "슬":
                    kk = "슬생";
                    break;
                case "바":
                    kk = "바생";
                    break;
                case "창":
                    kk = "창체";
                    break;
                case "자":
                    kk = "창체";
                    break;
                case "동":
                    kk = "창체";
                    break;
                case "봉":
                    kk = "창체";
                    break;
                case "진":
                    kk = "창체";
                    break;
                case "안":
                    kk = "창체";
                    break;
                default:
                    kk = aa;
                    break;
            }
            return kk;
        }
        /// <summary>
        /// Group names, like subj_shortname except that 즐, 슬 and 바 also become "통합".
        /// </summary>
        private string subj_groupname(string aa)
        {
            string kk = "";
            switch (aa)
            {
                case "국":
                    kk = "국어";
                    break;
                case "도":
                    kk = "도덕";
                    break;
                case "사":
                    kk = "사회";
                    break;
                case "수":
                    kk = "수학";
                    break;
                case "과":
                    kk = "과학";
                    break;
                case "실":
                    kk = "실과";
                    break;
                case "체":
                    kk = "체육";
                    break;
                case "음":
                    kk = "음악";
                    break;
                case "미":
                    kk = "미술";
                    break;
                case "영":
                    kk = "영어";
                    break;
                case "통":
                    kk = "통합";
                    break;
                case "즐":
                    kk = "통합";
                    break;
                case "슬":
                    kk = "통합";
                    break;
                case "바":
                    kk = "통합";
                    break;
                case "창":
                    kk = "창체";
                    break;
                case "자":
                    kk = "창체";
                    break;
                case "동":
                    kk = "창체";
                    break;
                case "봉":
                    kk = "창체";
                    break;
                case "진":
                    kk = "창체";
                    break;
                case "안":
                    kk = "창체";
                    break;
                default:
                    kk = aa;
                    break;
            }
            return kk;
        }
        /// <summary>
        /// Like subj_fullname, except that each activity code gets its own area name in parentheses
        /// and 안 becomes "창체(안전한생활)".
        /// </summary>
        private string subj_fullname_area(string aa)
        {
            string kk = "";
            switch (aa)
            {
                case "국":
                    kk = "국어";
                    break;
                case "도":
                    kk = "도덕";
                    break;
                case "사":
                    kk = "사회";
                    break;
                case "수":
                    kk = "수학";
                    break;
                case "과":
                    kk = "과학";
                    break;
                case "실":
                    kk = "실과";
                    break;
                case "체":
                    kk = "체육";
                    break;
                case "음":
                    kk = "음악";
                    break;
                case "미":
                    kk = "미술";
                    break;
                case "영":
                    kk = "영어";
                    break;
                case "통":
                    kk = "통합교과";
                    break;
                case "즐":
                    kk = "즐거운생활";
                    break;
                case "슬":
                    kk = "슬기로운생활";
                    break;
                case "바":
                    kk = "바른생활";
                    break;
                case "창":
                    kk = "창의적 체험활동";
                    break;
                case "자":
                    kk = "창체(자율활동)";
                    break;
                case "동":
                    kk = "창체(동아리)";
                    break;
                case "봉":
                    kk = "창체(봉사활동)";
                    break;
                case "진":
                    kk = "창체(진로활동)";
                    break;
                case "안":
                    kk = "창체(안전한생활)";
                    break;
                default:
                    kk = aa;
                    break;
            }
            return kk;
        }
        /// <summary>
        /// Only the five activity codes are mapped. Any other input gives "", not the input itself
        /// as in the methods above.
        /// </summary>
        private string changche_name(string aa)
        {
            string kk = "";
            switch (aa)
            {
                case "자":
                    kk = "자율활동";
                    break;
                case "동":
                    kk = "동아리활동";
                    break;
                case "봉":
                    kk = "봉사활동";
                    break;
                case "진":
                    kk = "진로활동";
                    break;
                case "안":
                    kk = "안전한생활";
                    break;
            }
            return kk;
        }


        /// <param name="aa">1면혹은 1~2</param>
        private string page_text(string aa, string bb)
        {
            // Examples: ("12","3") gives "12(3)쪽", ("12","") gives "12쪽", ("","3") gives "3쪽", and
            // two empty strings give "".
            string zz = "";

            if (aa != "")
            {
                if (bb != "")
                {
                    zz = aa + "(" + bb + ")쪽";
                }
                else
                {
                    zz = aa + "쪽";
                }
            }
            else
            {
                if (bb != "")
                {
                    zz = bb + "쪽";
                }
            }
            return zz;
        }
        /// <summary>
        /// Same cases as page_text but without the "쪽" suffix: ("12","3") gives "12(3)".
        /// </summary>
        private string page_text2(string aa, string bb)
        {
            string zz = "";

            if (aa != "")
            {
                if (bb != "")
                {
                    zz = aa + "(" + bb + ")";
                }
                else
                {
                    zz = aa + "";
                }
            }
            else
            {
                if (bb != "")
                {
                    zz = bb + "";
                }
            }
            return zz;
        }


        //2.5.4 새로 바뀐 사항을 적용하는 기능이다.
        private string ch_tong1(string subjj, string basuljum)
        {
            // Returns the first stored name, in list order, that occurs in the subject text after
            // its spaces are removed. When several names occur, list order decides. With no match
            // it falls back to the full name for 즐, 슬 or 바 in basuljum, and to "" for any other
            // code.
            this.set_tonghap_subjlist();

            string subjj2 = subjj.Trim().Replace(" ", "");
            string vret = "";

            foreach (string ssj_s2 in this.tonghapsubjname)
            {
                if (subjj2.Contains(ssj_s2))
                {
                    vret = ssj_s2;
                    break;
                }
            }
            if (vret == "")
            {
                if (basuljum == "즐")
                    vret = "즐거운생활";
                else if (basuljum == "슬")
                {
                    vret = "슬기로운생활";
                }
                else if (basuljum == "바")
                {
                    vret = "바른생활";
                }
            }
            return vret;
        }
        //2.5.4 새로 바뀐 사항을 적용하는 기능이다.
        private string ch_tong2(string subjj, string basuljum)
        {
            // Same matching as ch_tong1, but a matched name longer than two characters is cut to
            // its first two: a stored "슬기로운생활" gives "슬기". The fallback gives "즐생", "슬생" or "바생".
            this.set_tonghap_subjlist();

            string subjj2 = subjj.Trim().Replace(" ", "");
            string vret = "";
            foreach (string ssj_s2 in this.tonghapsubjname)
            {
                if (subjj2.Contains(ssj_s2))
                {
                    if (ssj_s2.Length > 2)
                    {
                        vret = ssj_s2.Substring(0, 2);
                        break;
                    }
                    vret = ssj_s2;
                    break;
                }
            }
            if (vret == "")
            {
                if (basuljum == "즐")
                    vret = "즐생";
                else if (basuljum == "슬")
                {
                    vret = "슬생";
                }
                else if (basuljum == "바")
                {
                    vret = "바생";
                }
            }
            return vret;
        }
        private string ch_tong(string subjj)
        {
            // Only 즐, 슬 and 바 collapse to 통; every other value passes through.
            if (subjj == "즐" || subjj == "슬" || subjj == "바")
            {
                return "통";
            }
            else
            {
                return subjj;
            }
        }
        //2.5.13
        private string ch_an(string aa, string bb)
        {
            // With both parts it gives the activity's short name plus page: ("자율활동","5") gives
            // "자율(5쪽)". With only aa, aa is returned as given. With only bb it gives "5쪽". If aa
            // starts with none of the five activity characters, the prefix is "" and the result is
            // "(5쪽)".
            string zz = "";

            if (aa != "")
            {
                if (bb != "")
                {
                    zz = get_chyyname(aa) + "(" + bb + "쪽)";
                }
                else
                {
                    zz = aa;
                }
            }
            else
            {
                if (bb != "")
                {
                    zz = bb + "쪽";
                }
                else
                {
                    zz = "";
                }
            }
            return zz;
        }
        private string ch_an2(string aa, string bb)
        {
            // Same cases as ch_an without "쪽": ("동아리","4") gives "동아리(4)".
            string zz = "";

            if (aa != "")
            {
                if (bb != "")
                {
                    zz = get_chyyname(aa) + "(" + bb + ")";
                }
                else
                {
                    zz = aa;
                }
            }
            else
            {
                if (bb != "")
                {
                    zz = bb;
                }
                else
                {
                    zz = "";
                }
            }
            return zz;
        }

        private string get_chyyname(string aaa)
        {
            // Only the first character decides the result, so "자율활동" and "자" both give "자율".
            // Unmatched or empty input gives "".
            if (aaa == "")
            {
                return "";
            }
            else
            {
                string qqq = aaa[0].ToString();

                if (qqq == "자")
                    return "자율";
                else if (qqq == "동")
                {
                    return "동아리";
                }
                else if (qqq == "봉")
                {
                    return "봉사";
                }
                else if (qqq == "진")
                {
                    return "진로";
                }
                else if (qqq == "안")
                {
                    return "안전";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// For subjects where is_changche is true, p1 is ignored: an empty p2 hands off to
        /// gg_cyy(subj, syear), and otherwise ch_an formats subj with p2. syear is used only on the
        /// gg_cyy path.
        /// </summary>
        private string get_h_page(string p1, string p2, string subj, string syear)
        {
            if (this.is_changche(subj))
            {
                if (p2 == "")
                {
                    return this.gg_cyy(subj, syear);
                }
                else
                {
                    return ch_an(subj, p2);
                }
            }
            else
            {
                return page_text(p1, p2);
            }
        }
        /// <summary>
        /// Same branching as get_h_page, but uses the suffix-free ch_an2 and page_text2.
        /// </summary>
        private string get_h_page2(string p1, string p2, string subj, string syear)
        {
            if (this.is_changche(subj))
            {
                if (p2 == "")
                {
                    return this.gg_cyy(subj, syear);
                }
                else
                {
                    return ch_an2(subj, p2);
                }
            }
            else
            {
                return page_text2(p1, p2);
            }
        }


        /// <summary>
        /// Only changes "통합". If page splits on single spaces into at least two pieces and the
        /// first two are non-empty, the first piece is returned: ("통합","봄 12") gives "봄".
        /// ("통합","12") and ("통합"," 12") keep "통합". A null page throws only when subj is "통합".
        /// </summary>
        private string fix_tohap_subj(string subj, string page)
        {
            if (subj == "통합")
            {
                string[] daa = page.Split(' ');
                string skk = daa[0];
                if (daa.Length > 1)
                {
                    if (skk != "" && daa[1] != "")
                    {
                        return daa[0];
                    }
                    else
                    {
                        return subj;
                    }
                }
                else
                {
                    return subj;
                }
            }
            return subj;
        }


        private string fix_basuljul_2string(string s)
        {
            // Expands 바, 슬 and 즐 to full names; anything else, including 통, passes through.
            if (s == "바")
                return "바른생활";
            if (s == "슬")
                return "슬기로운생활";
            if (s == "즐")
                return "즐거운생활";
            
            return s;

        }


        //2.2.28
        private int[] w_gyosi_binn(string tagn)
        {
            // Splits the number into tens and ones: "23" gives {2,3}, "7" gives {0,7}, "123" gives
            // {12,3}, and "-23" gives {-2,-3}. Non-numeric input throws FormatException because
            // there is no try.
            if (tagn == "0")
            {
                return new int[] { 0, 0 };
            }
            else
            {
                int rr = int.Parse(tagn);
                int uu = rr / 10;
                int ii = rr % 10;
                return new int[] { uu, ii };	//(중등) 실제표시 : 공강-교시
            }
        }

        //2.3.24
        private string get_suhnae_fromlist(List<string> nnn)
        {
            // Each entry with at least four 'レ'-separated fields becomes "《f0》f1 ☞ f2 (f3)" on its
            // own line: "1レ국어レ읽기レ3" gives "《1》국어 ☞ 읽기 (3)". Shorter entries are skipped, and
            // fields beyond the fourth are ignored.
            string sret = "";
            if (nnn == null || nnn.Count == 0)
                return "";

            foreach (string s in nnn)
            {
                string[] yy = s.Split('レ');
                if (yy.Length >= 4)
                {
                    string aaa = "《" + yy[0] + "》" + yy[1] + " ☞ " + yy[2] + " (" + yy[3] + ")";
                    sret = sret + aaa + "\r\n";
                }
            }

            // Removes the line break after the last entry. A list where every entry is skipped
            // gives "".
            return sret.TrimEnd('\n').TrimEnd('\r');
        }
        private string get_suhnae(List<string> suhlist, out int linenum)
        {
            // Uses 800 as the default cell font size, which get_maxlines maps to 75 and 70.
            return get_suhnae(suhlist, out linenum, 800);
        }
        /// <summary>
        /// Same entry format as get_suhnae_fromlist, plus wrapping. linenum counts 1 for an entry
        /// that fits and 2 for a wrapped one, and skipped entries add 0. A null list throws at the
        /// foreach because there is no null check.
        /// </summary>
        private string get_suhnae(List<string> suhlist, out int linenum, int cellfontsize)
        {
            int maxxline = 75;
            int maxxline2 = 70;

            // The starting values 75 and 70 are replaced at once. get_maxlines returns the same
            // pair for 800 and for any size it does not list.
            int[] mmm = this.get_maxlines(cellfontsize);
            maxxline = mmm[0];
            maxxline2 = mmm[1];

            string sret = "";
            int nn = 0;
            string flowspace = "\r\n       ";

            foreach (string s in suhlist)
            {
                string[] yy = s.Split('レ');
                if (yy.Length >= 4)
                {
                    string aaa = "《" + yy[0] + "》" + yy[1] + " ☞ " + yy[2] + " (" + yy[3] + ")";
                    // Case one: the entry is strictly shorter than maxxline and stays on one line.
                    if (aaa.Length < maxxline)
                    {
                        sret = sret + aaa + "\r\n";
                        nn++;
                    }
                    else
                    {
                        // Case two: without " (f3)" the entry is shorter than maxxline2, so "(f3)"
                        // moves to a second line after a line break and seven spaces.
                        string bbb = "《" + yy[0] + "》" + yy[1] + " ☞ " + yy[2];
                        if (bbb.Length < maxxline2)
                        {
                            sret = sret + bbb + flowspace + "(" + yy[3] + ")\r\n";
                            nn = nn + 2;
                        }
                        else
                        {
                            // Case three: a break goes in before the first space found at or after
                            // index maxxline2, so the next line starts with those seven spaces
                            // plus the original space. Only one break is inserted. With no such
                            // space, the text stays whole, yet 2 lines are still counted.
                            for (int jj = maxxline2; jj < aaa.Length; jj++)
                            {
                                if (aaa[jj].ToString() == " ")
                                {
                                    aaa = aaa.Insert(jj, flowspace);
                                    break;
                                }
                            }
                            sret = sret + aaa + "\r\n";
                            nn = nn + 2;
                        }
                    }
                }
            }

            linenum = nn;
            return sret.TrimEnd('\n').TrimEnd('\r');
        }
        /// <summary>
        /// Same as get_suhnae for the first two cases, but no line count is returned.
        /// </summary>
        private string get_suhnae2(List<string> suhlist, int cellfontsize)
        {
            int maxxline = 75;
            int maxxline2 = 70;
            int[] mmm = this.get_maxlines(cellfontsize);
            maxxline = mmm[0];
            maxxline2 = mmm[1];

            string sret = "";
            string flowspace = "\r\n       ";

            foreach (string s in suhlist)
            {
                string[] yy = s.Split('レ');
                if (yy.Length >= 4)
                {
                    string aaa = "《" + yy[0] + "》" + yy[1] + " ☞ " + yy[2] + " (" + yy[3] + ")";
                    if (aaa.Length < maxxline)
                    {
                        sret = sret + aaa + "\r\n";
                    }
                    else
                    {
                        string bbb = "《" + yy[0] + "》" + yy[1] + " ☞ " + yy[2];
                        if (bbb.Length < maxxline2)
                        {
                            sret = sret + bbb + flowspace + "(" + yy[3] + ")\r\n";
                        }
                        else
                        {
                            // In the third case, spaces are removed from f3 and the rest is
                            // wrapped by cut_string_bin at maxxline2. The "《f0》" prefix is added
                            // after wrapping, so its length is not counted against the width of
                            // the first line.
                            string nn2 = yy[3].Replace(" ", "");
                            string bbbc = yy[1] + " ☞ " + yy[2] + " (" + nn2 + ")";

                            string bbbc2 = "《" + yy[0] + "》" + this.cut_string_bin(bbbc, maxxline2, flowspace);

                            sret = sret + bbbc2 + "\r\n";
                        }
                    }
                }
            }

            return sret.TrimEnd('\n').TrimEnd('\r');
        }
        /// <summary>
        /// 인덴트 스페이스간격 ( \r\n       )
        /// </summary>
        private string cut_string_bin(string nn, int num, string nextt)
        {
            // Text no longer than num is returned as is. Otherwise the text is cut at the first
            // space at or after index num, the head plus nextt goes to the output, and the trimmed
            // rest is cut again while it is still longer than num.
            if (nn.Length <= num)
            {
                return nn;
            }

            string zz = "";

            // Example: nn "aaaa bbbb cc", num 3. The space at index 4 gives "aaaa"+nextt, leaving
            // "bbbb cc". The next space at index 4 gives "bbbb"+nextt, leaving "cc", which fits
            // and is appended. The result is "aaaa"+nextt+"bbbb"+nextt+"cc".
            while (true)
            {
                bool again = false;
                for (int jj = num; jj < nn.Length; jj++)
                {
                    if (nn[jj].ToString() == " ")
                    {
                        zz = zz + nn.Substring(0, jj) + nextt;
                        // jj is always below nn.Length inside the loop, so this branch always
                        // runs, and the space at jj is dropped.
                        if (nn.Length > jj)
                        {
                            nn = nn.Substring(jj + 1).Trim();
                        }
                        if (nn.Length > num)
                        {
                            again = true;
                            break;
                        }
                        zz = zz + nn + "\r\n";
                        nn = "";
                        break;
                    }
                }
                if (!again)
                    break;
            }

            // Reached when a remainder has no space at or after num. It is appended whole, even if
            // it is longer than num.
            if (nn != "")
            {
                zz = zz + nn + "\r\n";
            }

            // The trims remove the trailing line break added after the last piece.
            return zz.TrimEnd('\n').TrimEnd('\r');
        }

        //2.3.13 - 가정통신문 속성변경을 위한 함수
        private string get_gajung_linenum2(string nae, int cellfontsize)
        {
            // Returns the text rewrapped, not a count. Lines are split on CRLF or LF. Lines
            // shorter than maxxline are kept, and longer ones are cut at the first space at or
            // after maxxline2, with a two-space indent on each continuation line.
            int maxxline = 75;
            int maxxline2 = 70;
            int[] mmm = this.get_maxlines(cellfontsize);
            maxxline = mmm[0];
            maxxline2 = mmm[1];

            List<string> zz = new List<string>();

            string[] ss = nae.Replace("\r\n", "\n").Split('\n');

            string flowspace = "\r\n  ";	//들여쓰기를 위한 코드이다.

            foreach (string s in ss)
            {
                string zz2 = "";

                if (s.Length < maxxline)
                {
                    zz.Add(s);
                }
                else
                {
                    string s2 = s;

                    bool bret;
                    // Repeats while the remainder is longer than maxxline and the last pass found
                    // a space. A remainder with no usable space ends the loop and is kept whole,
                    // even if it is long.
                    do
                    {
                        bret = true;
                        if (s2.Length >= maxxline2)
                        {
                            for (int jj = maxxline2; jj < s2.Length; jj++)
                            {
                                if (s2[jj].ToString() == " ")
                                {
                                    zz2 = zz2 + s2.Substring(0, jj) + flowspace;

                                    if (s2.Length > jj)
                                    {
                                        s2 = s2.Substring(jj + 1).Trim();
                                    }

                                    bret = false;
                                    break;
                                }
                            }
                        }
                    }
                    while (!((s2.Length <= maxxline) || bret));

                    zz2 = zz2 + s2;

                    // TrimEnd() with no arguments removes all trailing whitespace from the wrapped
                    // line, not only line breaks.
                    zz.Add(zz2.TrimEnd().TrimEnd('\n').TrimEnd('\r'));
                }
            }

            string rrtn = "";
            foreach (string s in zz)
            {
                rrtn = rrtn + s + "\r\n";
            }
            // The final TrimEnd also drops blank lines and spaces at the end of the whole text.
            return rrtn.TrimEnd().TrimEnd('\n').TrimEnd('\r');
        }

        private int[] get_maxlines(int cellfontsize)
        {
            // Maps a cell font size to two character limits: a single-line limit and a
            // break-search start 5 lower. Larger fonts give smaller limits, and 800 or any
            // unlisted size gives 75 and 70.
            int maxxline = 75;
            int maxxline2 = 70;

            if (cellfontsize == 800)
                return new int[] { maxxline, maxxline2 };
            else if (cellfontsize == 600)
            {
                maxxline = 91;
                maxxline2 = 86;
            }
            else if (cellfontsize == 700)
            {
                maxxline = 83;
                maxxline2 = 78;
            }
            else if (cellfontsize == 900)
            {
                maxxline = 63;
                maxxline2 = 58;
            }
            else if (cellfontsize == 1000)
            {
                maxxline = 55;
                maxxline2 = 50;
            }
            else if (cellfontsize == 1100)
            {
                maxxline = 50;
                maxxline2 = 45;
            }
            else if (cellfontsize == 1200)
            {
                maxxline = 47;
                maxxline2 = 42;
            }
            else if (cellfontsize == 1300)
            {
                maxxline = 44;
                maxxline2 = 39;
            }

            return new int[] { maxxline, maxxline2 };
        }



        private void set_button_visual()
        {
            // The same flag controls both buttons, so they are always shown or hidden together.
            this.button_cloudweek.Visible = this.button3.Visible = this.week_button_visual;
        }
    }
}
