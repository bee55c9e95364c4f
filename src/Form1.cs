/*
 * Hosts an HWP document control in a Windows Forms window and builds a document in it from
 * settings that a caller assigns through the public properties before showing the form. On Shown
 * the form adjusts its buttons, may start a background download, and then do_print picks one of
 * the weektable builders from week_mainform and week_jj; add__down_gajungtong runs after it.
 * Progress from long work goes through send_event_progress and its two siblings. These raise
 * FormSendEvent for an owning form when edit_filename is set, and otherwise advance progressBar1.
 * Window position, size and maximized state are kept under a current-user registry key: load_regi
 * reads them in Form1_Load and save_regi writes them in FormClosing. The save, PDF and picture
 * buttons share one file-name cleanup and write out the control's current document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using HWPCONTROLLib;
using dravalio.schoolmaster.web_hamsu;

namespace dravalio.schoolmaster.hmake_week
{
    /// <summary>
    /// 주간학습
    /// </summary>
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Filled in Form1_Load from axHwpCtrl1.Version and compared against ver2010 there to
        /// decide whether the PDF button is shown.
        /// </summary>
        private int ver;
        private string pjj = "";
        public string Pjj
        {
            get { return pjj; }
            set { pjj = value; }
        }

        /// <summary>
        /// Version threshold for the PDF button: when the control reports a version equal to or
        /// above this value, button_pdf is made visible in Form1_Load.
        /// </summary>
        private int ver2010 = 134217730;

        #region 외부 자료 가져오기

        private string testfile = "";
        public string Testfile
        {
            get { return testfile; }
            // The setter has a side effect: when no year has been assigned yet, it loads one from
            // the login section of usd.ini. A year the caller already set is kept.
            set
            {
                testfile = value;
                if (pjj_arg_year == "")
                    pjj_arg_year = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
        }

        #region 2010전용

        private bool monthh;
        public bool Monthh
        {
            get { return monthh; }
            set { monthh = value; }
        }

        #endregion 2010전용

        private bool istestmode;
        public bool Istestmode
        {
            get { return istestmode; }
            // Same lazy year fill as Testfile, so either property can be set first. A year already
            // assigned through Pjj_arg_year or the two-argument constructor is never overwritten.
            set
            {
                istestmode = value;
                if (pjj_arg_year == "")
                    pjj_arg_year = inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");
            }
        }

        /// <summary>
        /// Compared as a string against "1" to "6" in issameyear. It can be set directly, by the
        /// two-argument constructor, or lazily from usd.ini by the Testfile and Istestmode setters.
        /// </summary>
        private string pjj_arg_year = "";
        public string Pjj_arg_year
        {
            get { return pjj_arg_year; }
            set { pjj_arg_year = value; }
        }

        private string pjj_arg_hakgi = "1";
        public string Pjj_arg_hakgi
        {
            get { return pjj_arg_hakgi; }
            set { pjj_arg_hakgi = value; }
        }

        private string pjj_yid = "";
        public string Pjj_yid
        {
            get { return pjj_yid; }
            set { pjj_yid = value; }
        }

        private DataGridView dg;
        public DataGridView Dg
        {
            get { return dg; }
            set { dg = value; }
        }

        /// <summary>
        /// Passed, together with Week_alllist, to weektable only when week_mainform is false. The
        /// weektable1 to weektable3d builders ignore both lists.
        /// </summary>
        private List<string> week_dblist = new List<string>();
        public List<string> Week_dblist
        {
            get { return week_dblist; }
            set { week_dblist = value; }
        }

        private List<string> week_alllist = new List<string>();

        public List<string> Week_alllist
        {
            get { return week_alllist; }
            set { week_alllist = value; }
        }

        /// <summary>
        /// Chooses the layout. With week_mainform true, 0 to 4 select weektable1, weektable2,
        /// weektable3, weektable3t and weektable3d in that order, and any other value builds
        /// nothing. With week_mainform false it is handed to weektable as an argument.
        /// </summary>
        private int week_jj = 0;
        public int Week_jj
        {
            get { return week_jj; }
            set { week_jj = value; }
        }

        /// <summary>
        /// Forwarded as the height-adjust argument to whichever builder do_print calls.
        /// </summary>
        private bool week_adjust_height = true;
        public bool Week_adjust_height
        {
            get { return week_adjust_height; }
            set { week_adjust_height = value; }
        }

        private bool week_loadsetting = true;
        public bool Week_loadsetting
        {
            get { return week_loadsetting; }
            set { week_loadsetting = value; }
        }

        private bool week_yangsicmy = true;
        public bool Week_yangsicmy
        {
            get { return week_yangsicmy; }
            set { week_yangsicmy = value; }
        }

        private string week_syear = "";
        public string Week_syear
        {
            get { return week_syear; }
            set { week_syear = value; }
        }

        private string week_aban = "";
        public string Week_aban
        {
            get { return week_aban; }
            set { week_aban = value; }
        }

        private string week_dbpath = "";
        public string Week_dbpath
        {
            get { return week_dbpath; }
            set { week_dbpath = value; }
        }

        private string week_hakgi = "1";
        public string Week_hakgi
        {
            get { return week_hakgi; }
            set { week_hakgi = value; }
        }

        private string week_weekt = "1";
        public string Week_weekt
        {
            get { return week_weekt; }
            set { week_weekt = value; }
        }

        private string week_gigan = "";
        public string Week_gigan
        {
            get { return week_gigan; }
            set { week_gigan = value; }
        }

        private string week_savefilename = "";
        public string Week_savefilename
        {
            get { return week_savefilename; }
            set { week_savefilename = value; }
        }

        /// <summary>
        /// Switches do_print between the five separate weektable builders (true) and the
        /// list-driven weektable (false).
        /// </summary>
        private bool week_mainform = false;
        public bool Week_mainform
        {
            get { return week_mainform; }
            set { week_mainform = value; }
        }

        /// <summary>
        /// When true, Form1_Shown calls start_web_load_thread before building the document. Any
        /// exception thrown while starting it is swallowed, so the build still runs.
        /// </summary>
        private bool week_autodownga = false;
        public bool Week_autodownga
        {
            get { return week_autodownga; }
            set { week_autodownga = value; }
        }

        private bool week_add_gajungtong = false;
        public bool Week_add_gajungtong
        {
            get { return week_add_gajungtong; }
            set { week_add_gajungtong = value; }
        }

        /// <summary>
        /// Passed as the last argument of the add__down_gajungtong call in Form1_Shown.
        /// </summary>
        private bool week_add_gajungtong_overwrite = false;
        public bool Week_add_gajungtong_overwrite
        {
            get { return week_add_gajungtong_overwrite; }
            set { week_add_gajungtong_overwrite = value; }
        }

        /// <summary>
        /// Enables the clipboard copy of field "#$g3" in Form1_FormClosing.
        /// </summary>
        private bool week_copy_clipboard_gajungtong = false;
        public bool Week_copy_clipboard_gajungtong
        {
            get { return week_copy_clipboard_gajungtong; }
            set { week_copy_clipboard_gajungtong = value; }
        }

        /// <summary>
        /// Has an effect only together with ee_isjundam. When both are true, Form1_Shown shows
        /// button3, hides the two cloud buttons and lowers adj_max to 7.
        /// </summary>
        private bool week_button_visual = false;
        public bool Week_button_visual
        {
            get { return week_button_visual; }
            set { week_button_visual = value; }
        }

        /// <summary>
        /// In the shown code this is set to true only in Form1_FormClosing. It stays readable
        /// through the public property after the form closes.
        /// </summary>
        private bool week_gat_changed = false;
        public bool Week_gat_changed
        {
            get { return week_gat_changed; }
            set { week_gat_changed = value; }
        }

        #endregion 외부 자료 가져오기

        #region 학생용수합 자료 가져오기

        private string pjj_arg1 = "";
        public string Pjj_arg1
        {
            get { return pjj_arg1; }
            set { pjj_arg1 = value; }
        }

        private string pjj_arg2 = "";
        public string Pjj_arg2
        {
            get { return pjj_arg2; }
            set { pjj_arg2 = value; }
        }

        private string pjj_arg3 = "";
        public string Pjj_arg3
        {
            get { return pjj_arg3; }
            set { pjj_arg3 = value; }
        }

        private string pjj_arg4 = "";
        public string Pjj_arg4
        {
            get { return pjj_arg4; }
            set { pjj_arg4 = value; }
        }

        private string pjj_arg5 = "";
        public string Pjj_arg5
        {
            get { return pjj_arg5; }
            set { pjj_arg5 = value; }
        }

        private string pjj_arg6 = "";
        public string Pjj_arg6
        {
            get { return pjj_arg6; }
            set { pjj_arg6 = value; }
        }

        private string pjj_arg7 = "";
        public string Pjj_arg7
        {
            get { return pjj_arg7; }
            set { pjj_arg7 = value; }
        }

        private string pjj_arg8 = "";
        public string Pjj_arg8
        {
            get { return pjj_arg8; }
            set { pjj_arg8 = value; }
        }

        private string pjj_arg9 = "";
        public string Pjj_arg9
        {
            get { return pjj_arg9; }
            set { pjj_arg9 = value; }
        }

        private string pjj_arg10 = "";
        public string Pjj_arg10
        {
            get { return pjj_arg10; }
            set { pjj_arg10 = value; }
        }

        private List<string> pjj_list_nae = new List<string>();

        public List<string> Pjj_list_nae
        {
            get { return pjj_list_nae; }
            set { pjj_list_nae = value; }
        }

        private List<string> pjj_list_arg1 = new List<string>();

        public List<string> Pjj_list_arg1
        {
            get { return pjj_list_arg1; }
            set { pjj_list_arg1 = value; }
        }

        private List<string> pjj_list_arg2 = new List<string>();

        public List<string> Pjj_list_arg2
        {
            get { return pjj_list_arg2; }
            set { pjj_list_arg2 = value; }
        }

        private List<string> pjj_list_arg3 = new List<string>();

        public List<string> Pjj_list_arg3
        {
            get { return pjj_list_arg3; }
            set { pjj_list_arg3 = value; }
        }

        private List<string> pjj_list_arg4 = new List<string>();

        public List<string> Pjj_list_arg4
        {
            get { return pjj_list_arg4; }
            set { pjj_list_arg4 = value; }
        }

        /// <summary>
        /// Paired with week_button_visual in Form1_Shown.
        /// </summary>
        private bool ee_isjundam = false;

        public bool Ee_isjundam
        {
            get { return ee_isjundam; }
            set { ee_isjundam = value; }
        }

        #endregion 학생용수합 자료 가져오기

        #region 여러 반 처리하기

        /// <summary>
        /// A non-empty value routes every progress call to FormSendEvent instead of progressBar1.
        /// The event is invoked without a null check, so a handler must be attached before this is
        /// set to a non-empty value.
        /// </summary>
        private string edit_filename = "";
        public string Edit_filename
        {
            get { return edit_filename; }
            set { edit_filename = value; }
        }

        private string edit_savefilename = "";

        public string Edit_savefilename
        {
            get { return edit_savefilename; }
            set { edit_savefilename = value; }
        }

        private bool edit_update = false;
        public bool Edit_update
        {
            get { return edit_update; }
            set { edit_update = value; }
        }

        private bool edit_past_clipboard = false;
        public bool Edit_past_clipboard
        {
            get { return edit_past_clipboard; }
            set { edit_past_clipboard = value; }
        }

        private bool edit_dell_clipboard = false;
        public bool Edit_dell_clipboard
        {
            get { return edit_dell_clipboard; }
            set { edit_dell_clipboard = value; }
        }

        private bool edit_adjheight = true;
        public bool Edit_adjheight
        {
            get { return edit_adjheight; }
            set { edit_adjheight = value; }
        }

        private int edit_adjmaxnum = -1;
        public int Edit_adjmaxnum
        {
            get { return edit_adjmaxnum; }
            set { edit_adjmaxnum = value; }
        }

        private int edit_dbnum = -1;
        public int Edit_dbnum
        {
            get { return edit_dbnum; }
            set { edit_dbnum = value; }
        }

        private bool pre_openfile;

        /// <summary>
        /// Amount added to progressBar1.Value per tick. add_dbnum_num_progress also sends it as the
        /// event argument.
        /// </summary>
        private int proplusvalue = 1;

        public delegate void FormSendDataHandler(int pro);
        public event FormSendDataHandler FormSendEvent;

        /// <summary>
        /// In event mode the caller's pro is forwarded unchanged. In bar mode pro is ignored and
        /// the bar advances by proplusvalue. ProgressBar.Value throws ArgumentOutOfRangeException
        /// past Maximum; the empty catch absorbs it, so the bar stays at its last valid value.
        /// </summary>
        private void send_event_progress(int pro)
        {
            if (edit_filename != "")
                FormSendEvent(pro);
            else
            {
                try
                {
                    progressBar1.Value += proplusvalue;
                }
                catch { }
            }
        }

        /// <summary>
        /// Performs numm ticks. In event mode it raises FormSendEvent with pro numm times. In bar
        /// mode the first overflow leaves the whole loop through the catch. Example: Value 98,
        /// Maximum 100, numm 3 gives 99, then 100, and the third add throws and ends the loop at
        /// 100. numm of zero or less does nothing.
        /// </summary>
        private void add_adjh_num_progress(int numm, int pro)
        {
            if (edit_filename != "")
            {
                for (int i = 0; i < numm; i++)
                {
                    FormSendEvent(pro);
                }
            }
            else
            {
                try
                {
                    for (int i = 0; i < numm; i++)
                    {
                        progressBar1.Value += proplusvalue;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Performs one tick. Unlike send_event_progress it always sends proplusvalue rather than a
        /// caller-chosen value.
        /// </summary>
        private void add_dbnum_num_progress()
        {
            if (edit_filename != "")
                FormSendEvent(proplusvalue);
            else
            {
                try
                {
                    progressBar1.Value += proplusvalue;
                }
                catch { }
            }
        }

        #endregion 여러 반 처리하기

        #region for form 2

        public delegate void FormSendDataHandler_max(int pro);
        public event FormSendDataHandler_max FormSendEvent_max;

        /// <summary>
        /// Stored under the property name Savefilename_come. It is the default file name in every
        /// save dialog when savefilename_many is empty.
        /// </summary>
        private string savefilenameonly = "";
        public string Savefilename_come
        {
            get { return savefilenameonly; }
            set { savefilenameonly = value; }
        }

        /// <summary>
        /// When non-empty, takes precedence over savefilenameonly as the suggested save name.
        /// </summary>
        private string savefilename_many = "";
        public string Savefilename_many
        {
            get { return savefilename_many; }
            set { savefilename_many = value; }
        }

        #endregion for form 2

        private XmlDocument xdo = new XmlDocument();

        #region 레지스트리

        private const string RegRoot = "Software\\BelbeVel\\SchoolMaster\\2012";

        /// <summary>
        /// Current-user key holding positionX, positionY, sizeX, sizeY and max, written by
        /// save_regi and read by load_regi.
        /// </summary>
        private string RegSetting = @"Software\BelbeVel\SchoolMaster\2012\hmake_week";

        /// <summary>
        /// Persists window geometry. It returns early when the window is minimized, because a
        /// minimized form reports an off-screen location and would store a useless position. Every
        /// registry error is swallowed, so closing the form never fails here.
        /// </summary>
        private void save_regi()
        {
            if (WindowState == FormWindowState.Minimized) return;
            try
            {
                Microsoft.Win32.RegistryKey skey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting, true);
                // OpenSubKey with write access returns null when the key is absent, so the key is
                // created on first save.
                if (skey == null) skey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegSetting);

                int pos_x;
                int pos_y;

                try
                {
                    pos_x = this.Location.X;
                    pos_y = this.Location.Y;
                }
                catch
                {
                    pos_x = 10;
                    pos_y = 10;
                }

                // Stored as DWORDs, so load_regi can unbox "max" straight to int.
                skey.SetValue("positionX", pos_x, Microsoft.Win32.RegistryValueKind.DWord);
                skey.SetValue("positionY", pos_y, Microsoft.Win32.RegistryValueKind.DWord);
                // When the window is maximized this is the maximized size; the separate "max" flag
                // lets load_regi restore the state rather than rely on the size.
                skey.SetValue("sizeX", this.Size.Width, Microsoft.Win32.RegistryValueKind.DWord);
                skey.SetValue("sizeY", this.Size.Height, Microsoft.Win32.RegistryValueKind.DWord);

                if (WindowState == FormWindowState.Maximized)
                    skey.SetValue("max", 1, Microsoft.Win32.RegistryValueKind.DWord);
                else
                    skey.SetValue("max", 0, Microsoft.Win32.RegistryValueKind.DWord);

                skey.Close();
            }
            catch { }
        }

        /// <summary>
        /// Restores geometry in three independent try blocks, so a missing or bad position does not
        /// stop the size or maximized state from loading. When the key does not exist the designer
        /// defaults stay untouched.
        /// </summary>
        private void load_regi()
        {
            Microsoft.Win32.RegistryKey skey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegSetting);
            if (skey != null)
            {
                int MaxWidth = Screen.PrimaryScreen.Bounds.Width;
                int MaxHeight = Screen.PrimaryScreen.Bounds.Height;
                try
                {
                    int pos_x = 10;
                    int pos_y = 10;

                    // A missing value makes ToString throw on null, and the catch then leaves
                    // StartPosition unchanged.
                    string reg_x = skey.GetValue("positionX").ToString();
                    string reg_y = skey.GetValue("positionY").ToString();

                    // Strings of five or more characters, such as "-32000" or "10000", are
                    // rejected and the 10,10 default is used instead. Short negatives like "-8"
                    // pass.
                    if (reg_x.Length < 5 && reg_y.Length < 5)
                    {
                        pos_x = int.Parse(reg_x);
                        pos_y = int.Parse(reg_y);
                    }

                    // Accepted only when the point lies left of and above the primary screen's
                    // right and bottom edges. Example: on a 1920-wide screen a stored X of 1920
                    // fails, and the form is centred instead of placed.
                    if (pos_x < MaxWidth && pos_y < MaxHeight)
                    {
                        StartPosition = FormStartPosition.Manual;
                        Location = new System.Drawing.Point(pos_x, pos_y);
                    }
                    else
                        StartPosition = FormStartPosition.CenterParent;
                }
                catch
                {
                }

                try
                {
                    string reg_x = skey.GetValue("sizeX").ToString();
                    string reg_y = skey.GetValue("sizeY").ToString();

                    int size_x = this.Width;
                    int size_y = this.Height;

                    if (reg_x.Length < 5 && reg_y.Length < 5)
                    {
                        size_x = int.Parse(reg_x);
                        size_y = int.Parse(reg_y);
                    }

                    // Besides the five-character and screen bounds, each side must exceed 100
                    // pixels. A stored 80x600, for example, is ignored and the designer size kept.
                    if (size_x < MaxWidth && size_y < MaxHeight && size_x > 100 && size_y > 100)
                        this.Size = new System.Drawing.Size(size_x, size_y);
                }
                catch
                {
                }
                try
                {

                    // The unboxing cast fails on a missing or non-integer value, and the catch
                    // simply leaves the window state as it was.
                    int max = (int)skey.GetValue("max");
                    if (max == 1)
                        WindowState = FormWindowState.Maximized;
                }
                catch
                {
                }

                skey.Close();

            }
        }

        #endregion 레지스트리

        #region 2010 버전

        private int joungryu = 0;
        public int Joungryu
        {
            get { return joungryu; }
            set { joungryu = value; }
        }

        #endregion 2010 버전

        #region 묶음 처리

        private List<string> dbarr_come = new List<string>();
        public List<string> Dbarr_come
        {
            get { return dbarr_come; }
            set { dbarr_come = value; }
        }

        private string hwpfile_come = "";
        public string Hwpfile_come
        {
            get { return hwpfile_come; }
            set { hwpfile_come = value; }
        }

        private bool adjust_height_come = true;
        public bool Adjust_height_come
        {
            get { return adjust_height_come; }
            set { adjust_height_come = value; }
        }

        private int downnum_come = 0;
        public int Downnum_come
        {
            get { return downnum_come; }
            set { downnum_come = value; }
        }

        private string hap_colume = "";
        public string Hap_colume
        {
            get { return hap_colume; }
            set { hap_colume = value; }
        }

        private string thickline_come = "";
        public string Thickline_come
        {
            get { return thickline_come; }
            set { thickline_come = value; }
        }

        private string adjcolnumidx_come = "";
        public string Adjcolnumidx_come
        {
            get { return adjcolnumidx_come; }
            set { adjcolnumidx_come = value; }
        }

        #endregion 묶음 처리

        private Thread webthread;
        private int week_all;
        private int week_now;
        private bool page_margin_edit;
        private int summer_bang_last_anow;
        private bool title_oneline;
        private bool hakja_p_load;

        private string gat_nae = "";
        private List<string> haa1 = new List<string>();
        private List<string> haa = new List<string>();
        private string tonghap_bookname = "학교,우리나라,사람들,탐험,하루,상상,약속,이야기,나,마을,자연,세계,계절,물건,인물,기억";
        private string hakja_a = "";
        private string hakja_b = "";
        private string ddyear = "";
        private List<string> dban_list = new List<string>();
        /// <summary>
        /// 12 is only the initial capacity; the list starts empty and can grow past it.
        /// </summary>
        private List<string> tonghapsubjname = new List<string>(12);
        private string hakja_subjname_a = "";
        private string hakja_subjname_b = "";
        private string hakja_na = "";
        private string hakja_nb = "";
        private string hakja_sa = "";
        private string hakja_sb = "";

        #region 리본 생성자

        //
        // 생성자
        //

        public Form1()
        {
            // Loads the icon from a file relative to the current directory. It then deletes bin2
            // with its contents and recreates it, so nothing in bin2 survives from an earlier
            // instance. Errors from either directory step are ignored.
            InitializeComponent();
            set_dgiho();
            this.Icon = new System.Drawing.Icon("smico6.i"); // 아이콘

            try { System.IO.Directory.Delete("bin2", true); } catch { }
            try { System.IO.Directory.CreateDirectory("bin2"); } catch { }

            // Only this constructor sets tooltips; the overloads that take arguments skip them.
            toolTip1.SetToolTip(button_cloudweek, "해당 주의 주간학습 한글파일을 클라우드에 올리거나 내려받을 수 있습니다. 올린 파일은 다른 반 선생님이 수합할 수 있습니다.");
            toolTip1.SetToolTip(button_gaup, "가정통신을 양식 그대로 클라우드에 올려놓고 동학년 선생님이 해당 양식 그대로 내려받을 수 있습니다.");
            toolTip1.SetToolTip(button3, "페이지에 알맞게 주간학습양식의 높이를 자동 조절합니다.");
        }

        public Form1(string p_jj)
        {
            InitializeComponent();
            set_dgiho();
            // Assigned after InitializeComponent, so designer code cannot see it.
            pjj = p_jj;
            this.Icon = new System.Drawing.Icon("smico6.i"); // 아이콘

            try { System.IO.Directory.Delete("bin2", true); } catch { }
            try { System.IO.Directory.CreateDirectory("bin2"); } catch { }
        }

        public Form1(string p_jj, string syearr)
        {
            InitializeComponent();
            pjj = p_jj;
            // Presetting the year here stops the Testfile and Istestmode setters from reading it
            // from usd.ini.
            pjj_arg_year = syearr;
            this.Icon = new System.Drawing.Icon("smico6.i"); // 아이콘
            set_dgiho();

            try { System.IO.Directory.Delete("bin2", true); } catch { }
            try { System.IO.Directory.CreateDirectory("bin2"); } catch { }
        }

        /// <summary>
        /// Skips InitializeComponent, so every control field stays null. This instance can only run
        /// code that does not touch controls; set_dgiho is one such method.
        /// </summary>
        public Form1(int anyok)
        {
            set_dgiho();
        }

        /// <summary>
        /// Marker string read by set_dgiho from weektable.ini.
        /// </summary>
        private string weekc = "";
        private string weekc2 = "ノ";
        /// <summary>
        /// Reads dgiho from the weektable section. When getIni returns "error", "☞" is used
        /// instead.
        /// </summary>
        private void set_dgiho()
        {
            weekc = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "dgiho");
            if (weekc == "error") weekc = "☞";

        }

        #endregion 리본 생성자

        /// <summary>
        /// Default of 11; Form1_Shown lowers it to 7 when ee_isjundam and week_button_visual are
        /// both true.
        /// </summary>
        private int adj_max = 11;

        private int st2num1 = -1;

        /// <summary>
        /// load_regi runs first, so the saved position and size apply before the form appears. The
        /// title is built from week_hakgi and week_weekt, which must therefore be set before the
        /// form is shown.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            load_regi();

            ayear=inicls.IniControl.getIni(".\\usd.ini", "login", "ayear");

            this.Text = "주간학습 《" + week_hakgi + "학기 " + week_weekt + "주》";

            sethwptoolbar();
            set_image();

            // bin and hwp are created only when missing. Unlike bin2 in the constructors, their
            // contents are kept.
            if (!System.IO.Directory.Exists("bin")) System.IO.Directory.CreateDirectory("bin");
            if (!System.IO.Directory.Exists("hwp")) System.IO.Directory.CreateDirectory("hwp");

            // Read here, once the ActiveX control exists, rather than in the constructor.
            ver = this.axHwpCtrl1.Version;

            if (ver >= ver2010)
            {
                button_pdf.Visible = true;
            }

            // When reg_user_not reports true, both cloud buttons are disabled, whatever visibility
            // Form1_Shown gives them later.
            if (smhamsu.Class1.reg_user_not())
            {
                button_cloudweek.Enabled = button_gaup.Enabled = false;
            }
        }

        private string modulename = "FilePathCheckerModuleExample_sm";
        /// <summary>
        /// Registers modulename's DLL in the current directory under the HwpCtrl Modules key.
        /// GetValue returns null when the key is missing and "Not Exist" when only the value is
        /// missing; either case writes the path. An existing entry is rewritten only when it points
        /// somewhere else, so repeated calls write nothing.
        /// </summary>
        public void reg_hwpmoudule()
        {
            // GetFullPath of ".\" ends with a separator, so plain concatenation below yields a
            // valid file path.
            string curDir = System.IO.Path.GetFullPath(@".\");
            Object resultVal = Microsoft.Win32.Registry.GetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules",
            modulename, "Not Exist");

            // 초기값 경로로 레지스트리(HKEY_CURRENT_USER\Software\HNC\HwpCtrl\Modules)에 등록작업 
            string modulepath = curDir + modulename + ".dll";
            if (resultVal == null || resultVal.Equals("Not Exist") == true)
            {

                // 모듈경로 레지스트리 등록
                Microsoft.Win32.Registry.SetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules",
                    modulename, modulepath);

            }
            else
            {
                string regpath = resultVal.ToString();
                // 모듈이 다른 경로에 설치된 경우 (최신현재경로로 업데이트)
                if (regpath != modulepath)
                {
                    Microsoft.Win32.Registry.SetValue(@"HKEY_Current_User\Software\HNC\HwpCtrl\Modules",
                         modulename, modulepath);
                }
            }
        }

        #region 학년도

        private string ayear = "";

        #endregion 학년도

        /// <summary>
        /// Builds the document from the week_ settings. This is public so an owner can rebuild, and
        /// Form1_Shown calls it once.
        /// </summary>
        public void do_print()
        {
            if (week_mainform)
            {
                if (week_jj == 0)
                {
                    weektable1(week_syear, week_aban, week_hakgi, week_weekt, week_gigan, week_adjust_height, week_dbpath, week_savefilename, week_yangsicmy);
                }
                else if (week_jj == 1)
                {
                    weektable2(week_syear, week_aban, week_hakgi, week_weekt, week_gigan, week_adjust_height, week_dbpath, week_savefilename, week_yangsicmy);
                }
                else if (week_jj == 2)
                {
                    weektable3(week_syear, week_aban, week_hakgi, week_weekt, week_gigan, week_adjust_height, week_dbpath, week_savefilename, week_yangsicmy);
                }
                else if (week_jj == 3)
                {
                    weektable3t(week_syear, week_aban, week_hakgi, week_weekt, week_gigan, week_adjust_height, week_dbpath, week_savefilename, week_yangsicmy);
                }
                else if (week_jj == 4)
                { 
                    weektable3d(week_syear, week_aban, week_hakgi, week_weekt, week_gigan, week_adjust_height, week_dbpath, week_savefilename, week_yangsicmy);
                }
            }
            else
            {
                weektable(week_dblist, week_alllist, week_jj, week_hakgi, week_weekt, week_gigan, week_adjust_height, week_savefilename, week_yangsicmy);
            }
        }

        /// <summary>
        /// Maps a group code to two year values: "1" matches "1" or "2", "2" matches "3" or "4",
        /// and "3" matches "5" or "6". Example: jj "2" with pjj_arg_year "4" returns true. Any
        /// other jj returns false.
        /// </summary>
        private bool issameyear(string jj)
        {
            if (jj == "1")
            {
                if (pjj_arg_year == "1" || pjj_arg_year == "2") return true;
                else return false;
            }
            else if (jj == "2")
            {
                if (pjj_arg_year == "3" || pjj_arg_year == "4") return true;
                else return false;
            }
            else if (jj == "3")
            {
                if (pjj_arg_year == "5" || pjj_arg_year == "6") return true;
                else return false;
            }
            return false;
        }

        /// <summary>
        /// Adds one to every entry of a comma list: "3,5" becomes "4,6". An empty input returns "".
        /// int.Parse accepts surrounding spaces, so "3, 5" also works. An empty or non-numeric
        /// entry, as in "3,", throws FormatException to the caller.
        /// </summary>
        private string fix_chasi_p1(string chasi_list)
        {
            if (chasi_list == "")
            {
                return "";
            }
            string returnstr = "";
            foreach (string chasi in chasi_list.Split(new char[] { ',' }))
            {
                returnstr += (int.Parse(chasi) + 1).ToString() + ",";
            }
            return returnstr.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Inverse of fix_chasi_p1: "1,4" becomes "0,3". It has the same empty-input and
        /// FormatException behaviour.
        /// </summary>
        private string fix_chasi_m1(string chasi_list)
        {
            if (chasi_list == "")
            {
                return "";
            }
            string returnstr = "";
            foreach (string chasi in chasi_list.Split(new char[] { ',' }))
            {
                returnstr += (int.Parse(chasi) - 1).ToString() + ",";
            }
            return returnstr.TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Images are loaded from the relative imag folder. Image.FromFile keeps each file open
        /// while the image is in use.
        /// </summary>
        private void set_image()
        {
            button_save.Image = Image.FromFile(@"imag/hwp0");

            button_pdf.Image = Image.FromFile(@"imag/pdf");

            올리기ToolStripMenuItem.Image = 주간학습올리기ToolStripMenuItem.Image = Image.FromFile(@"imag/web_up_arrow");
            내려받기ToolStripMenuItem.Image = 주간학습내려받기ToolStripMenuItem.Image = Image.FromFile(@"imag/web_down_arrow");
            삭제ToolStripMenuItem.Image = 삭제ToolStripMenuItem1.Image = Image.FromFile(@"imag/Remove");
            미리보기ToolStripMenuItem.Image = 미리보기ToolStripMenuItem1.Image = Image.FromFile(@"imag/ActualSizeHS");
        }

        public void clear_hwp()
        {
            this.axHwpCtrl1.Clear(1);
        }

        /// <summary>
        /// Must run before ShowToolBar. The string lists the control's built-in commands to place
        /// on the bar, in display order.
        /// </summary>
        private void sethwptoolbar()
        {
            this.axHwpCtrl1.SetToolBar(
                0, // 자신의 Toolbar 등록하시려면 1을, 한/글 기본 Toolbar 사용시에는 0을 넣으세요.
                  "FilePreview, Print, Separator, Undo, Redo, Separator, StyleCombo, CharShapeLanguage, CharShapeTypeFace, CharShapeHeight, CharShapeBold, CharShapeItalic, CharShapeUnderline, ParagraphShapeAlignJustify, ParagraphShapeAlignLeft, ParagraphShapeAlignCenter, ParagraphShapeAlignRight, Separator,ParaShapeLineSpacing, ParagraphShapeDecreaseLeftMargin, ParagraphShapeIncreaseLeftMargin, Separator, SpellingCheck, FindDlg, ViewProperties, PageSetup, ViewZoom"
                );

            this.axHwpCtrl1.ShowToolBar(1);
        }

        private void toolbar_show()
        {
            this.axHwpCtrl1.SetToolBar(0, 1);
        }

        private void toolbar_hide()
        {
            this.axHwpCtrl1.SetToolBar(0, 2);
        }
        /// <summary>
        /// set_button_visual runs first, so the ee_isjundam override below wins over whatever it
        /// set.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            set_button_visual();

            if (ee_isjundam && week_button_visual)
            {
                button3.Visible = true;
                button_gaup.Visible = button_cloudweek.Visible = false;
                adj_max = 7;

            }

            try
            {
                if (week_autodownga) // 자동 내려받기
                    start_web_load_thread();
            }
            catch { }

            // The document is built here rather than in Form1_Load, after the window is visible.
            // add__down_gajungtong then runs on the control once do_print returns.
            do_print();
            add__down_gajungtong(week_syear, week_hakgi, week_weekt, week_add_gajungtong_overwrite);
            axHwpCtrl1.Focus();
        }
        /// <summary>
        /// Geometry is saved before the clipboard work.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            save_regi();

            //주간 학습으로 완성된 가정통신으로 복사 주간학습 n학기 n주
            if (week_copy_clipboard_gajungtong)
            {
                string nowfld = "#$g3";

                // The field check keeps MoveToField from running when the document has no such
                // field, for example when the chosen builder does not produce it.
                if (axHwpCtrl1.FieldExist(nowfld))
                {
                    // Clearing first means GetText reflects only this copy. Whatever the user had
                    // on the clipboard is lost.
                    Clipboard.Clear();
                    axHwpCtrl1.MoveToField(nowfld);
                    axHwpCtrl1.Run("SelectAll");
                    axHwpCtrl1.Run("Copy");

                    // Only a change against gat_nae sets the flag and triggers the paste, so an
                    // unchanged field does no further work.
                    if (Clipboard.GetText() != gat_nae)
                    {
                        week_gat_changed = true; // 가정통신 내용이 바뀌었음을 알리고 자동저장 가능

                        // 가정통신으로 복사 필드
                        pop_gajungtong p_gat_nae = new pop_gajungtong();
                        p_gat_nae.paste_gajungtong_nae_gat(week_hakgi, week_weekt);
                        p_gat_nae.Dispose();
                    }
                }


            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Picks savefilename_many over savefilenameonly, replaces "&lt;" and "&gt;" with
        /// parentheses, and drops colons and spaces. Example: "Week &lt;1&gt;: A" becomes
        /// "Week(1)A". An empty return from the dialog helper is taken as cancel, and nothing is
        /// saved.
        /// </summary>
        private void button_save_Click(object sender, EventArgs e)
        {
            string filename = "";

            if (savefilename_many == "")
                filename = savefilenameonly.Replace("<", "(").Replace(">", ")").Replace(":", "").Replace(" ", "");
            else
                filename = savefilename_many.Replace("<", "(").Replace(">", ")").Replace(":", "").Replace(" ", "");

            dravalio.schoolmaster.db_out_in.Form1 savedlg = new dravalio.schoolmaster.db_out_in.Form1(1);
            string savefname = savedlg.save_file_dialoguebox_fix_64hangul(filename, "*.hwp|*.hwp", "HWP파일로 저장하기");

            if (savefname != "")
            {
                this.axHwpCtrl1.SaveAs(savefname, "HWP", "lock:FALSE");
            }


            savedlg.Dispose();

            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// Uses a plain SaveFileDialog and strips angle brackets instead of turning them into
        /// parentheses. The finally block restores the current directory, which the dialog can
        /// change; the relative paths bin, hwp and imag depend on it.
        /// </summary>
        private void save_hwpfile_old()
        {
            string curDir = System.Environment.CurrentDirectory;

            try
            {
                SaveFileDialog savedialog = new SaveFileDialog();

                savedialog.Title = "HWP파일로 저장하기";
                if (savefilename_many == "")
                    savedialog.FileName = savefilenameonly.Replace("<", "").Replace(">", "").Replace(":", "").Replace(" ", "");
                else
                    savedialog.FileName = savefilename_many.Replace("<", "").Replace(">", "").Replace(":", "").Replace(" ", "");

                savedialog.Filter = "*.hwp|*.hwp";

                if (savedialog.ShowDialog() == DialogResult.OK)
                {
                    string saveFileName = savedialog.FileName;

                    // 현재 활성화된 문서를 지정된 이름으로 저장합니다.
                    this.axHwpCtrl1.SaveAs(saveFileName, "HWP", "lock:FALSE");
                }
                savedialog.Dispose();
            }
            catch { show_popup_message("파일로 저장하는 데 실패했습니다", kjuclass.Form1.image_selection.warning); }
            finally { System.Environment.CurrentDirectory = curDir; }
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// Same name cleanup and dialog helper as button_save_Click. SaveAs returns false on
        /// failure, and a warning popup is then shown.
        /// </summary>
        private void button_pdf_Click(object sender, EventArgs e)
        {
            string filename = "";

            if (savefilename_many == "")
                filename = savefilenameonly.Replace("<", "(").Replace(">", ")").Replace(":", "").Replace(" ", "");
            else
                filename = savefilename_many.Replace("<", "(").Replace(">", ")").Replace(":", "").Replace(" ", "");

            dravalio.schoolmaster.db_out_in.Form1 savedlg = new dravalio.schoolmaster.db_out_in.Form1(1);
            string savefname = savedlg.save_file_dialoguebox_fix_64hangul(filename, "*.pdf|*.pdf", "PDF파일로 저장하기");

            if (savefname != "")
            {
                if (!this.axHwpCtrl1.SaveAs(savefname, "PDF", "lock:FALES;export"))
                {
                    show_popup_message("파일로 저장하는 데 실패했습니다", kjuclass.Form1.image_selection.warning);
                }
            }

            savedlg.Dispose();
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// Its cleanup removes only "&lt;" and "&gt;", so colons and spaces stay in the suggested
        /// name. Any exception becomes the same warning popup, and the current directory is
        /// restored in finally.
        /// </summary>
        private void save_pdffile_old()
        {
            string curDir = System.Environment.CurrentDirectory;
            try
            {
                // PDF 파일로 저장하는 Action SaveAs
                SaveFileDialog savedialog = new SaveFileDialog();

                savedialog.Title = "PDF파일로 저장하기";
                if (savefilename_many == "")
                    savedialog.FileName = savefilenameonly.Replace("<", "").Replace(">", "");
                else
                    savedialog.FileName = savefilename_many.Replace("<", "").Replace(">", "");

                savedialog.Filter = "*.pdf|*.pdf";

                if (savedialog.ShowDialog() == DialogResult.OK)
                {
                    string saveFileName = savedialog.FileName;

                    // PDF 파일로 저장
                    if (!this.axHwpCtrl1.SaveAs(saveFileName, "PDF", "lock:FALES;export"))
                    {
                        show_popup_message("파일로 저장하는 데 실패했습니다", kjuclass.Form1.image_selection.warning);
                    }
                }
                savedialog.Dispose();
            }
            catch
            {
                show_popup_message("파일로 저장하는 데 실패했습니다", kjuclass.Form1.image_selection.warning);
            }
            finally { System.Environment.CurrentDirectory = curDir; }

            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// Same name cleanup as the other save buttons, with a PNG filter; the chosen path goes to
        /// save_gif.
        /// </summary>
        private void button_pic_Click(object sender, EventArgs e)
        {
            string filename = "";
            if (this.savefilename_many == "")
            {
                filename = this.savefilenameonly.Replace("<", "(").Replace(">", ")").Replace(":", "").Replace(" ", "");
            }
            else
            {
                filename = this.savefilename_many.Replace("<", "(").Replace(">", ")").Replace(":", "").Replace(" ", "");
            }

            db_out_in.Form1 savedlg = new db_out_in.Form1(1);
            string savefname = savedlg.save_file_dialoguebox_fix_64hangul(filename, "*.png|*.png", "그림파일로 저장하기");
            if (savefname != "")
            {
                save_gif(savefname);
            }
            savedlg.Dispose();
            
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// Drives the control's PrintToImage action. GetDefault fills the parameter set first, then
        /// only FileName and Format are overridden before Execute. The result of Execute is not
        /// inspected.
        /// </summary>
        private void save_gif(string fname)
        {
            DHwpAction act_ToImage = (DHwpAction)axHwpCtrl1.CreateAction("PrintToImage");
            DHwpParameterSet set_ToImage = (DHwpParameterSet)act_ToImage.CreateSet();
            act_ToImage.GetDefault(set_ToImage);
            set_ToImage.SetItem("FileName", fname);
            set_ToImage.SetItem("Format", 3);
            act_ToImage.Execute(set_ToImage);
        }

        /// <summary>
        /// Runs adjust_height_page on the current document, then hands focus back to the editor.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            adjust_height_page();
            axHwpCtrl1.Focus();
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }
        private void button1_Click_1(object sender, EventArgs e)
        {
            hapchigi_hfile("bin", "", "HWP", false, false, true);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The document every build, save and clipboard method in this form works on.
        /// </summary>
        private AxHWPCONTROLLib.AxHwpCtrl axHwpCtrl1;
        /// <summary>
        /// Used when edit_filename is empty; otherwise progress goes to FormSendEvent.
        /// </summary>
        private ProgressBar progressBar1;
        private Button button_save;
        private SplitContainer splitContainer1;
        private SaveFileDialog saveFileDialog1;
        private Button button1;
        private Panel panel_progress;
        private Button button2;
        private Button button_pdf;
        private Panel panel_progress2;
        private ProgressBar progressBar2;
        private FolderBrowserDialog folderBrowserDialog1;
        private TextBox textBox1;
        private ToolTip toolTip1;
        private Button button_gaup;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 올리기ToolStripMenuItem;
        private ToolStripMenuItem 내려받기ToolStripMenuItem;
        private Button button3;
        private Button button_cloudweek;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem 주간학습올리기ToolStripMenuItem;
        private ToolStripMenuItem 삭제ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 주간학습내려받기ToolStripMenuItem;
        private ToolStripMenuItem 미리보기ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 미리보기ToolStripMenuItem1;
        private ToolStripMenuItem 삭제ToolStripMenuItem1;
        private Button button_pic;

    }
}
