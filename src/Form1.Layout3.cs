/*
 * Builds a one-week lesson table document for one grade and class, using three Access databases
 * and a word-processor control. The first overload opens the year, schedule and term subject
 * databases, passes them to the second overload and closes them afterwards. The second overload
 * works in stages. It reads switches from several ini files, then reads each weekday's date and
 * its lessons from year_table. It looks up each lesson's text, period and page in the term subject
 * database and turns them into sorted records grouped by subject. It then copies a template into a
 * free numbered file and opens it in the control, restyles and reshapes the table, fills the
 * fields, and can stretch rows to fill one page before saving. The fields it fills are also
 * collected in the shared lists haa and haa1, which the height-fitting step then walks.
 */
using HWPCONTROLLib;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace dravalio.schoolmaster.hmake_week
{
	public sealed partial class Form1 : Form
	{
        // 주별 학급 시간표를 생성함
        // ============================================
        public void weektable3(string syear, string aban, string hakgi, string weekt, string gigan,
                bool adjust_height, string dbpath, string savefilename, bool yangsicmy) {
            // Without sm_md.mdb no connection is opened and no document is made. The second
            // overload repeats this check, because it is public and can be called directly with
            // connections that are already open.
            if(!System.IO.File.Exists(dbpath + "sm_md.mdb")) {
                return;
            }
            
            // The term picks the subject database: hakgi "2" gives sj2.mdb. dbpath is joined by
            // plain concatenation, so it needs a trailing path separator for these files to be
            // found.
            string connstr_sj = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sj" + hakgi + ".mdb";
            string connstr_y = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "year_table.mdb";
            string connstr_smmd = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbpath + "sm_md.mdb";
            OleDbConnection Conny = new OleDbConnection(connstr_y);
            OleDbConnection Connsmmd = new OleDbConnection(connstr_smmd);
            OleDbConnection Connsj = new OleDbConnection(connstr_sj);
            try {
                Conny.Open();
                Connsmmd.Open();
                Connsj.Open();
                // All three connections are open by this point. The overload below only runs
                // queries on them and never closes them, so closing stays with this method.
                weektable3(syear, aban, hakgi, weekt, gigan,
                    adjust_height, dbpath, savefilename, yangsicmy, 
                        Connsj, Conny, Connsmmd);
            } finally {
                // If any open or generation step throws, the connections are still closed.
                Connsj.Close();
                Conny.Close();
                Connsmmd.Close();
            }
        } //function 주간창_학급 = weektable3

		/// <summary>
		/// Fills and saves one weekly table for grade syear and class aban in week weekt, using
		/// connections that the caller opened and owns. Connsj holds per-subject lesson tables,
		/// Conny holds year_table, time_table and junbimul, and Connsmmd holds huhangsa. gigan is
		/// the period text written to the header. It may be recomputed. An empty savefilename
		/// leaves the document open in the control without saving it.
		/// </summary>
		public void weektable3(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy, OleDbConnection Connsj, OleDbConnection Conny, OleDbConnection Connsmmd)
		{
			if (!File.Exists(dbpath + "sm_md.mdb"))
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			// hederyn is returned by applyset_yangsic. It gates the whole font, size and colour
			// restyling block and the title and background step further down.
			bool hederyn = this.applyset_yangsic(dbpath, yangsicmy);
			g_siilsu_get.Form1 gsg = new g_siilsu_get.Form1(1);
			// weekt must hold an integer, or int.Parse throws before anything is drawn. The parsed
			// wk is used only as the parameter of the junbimul query, while every other query
			// takes the weekt string.
			int wk = int.Parse(weekt);
			if (hakgi == "2")
			{
				// st2num1 acts as a cache: it is fetched from sm_md with banghak2st1 only for term
				// 2, and only while it still holds -1.
				if (this.st2num1 == -1)
				{
					this.st2num1 = gsg.banghak2st1(Connsmmd);
				}
			}
			Graphics graphics = null;
			// Progress text is drawn on the panel only when edit_filename is empty. Otherwise
			// graphics stays null and every drawing call below is skipped.
			if (this.edit_filename == "")
			{
				graphics = this.panel_progress.CreateGraphics();
			}
			string file = "weektable3";
			bool junbimulbcmy = false;
			try
			{
				// check2 "1" keeps the weekday-supplies template "weektable3". Any other value
				// selects "weektable3a". If the ini read throws, the catch keeps "weektable3" and
				// junbimulbcmy stays false.
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check2") == "1")
				{
					junbimulbcmy = true;
				}
				else
				{
					file = "weektable3a";
				}
			}
			catch
			{
			}
			string progress_text = "주간학습";
			if (this.savefilename_many == "")
			{
				// The default save name is set only when savefilename_many is empty. For example,
				// syear "3" and aban "2" give "주간학습_3학년_2반_" followed by the gigan text.
				this.savefilenameonly = string.Concat(new string[]
				{
					"주간학습_",
					syear,
					"학년_",
					aban,
					"반_",
					gigan
				});
			}
			this.progressBar1.Value = 0;
			this.panel_progress.Visible = true;
			// The progress line shows this week's position in a batch, taken from week_now and
			// week_all, for example "(2/5)".
			progress_text = string.Concat(new string[]
			{
				"《 ",
				progress_text,
				" 》양식3을 작성하고 있습니다. (",
				this.week_now.ToString(),
				"/",
				this.week_all.ToString(),
				")"
			});
			if (graphics != null)
			{
				graphics.DrawString(progress_text, this.Font, Brushes.Black, 5f, 8f);
			}
			if (syear == "")
			{
				// An empty grade falls back to the login grade stored in usd.ini under dbpath.
				syear = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "ayear");
			}
			string bsj = inicls.IniControl.getIni(".\\smm.ini", "jugan", "bsj");
			string file_abs = "hdb\\" + file;
			// If the working template is missing from hdb, it is restored from the hdb2 copy, so
			// the later copy into bin2 always has a source.
			if (!File.Exists(Path.GetFullPath(file_abs)))
			{
				File.Copy("hdb2\\" + file, file_abs, true);
			}
			string[] yuils = new string[]
			{
				"월",
				"화",
				"수",
				"목",
				"금"
			};
			// In six-day mode Saturday is added and gigan is kept as passed in. In five-day mode
			// gigan is rebuilt by fix_gigan from weekt using year_table.
			if (inicls.IniControl.getIni(".\\weektable.ini", "weektable", "toyoil") == "6")
			{
				yuils = new string[]
				{
					"월",
					"화",
					"수",
					"목",
					"금",
					"토"
				};
			}
			else
			{
				gigan = this.fix_gigan(gigan, weekt, Conny);
			}
			// list_adate and list_ailsu get one entry per weekday. Each of the six per-day list
			// arrays below is indexed by weekday slot (0 for Monday). The first pass fills gnos,
			// subjl and sanos, and the second pass appends one entry per lesson to pages, undrs,
			// chasis and adjs.
			List<string> list_adate = new List<string>();
			List<string> list_ailsu = new List<string>();
			List<string> gno1 = new List<string>();
			List<string> gno2 = new List<string>();
			List<string> gno3 = new List<string>();
			List<string> gno4 = new List<string>();
			List<string> gno5 = new List<string>();
			List<string> gno6 = new List<string>();
			List<string>[] gnos = new List<string>[]
			{
				gno1,
				gno2,
				gno3,
				gno4,
				gno5,
				gno6
			};
			List<string> subj1 = new List<string>();
			List<string> subj2 = new List<string>();
			List<string> subj3 = new List<string>();
			List<string> subj4 = new List<string>();
			List<string> subj5 = new List<string>();
			List<string> subj6 = new List<string>();
			List<string>[] subjl = new List<string>[]
			{
				subj1,
				subj2,
				subj3,
				subj4,
				subj5,
				subj6
			};
			List<string> sano1 = new List<string>();
			List<string> sano2 = new List<string>();
			List<string> sano3 = new List<string>();
			List<string> sano4 = new List<string>();
			List<string> sano5 = new List<string>();
			List<string> sano6 = new List<string>();
			List<string>[] sanos = new List<string>[]
			{
				sano1,
				sano2,
				sano3,
				sano4,
				sano5,
				sano6
			};
			List<string> page1 = new List<string>();
			List<string> page2 = new List<string>();
			List<string> page3 = new List<string>();
			List<string> page4 = new List<string>();
			List<string> page5 = new List<string>();
			List<string> page6 = new List<string>();
			List<string>[] pages = new List<string>[]
			{
				page1,
				page2,
				page3,
				page4,
				page5,
				page6
			};
			List<string> undr1 = new List<string>();
			List<string> undr2 = new List<string>();
			List<string> undr3 = new List<string>();
			List<string> undr4 = new List<string>();
			List<string> undr5 = new List<string>();
			List<string> undr6 = new List<string>();
			List<string>[] undrs = new List<string>[]
			{
				undr1,
				undr2,
				undr3,
				undr4,
				undr5,
				undr6
			};
			List<string> chasi1 = new List<string>();
			List<string> chasi2 = new List<string>();
			List<string> chasi3 = new List<string>();
			List<string> chasi4 = new List<string>();
			List<string> chasi5 = new List<string>();
			List<string> chasi6 = new List<string>();
			List<string>[] chasis = new List<string>[]
			{
				chasi1,
				chasi2,
				chasi3,
				chasi4,
				chasi5,
				chasi6
			};
			List<string> adj1 = new List<string>();
			List<string> adj2 = new List<string>();
			List<string> adj3 = new List<string>();
			List<string> adj4 = new List<string>();
			List<string> adj5 = new List<string>();
			List<string> adj6 = new List<string>();
			List<string>[] adjs = new List<string>[]
			{
				adj1,
				adj2,
				adj3,
				adj4,
				adj5,
				adj6
			};
			// Each switch below becomes true only when its ini value is exactly "1". A read that
			// throws leaves the default, except for check5 and viewsungchi, which are not wrapped
			// and can abort the build.
			bool junbimulc = false;
			string bigop = "0";
			bool junbimulscmy = false;
			bool junbimulb = false;
			bool junbimulw = false;
			bool junbimuls = false;
			bool byungjul_view = false;
			bool junbimulcmy = false;
			bool jimdm = false;
			string sungchi_x = "";
			bool hangsa_view = true;
			// The initial capacity of 12 only sizes the list. It holds as many distinct subject
			// keys as the week has.
			List<string> subj_keys = new List<string>(12);
			bool flag_hangsa = false;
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
				// jundam_color_nn is a comma list of subject names. Empty items are dropped, so
				// "국,,수," gives 국 and 수. Lessons whose original subject is in this list are shaded
				// later.
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "jundam_color") == "1")
				{
					string[] jundam_subjs = inicls.IniControl.getIni(".\\smm.ini", "jugan", "jundam_color_nn").Split(new char[]
					{
						','
					});
					for (int i = 0; i < jundam_subjs.Length; i++)
					{
						string jundam_subj = jundam_subjs[i];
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
					flag_hangsa = true;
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
			if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check5") == "1")
			{
				junbimulc = true;
			}
			try
			{
				// "error" from the ini reader is treated as "0". Values "1" and "2" later put the
				// stjun text before or after the unit text.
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
				// Any value other than "1" turns the event line off. A failed read keeps it on.
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "viewhangsa") != "1")
				{
					hangsa_view = false;
				}
			}
			catch
			{
			}
			// sungchi_x is empty when achievement text is not shown. It is "1" when it is shown,
			// and "2" when sungchicode is also set; this mode is passed to get_sungchi_view.
			if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "viewsungchi") == "1")
			{
				sungchi_x = "1";
				if (inicls.IniControl.getIni(".\\printhml.ini", "set", "sungchicode") == "1")
				{
					sungchi_x = "2";
				}
			}
			// hangsa_jujaeyonghap_setting runs against the subject database only when the
			// combined-lesson shading (jujaetong) is on.
			if (byungjul_view)
			{
				gsg.hangsa_jujaeyonghap_setting(Connsj);
			}
			// Only the first row's st2 is read for each u1 value. st2_2 is the ano boundary that
			// splits year_table between the two terms, and st2_1 is the huno boundary for the
			// event table.
			OleDbCommand comd = new OleDbCommand("Select st2 From time_table Where u1 = '2'", Conny);
			OleDbDataReader odr = comd.ExecuteReader();
			odr.Read();
			string st2_2 = odr[0].ToString();
			odr.Close();
			OleDbCommand comd2 = new OleDbCommand("Select st2 From time_table Where u1 = '1'", Conny);
			odr = comd2.ExecuteReader();
			odr.Read();
			string st2_1 = odr[0].ToString();
			odr.Close();
			// The boundary value is concatenated into the SQL, not passed as a parameter. The
			// first term takes ano below it, the second takes ano at or above it. An empty
			// boundary does not split the terms.
			string sselect = " and ano < " + st2_2;
			if (hakgi == "2")
			{
				sselect = " and ano >= " + st2_2;
			}
			if (st2_2 == "")
			{
				sselect = "";
			}
			for (int j = 0; j < yuils.Length; j++)
			{
				string yuil = yuils[j];
				// One query runs per weekday name within the week, and it is restricted to this
				// term's ano range by sselect.
				OleDbCommand comd3 = new OleDbCommand("Select adate, ailsu From year_table Where aweekt = ? and aday = ?" + sselect + " order by ano", Conny);
				comd3.Parameters.AddWithValue("?", weekt);
				comd3.Parameters.AddWithValue("?", yuil);
				odr = comd3.ExecuteReader();
				// Only the first date found for a weekday is kept. A day with no rows gets "" in
				// both lists, so list_adate and list_ailsu always line up with the day array.
				if (odr.HasRows)
				{
					odr.Read();
					list_adate.Add(odr[0].ToString());
					list_ailsu.Add(odr[1].ToString());
				}
				else
				{
					list_adate.Add("");
					list_ailsu.Add("");
				}
				odr.Close();
			}
			// This loop covers every collected day, so in six-day mode Saturday is included. A day
			// whose date is "" queries adate = "" and usually adds nothing.
			for (int k = 0; k < list_adate.Count; k++)
			{
				// Only ailsu 1, 5, 4 and 11 are read. Rows with an empty subject are skipped entirely,
				// which keeps gnos, subjl and sanos the same length for each day.
				OleDbCommand comd4 = new OleDbCommand("Select anow, asubj, ailsu From year_table Where adate = ? and ailsu in ('1', '5', '4', '11')" + sselect + " order by ano", Conny);
				comd4.Parameters.AddWithValue("?", list_adate[k]);
				odr = comd4.ExecuteReader();
				while (odr.Read())
				{
					string sasubj = odr[1].ToString();
					string sano = odr[2].ToString();
					if (sasubj != "")
					{
						gnos[k].Add(odr[0].ToString());
						subjl[k].Add(sasubj);
						sanos[k].Add(sano);
						// subj_keys collects each subject key once, in first-seen order. It is later
						// reordered by sort_list_own2.
						if (!subj_keys.Contains(this.subj_groupname(sasubj)))
						{
							subj_keys.Add(this.subj_groupname(sasubj));
						}
					}
				}
				odr.Close();
			}
			bool yunchasi_simpleview = false;
			if (inicls.IniControl.getIni(".\\printhml.ini", "set", "yunchasifix") == "1")
			{
				yunchasi_simpleview = true;
			}
			List<string>[] yunchasi_table = null;
			if (yunchasi_simpleview)
			{
				// subjnames becomes a comma list of distinct subjects with no trailing comma. For
				// example, subjects 국, 수, 국 give "국,수".
				string subjnames = "";
				List<string> list_dist = new List<string>();
				for (int l = 0; l < subjl.Length; l++)
				{
					foreach (string asubj in subjl[l])
					{
						string sj = this.fixsj_subj(asubj);
						if (sj != "" && !list_dist.Contains(sj))
						{
							list_dist.Add(sj);
							subjnames = subjnames + sj + ",";
						}
					}
				}
				// The distinct subject list goes to get_yunchasiset once. The returned table is
				// then passed to every get_yunchasi_conv call, so the subject database is not
				// queried again for each lesson.
				yunchasi_table = new simple_hy.Form1(1).get_yunchasiset(subjnames.TrimEnd(new char[]
				{
					','
				}), Connsj);
			}
			// The day loop runs over yuils.Length, not over the six day lists, so the Saturday
			// slot is filled only in six-day mode.
			for (int m = 0; m < yuils.Length; m++)
			{
				for (int n = 0; n < subjl[m].Count; n++)
				{
					bool havesay = false;
					// Rows with ailsu "4" are read from the fixed table 행. Every other lesson is
					// read from a table whose name is the fixsj_subj group name, concatenated into
					// the SQL.
					if (sanos[m][n] == "4")
					{
						// Column positions used below: 0 sub, 1 nae, 2 subj, 3 sp_t, 4 sil, 5
						// sdan, 6 allnae, 7 sgs, 8 sgt, 9 scs, 10 sct.
						OleDbCommand comd5 = new OleDbCommand("Select sub, nae, subj, sp_t, sil, sdan, allnae, sgs, sgt, scs, sct From 행 Where sgno = ?", Connsj);
						comd5.Parameters.AddWithValue("?", gnos[m][n]);
						odr = comd5.ExecuteReader();
						// Only the first matching row is used; the break leaves the loop. Every
						// hit appends exactly one item to each of pages, undrs, chasis and
						// adjs, so all of them stay index-aligned with gnos and subjl.
						while (odr.Read())
						{
							string value = odr[1].ToString();
							// Conversion uses sdan as the unit, or sub when sdan is empty. It runs
							// only when there is content to convert.
							if (yunchasi_simpleview && value != "")
							{
								string dan = odr[5].ToString();
								if (dan == "")
								{
									dan = odr[0].ToString();
								}
								value = this.get_yunchasi_conv(this.fixsj_subj(odr[2].ToString()), dan, value, yunchasi_table);
							}
							// If the content is empty, the unit name is used. It gets a ◈ prefix
							// unless the unit is shown in its own column (junbimulc).
							if (value == "")
							{
								if (junbimulc)
								{
									value = odr[0].ToString();
								}
								else
								{
									value = "◈" + odr[0].ToString();
								}
							}
							string subj = odr[2].ToString();
							// With bsj "1", lessons of 바, 슬 and 즐 get their subject in
							// parentheses, for example "(바)" followed by the text.
							if (bsj == "1" && (subj == "바" || subj == "슬" || subj == "즐"))
							{
								value = "(" + subj + ")" + value;
							}
							if (junbimulc)
							{
								string dan = odr[5].ToString();
								if (dan == "")
								{
									dan = "◈" + odr[0].ToString();
								}
								// In junbimulc mode the text is built as unit, a space, weekc2, then
								// content. This text is split on 'ノ' when the fields are filled,
								// and both parts are read.
								value = dan + " " + this.weekc2 + value;
							}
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
								value += this.get_sungchi_view(odr[6].ToString(), sungchi_x);
							}
							try
							{
								// sil "2" marks the lesson for shading. The mark joins the day and
								// lesson digits, so day 1 lesson 3 gives "13". Later code tests
								// only whether the mark is empty.
								if (odr[4].ToString() == "2")
								{
									adjs[m].Add(m.ToString() + n.ToString());
								}
								else
								{
									adjs[m].Add("");
								}
							}
							catch
							{
								adjs[m].Add("");
							}
							undrs[m].Add(value);
							// The period cell text is scs and sct joined by a slash, for example
							// "3/20".
							chasis[m].Add(odr[9].ToString() + "/" + odr[10].ToString());
							string sgs = odr[7].ToString().Trim();
							string page;
							// For is_changche subjects the page comes from gg_cyy2 with sgt
							// appended in parentheses, or from gg_cyy when sgt is empty. Other
							// subjects use page_text2, and 바, 슬 and 즐 fall back to
							// fix_basuljul_2string when that result is empty.
							if (this.is_changche(subj))
							{
								if (odr[8].ToString().Trim() != "")
								{
									page = this.gg_cyy2(subj, syear) + "(" + odr[8].ToString().Trim() + ")";
								}
								else
								{
									page = this.gg_cyy(subj, syear);
								}
							}
							else
							{
								page = this.page_text2(sgs, odr[8].ToString().Trim());
								if (page == "" && (subj == "바" || subj == "슬" || subj == "즐"))
								{
									page = this.fix_basuljul_2string(subj);
								}
							}
							pages[m].Add(page);
							havesay = true;
							break;
						}
						odr.Close();
					}
					else
					{
						string grpnm = this.fixsj_subj(subjl[m][n]).Trim();
						if (grpnm != "")
						{
							// Column positions used below: 0 sdan, 1 ssub, 2 scs, 3 sct, 4 sgs, 5
							// sgt, 6 sjun, 7 stjun, 8 sp_i, 9 sp_t, 10 ayoung, 11 sp3. Only the
							// first matching row is used.
							OleDbCommand comd6 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_i, sp_t, ayoung, sp3 From " + grpnm + " Where sgno = ?", Connsj);
							comd6.Parameters.AddWithValue("?", gnos[m][n]);
							odr = comd6.ExecuteReader();
							while (odr.Read())
							{
								string value = odr[1].ToString();
								if (yunchasi_simpleview && value != "")
								{
									value = this.get_yunchasi_conv(grpnm, odr[0].ToString(), value, yunchasi_table);
								}
								// With bsj "1", integrated-subject lessons get their ayoung value
								// in parentheses at the front.
								if (bsj == "1" && (grpnm == "통" || grpnm == "바" || grpnm == "슬" || grpnm == "즐"))
								{
									value = "(" + odr[10].ToString() + ")" + value;
								}
								if (junbimulc)
								{
									string dan = odr[0].ToString();
									// bigop joins stjun to the unit. For example, sdan "3" with
									// stjun "가" gives "가3" for bigop "1" and "3가" for bigop "2".
									// Any other bigop leaves "3".
									if (bigop == "1")
									{
										dan = odr[7].ToString() + dan;
									}
									else if (bigop == "2")
									{
										dan += odr[7].ToString();
									}
									value = dan + " " + this.weekc2 + value;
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
									value += this.get_sungchi_view(odr[11].ToString(), sungchi_x);
								}
								undrs[m].Add(value);
								string sgs = odr[4].ToString().Trim();
								// Subjects whose first character is 창 use ch_an2 for the page
								// text. All others use page_text2.
								if (grpnm[0].ToString() == "창")
								{
									pages[m].Add(this.ch_an2(sgs, odr[5].ToString().Trim()));
								}
								else
								{
									pages[m].Add(this.page_text2(sgs, odr[5].ToString().Trim()));
								}
								chasis[m].Add(odr[2].ToString() + "/" + odr[3].ToString());
								try
								{
									// Any non-empty sp_i marks the lesson, using the same
									// day-and-lesson digits as the 행 branch.
									if (odr[8].ToString() != "")
									{
										adjs[m].Add(m.ToString() + n.ToString());
									}
									else
									{
										adjs[m].Add("");
									}
								}
								catch
								{
									adjs[m].Add("");
								}
								havesay = true;
								break;
							}
							odr.Close();
						}
					}
					// When no row matched or the group name was empty, placeholder entries keep
					// all eight lists aligned. The placeholder text still reaches the table, so
					// the lesson stays visible.
					if (!havesay)
					{
						undrs[m].Add("못찾음");
						pages[m].Add("");
						chasis[m].Add("");
						adjs[m].Add("");
					}
				}
			}
			string hangsa = "";
			if (hangsa_view)
			{
				// The huno boundary is concatenated into the SQL. Term 1 takes huno below st2_1
				// and term 2 takes huno at or above it. Only the listed huha kinds are read.
				string cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huno < " + st2_1 + " and huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
				if (hakgi == "2")
				{
					cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huno >= " + st2_1 + " and huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
				}
				// An empty boundary does not split the terms.
				if (st2_1 == "")
				{
					cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
				}
				OleDbCommand comd7 = new OleDbCommand(cmdText, Connsmmd);
				comd7.Parameters.AddWithValue("?", weekt);
				OleDbDataReader odr2 = comd7.ExecuteReader();
				while (odr2.Read())
				{
					// A row is kept when its huyear text contains the grade text. For example,
					// huyear "3,4" matches syear "3".
					if (odr2[3].ToString().Contains(syear))
					{
						// huha "4" entries get ◈ and a period taken from fix_chasi_p1. huha "6"
						// entries get ◈ with no period. All other kinds get ◉.
						if (odr2[4].ToString() == "4")
						{
							hangsa = string.Concat(new string[]
							{
								hangsa,
								"◈",
								odr2[0].ToString(),
								"(",
								odr2[2].ToString(),
								") ",
								odr2[1].ToString(),
								"(",
								this.fix_chasi_p1(odr2[5].ToString()),
								"교시), "
							});
						}
						else if (odr2[4].ToString() == "6")
						{
							hangsa = string.Concat(new string[]
							{
								hangsa,
								"◈",
								odr2[0].ToString(),
								"(",
								odr2[2].ToString(),
								") ",
								odr2[1].ToString(),
								", "
							});
						}
						else
						{
							hangsa = string.Concat(new string[]
							{
								hangsa,
								"◉",
								odr2[0].ToString(),
								"(",
								odr2[2].ToString(),
								") ",
								odr2[1].ToString(),
								", "
							});
						}
					}
				}
				odr2.Close();
				if (hangsa != "")
				{
					// Each entry ends with ", ". Trimming the space and then the comma removes
					// only the last separator, so "◈A(월) B, ◉C(화) D, " becomes "◈A(월) B, ◉C(화) D".
					hangsa = hangsa.Trim().TrimEnd(new char[]
					{
						','
					});
				}
			}
			List<string> records = new List<string>(14);
			List<int> subj_counts = new List<int>(14);
			// subjlong is the grade's subject order and gives the row order of the table. For
			// grades 1 and 2, tonghap_bookname is inserted before 바생 and 통합 after 즐생. ",A,B" is
			// always appended, so A and B sort last.
			string subjlong = inicls.IniControl.getIni(".\\orid.ini", "subjlong", syear);
			if (syear == "1" || syear == "2")
			{
				subjlong = subjlong.Replace("바생,슬생,즐생", this.tonghap_bookname + ",바생,슬생,즐생,통합");
			}
			subjlong += ",A,B";
			string[] subj_order = subjlong.Split(new char[]
			{
				','
			});
			List<string> subj_order_list = new List<string>(subj_order);
			gsg.sort_list_own2(subj_keys, subj_order);
			for (int i = 0; i < yuils.Length; i++)
			{
				// Only days whose first ailsu is 1, 4, 5 or 11 contribute. A day with no date has
				// "" and is skipped.
				string ailsu = list_ailsu[i];
				if (ailsu == "1" || ailsu == "4" || ailsu == "5" || ailsu == "11")
				{
					for (int j = 0; j < subjl[i].Count; j++)
					{
						string key = this.subj_groupname(subjl[i][j]);
						string sj = this.fix_tohap_subj(key, pages[i][j]);
						// A lesson whose mapped name is not in the subject order is dropped from
						// the table.
						int idx = subj_order_list.IndexOf(sj);
						if (idx >= 0)
						{
							string sgno = this.conv_4sgno(gnos[i][j]);
							// Record fields are 0 order index, 1 subject row name, 2 sgno, 3
							// lesson text, 4 period, 5 page, 6 shading mark and 7 original
							// subject. The order index comes first so that sorting the strings
							// groups lessons by table row.
							string rec = string.Concat(new string[]
							{
								this.conv_2num(idx.ToString()),
								"レ",
								sj,
								"レ",
								sgno,
								"レ",
								undrs[i][j],
								"レ",
								chasis[i][j],
								"レ",
								pages[i][j],
								"レ",
								adjs[i][j],
								"レ",
								subjl[i][j]
							});
							records.Add(rec);
						}
					}
				}
			}
			records.Sort();
			List<string> subj_rows = new List<string>();
			// Because the records are sorted, each subject's lessons are consecutive. subj_rows gets
			// the subjects in table order, and subj_counts gets how many lessons each has.
			for (int i = 0; i < records.Count; i++)
			{
				string sj = records[i].Split(new char[]
				{
					'レ'
				})[1];
				int idx = subj_rows.IndexOf(sj);
				if (idx == -1)
				{
					subj_rows.Add(sj);
					subj_counts.Add(1);
				}
				else
				{
					subj_counts[idx] = subj_counts[idx] + 1;
				}
			}
			string path = "";
			// A set testfile is opened in place with no template copy.
			if (this.testfile != "")
			{
				path = this.testfile;
				this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", this.modulename);
				this.axHwpCtrl1.Open(path);
			}
			else
			{
				// file holds no directory, so fileName equals file and the template is taken from
				// hdb.
				string fileName = Path.GetFileName(file);
				string hdb_dir = "";
				if (fileName == file)
				{
					hdb_dir = "hdb\\";
				}
				string bin_dir = "bin2\\";
				// The template is copied to the first unused name among up to 200 numbered files
				// in bin2, so several documents can be open at once. If all 200 names exist,
				// path is left empty and nothing is opened.
				for (int p = 0; p < 200; p++)
				{
					path = bin_dir + fileName + p.ToString();
					if (!File.Exists(Path.GetFullPath(path)))
					{
						File.Copy(hdb_dir + file, path, true);
						break;
					}
					path = "";
				}
				if (path == "")
				{
					return;
				}
				this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", this.modulename);
				this.axHwpCtrl1.Open(path);
			}
			// Each listed field's line is removed before anything is filled, by moving the cursor
			// to the field and running DeleteLine.
			string[] del_fields = new string[]
			{
				"##2_0000n",
				"##2_0000p",
				"##2_0000c",
				"##2_00p",
				"##j_00",
				"#$g2",
				"#$g2",
				"#$g3",
				"#$g4",
				"#$00",
				"#$01",
				"#$02",
				"#$03",
				"#$04",
				"#$05"
			};
			for (int i = 0; i < del_fields.Length; i++)
			{
				string strField = del_fields[i];
				this.axHwpCtrl1.MoveToField(strField);
				this.axHwpCtrl1.Run("DeleteLine");
			}
			// The style lists below pair the template's field names with weekset, fontset and
			// fontsize entries. Font and size changes are applied only where the user's value
			// differs from the default in weektableini.ini.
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
				bool keep_align = true;
				bookmark_title.Add("##02");
				bookmark_head.Add("0_0");
				bookmark_head.Add("##2_0n");
				bookmark_head.Add("##2_0c");
				bookmark_head.Add("##2_0p");
				bookmark_head.Add("##2_0j");
				// Row heads #$00 to #$12 cover 13 subject rows. #$0s1 is always added, and #$0s2
				// to #$0s5 follow the switches for supplies, home letter, performance and jimdm.
				for (int i = 0; i <= 12; i++)
				{
					bookmark_rowhead.Add("#$" + this.conv_2num(i.ToString()));
				}
				bookmark_rowhead.Add("#$0s1");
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
				// Lesson fields are listed for 13 subjects with two lesson rows each. The c fields
				// also go into bookmark_chasi so that the size step can treat them apart from the
				// content text.
				for (int i = 0; i < 13; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						string fd = "##2_" + this.conv_2num(i.ToString()) + this.conv_2num(j.ToString());
						bookmark_nae.Add(fd + "n");
						bookmark_nae.Add(fd + "c");
						bookmark_chasi.Add(fd + "c");
						bookmark_page.Add(fd + "p");
					}
				}
				bookmark_info.Add("##10");
				bookmark_info.Add("##11");
				for (int i = 0; i < 11; i++)
				{
					bookmark_junbi.Add("##j_" + this.conv_2num(i.ToString()));
				}
				bookmark_nae.Add("#$g1");
				bookmark_g2.Add("#$g2");
				bookmark_g3.Add("#$g3");
				bookmark_g4.Add("#$g4");
				// The group order matches the style lists built below. def_font_list/my_font_list take weekset
				// items 3 to 7, then 7 and 8 again, then four font entries: 5+2+4 = 11 entries,
				// one for each group.
				List<string>[] bookmarksum = new List<string>[]
				{
					bookmark_title,
					bookmark_head,
					bookmark_rowhead,
					bookmark_subj,
					bookmark_nae,
					bookmark_page,
					bookmark_info,
					bookmark_junbi,
					bookmark_g2,
					bookmark_g3,
					bookmark_g4
				};
				List<string> def_font_list = new List<string>(20);
				List<string> my_font_list = new List<string>(20);
				List<string> def_size_list = new List<string>(20);
				List<string> my_size_list = new List<string>(20);
				string[] def_set = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "weekset").Split(new char[]
				{
					'ロ'
				});
				string[] my_set;
				if (yangsicmy)
				{
					my_set = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split(new char[]
					{
						'ロ'
					});
				}
				else
				{
					my_set = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split(new char[]
					{
						'ロ'
					});
				}
				// Restyling needs at least 13 weekset parts in both the default and user settings.
				// "Justify" in part 12 turns on justified content cells.
				if (def_set.Length >= 13 && my_set.Length >= 13)
				{
					if (my_set[12] == "Justify")
					{
						keep_align = false;
					}
					for (int i = 3; i <= 7; i++)
					{
						def_font_list.Add(def_set[i]);
						my_font_list.Add(my_set[i]);
					}
					def_font_list.Add(def_set[7]);
					my_font_list.Add(my_set[7]);
					def_font_list.Add(def_set[8]);
					my_font_list.Add(my_set[8]);
					string[] def_fonts = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontset").Split(new char[]
					{
						'ロ'
					});
					string[] my_fonts;
					if (yangsicmy)
					{
						my_fonts = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontset").Split(new char[]
						{
							'ロ'
						});
					}
					else
					{
						my_fonts = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontset").Split(new char[]
						{
							'ロ'
						});
					}
					// A fontset with fewer than 4 parts is replaced by four copies of weekset part
					// 7.
					if (def_fonts.Length < 4)
					{
						def_fonts = new string[]
						{
							def_set[7],
							def_set[7],
							def_set[7],
							def_set[7]
						};
					}
					if (my_fonts.Length < 4)
					{
						my_fonts = new string[]
						{
							my_set[7],
							my_set[7],
							my_set[7],
							my_set[7]
						};
					}
					for (int i = 0; i < def_fonts.Length; i++)
					{
						def_font_list.Add(def_fonts[i]);
						my_font_list.Add(my_fonts[i]);
					}
					// weekset parts 9, 10 and 11 set the back colour of the head, row-head and
					// subject groups. A colour is applied only when it differs from the default,
					// and a value that does not parse is skipped for that field.
					int[] color_idx = new int[]
					{
						9,
						10,
						11
					};
					int[] color_groups = new int[]
					{
						1,
						2,
						3
					};
					for (int i = 0; i < color_idx.Length; i++)
					{
						if (def_set[color_idx[i]] != my_set[color_idx[i]])
						{
							foreach (string fd in bookmarksum[color_groups[i]])
							{
								try
								{
									this.set_field_backcolor(fd, int.Parse(my_set[color_idx[i]]), this.axHwpCtrl1);
								}
								catch
								{
								}
							}
						}
					}
					string[] def_sizes = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontsize").Split(new char[]
					{
						'ロ'
					});
					string[] my_sizes;
					if (yangsicmy)
					{
						my_sizes = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontsize").Split(new char[]
						{
							'ロ'
						});
					}
					else
					{
						my_sizes = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontsize").Split(new char[]
						{
							'ロ'
						});
					}
					// A fontsize with fewer than 11 parts is replaced by the fixed 11 sizes, one
					// for each group.
					if (def_sizes.Length < 11)
					{
						def_sizes = new string[]
						{
							"28",
							"10",
							"10",
							"9",
							"8",
							"7",
							"10",
							"8",
							"8",
							"8",
							"8"
						};
					}
					if (my_sizes.Length < 11)
					{
						my_sizes = new string[]
						{
							"28",
							"10",
							"10",
							"9",
							"8",
							"7",
							"10",
							"8",
							"8",
							"8",
							"8"
						};
					}
					for (int i = 0; i < def_sizes.Length; i++)
					{
						def_size_list.Add(def_sizes[i]);
						my_size_list.Add(my_sizes[i]);
					}
					int count = bookmarksum.Length;
					// Fonts and sizes are applied only when both lists have exactly 11 entries. A
					// fontset with more than 4 parts makes the font list longer, so this whole
					// step is skipped.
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
										if (this.axHwpCtrl1.FieldExist(fd))
										{
											this.set_fieldsell_font(fd, my_font_list[i], 0, false, false, false, this.axHwpCtrl1);
										}
									}
								}
								// In the content group every field is justified except the period
								// fields ending in "c".
								if (i == 4 && !keep_align)
								{
									foreach (string fd in bookmarksum[i])
									{
										if (fd != "")
										{
											if (!(fd[fd.Length - 1].ToString() == "c") && this.axHwpCtrl1.MoveToField(fd))
											{
												this.axHwpCtrl1.Run("ParagraphShapeAlignJustify");
											}
										}
									}
								}
								try
								{
									if (def_size_list[i] != my_size_list[i])
									{
										foreach (string fd in bookmarksum[i])
										{
											if (fd != "")
											{
												// Period fields in the content group take the size
												// of the following page group. Sizes have "00"
												// appended before parsing, so "9" becomes 900.
												if (i == 4 && bookmark_chasi.Contains(fd))
												{
													this.set_fieldsell_fontsize(fd, int.Parse(my_size_list[i + 1] + "00"), false, this.axHwpCtrl1);
												}
												else
												{
													this.set_fieldsell_fontsize(fd, int.Parse(my_size_list[i] + "00"), false, this.axHwpCtrl1);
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
			// The unit column is made by blocking from the ##2_0n head down 26 cells, splitting
			// the block into two columns and narrowing the left one by 18 resize steps. The heads
			// are then renamed ##2_0nd and ##2_0n.
			if (junbimulc && this.axHwpCtrl1.MoveToField("##2_0n"))
			{
				this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
				for (int i = 0; i < 26; i++)
				{
					this.axHwpCtrl1.Run("TableLowerCell");
				}
				this.seperate_col(2, this.axHwpCtrl1);
				this.axHwpCtrl1.MoveToField("##2_0n");
				this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
				for (int i = 0; i < 26; i++)
				{
					this.axHwpCtrl1.Run("TableLowerCell");
				}
				for (int i = 0; i < 18; i++)
				{
					this.axHwpCtrl1.Run("TableResizeCellLeft");
				}
				this.axHwpCtrl1.MoveToField("##2_0n");
				string fd = "##2_0nd";
				this.axHwpCtrl1.SetCurFieldName(fd);
				this.axHwpCtrl1.PutFieldText(fd, "단 원");
				this.axHwpCtrl1.Run("TableRightCell");
				fd = "##2_0n";
				this.axHwpCtrl1.SetCurFieldName(fd);
				this.axHwpCtrl1.PutFieldText(fd, "학 습 내 용");
			}
			// haa and haa1 are rebuilt on every call. haa1 starts with the head field and gets
			// extra rows, such as the supplies row and the event line. Both lists get every lesson
			// content field, and the height fit below walks them.
			this.haa1.Clear();
			this.haa.Clear();
			this.haa1.Add("0_0");
			string[] my_weekset;
			if (yangsicmy)
			{
				my_weekset = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split(new char[]
				{
					'ロ'
				});
			}
			else
			{
				my_weekset = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split(new char[]
				{
					'ロ'
				});
			}
			if (hederyn)
			{
				// weekset part 0 is the title text. Part 1 "1" puts the user's wbg picture behind
				// ##00, and a part 2 other than "0" puts imd\wbg plus that number behind ##02.
				// Missing parts are caught and skipped.
				if (my_weekset.Length >= 1)
				{
					this.axHwpCtrl1.PutFieldText("##02", my_weekset[0]);
				}
				try
				{
					string filename = "";
					if (my_weekset[1] == "1")
					{
						filename = inicls.IniControl.getIni(".\\usd.ini", "login", "user") + "\\wbg";
						this.axHwpCtrl1.MoveToField("##00");
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.InsertBackgroundPicture("SelectedCell", filename);
					}
					if (my_weekset[2] != "0")
					{
						filename = "imd\\wbg" + my_weekset[2];
						this.axHwpCtrl1.MoveToField("##02");
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.InsertBackgroundPicture("SelectedCell", filename);
					}
				}
				catch
				{
				}
			}
			if (junbimulcmy)
			{
				if (hederyn)
				{
					string[] gul_def = new string[]
					{
						"담 임",
						"부 장",
						"교 감",
						"교 장"
					};
					// gul_set starts equal to the defaults and is replaced by the gul setting
					// split on 'ロ' when one exists. gulm sets how many approval boxes are shown;
					// it defaults to 4, and an unparsable value keeps 4.
					string[] gul_set = new string[]
					{
						"담 임",
						"부 장",
						"교 감",
						"교 장"
					};
					string gul_ini = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "gul");
					if (gul_ini != "error")
					{
						gul_set = gul_ini.Split(new char[]
						{
							'ロ'
						});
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
					for (int i = 0; i < maxgul; i++)
					{
						if (gul_def[i] != gul_set[i])
						{
							gul_changed = true;
							break;
						}
					}
					// The titles are written only when one of the first maxgul of them differs from
					// the default set.
					if (gul_changed)
					{
						for (int i = 0; i < maxgul; i++)
						{
							this.axHwpCtrl1.PutFieldText("##g" + i.ToString(), gul_set[i]);
						}
					}
					// With 3 boxes the ##g3 line is deleted, and with 2 boxes the ##g2 and ##g3
					// lines are deleted. Neighbouring cells are then merged and the widths evened
					// out.
					if (maxgul < 4)
					{
						if (maxgul == 3)
						{
							this.axHwpCtrl1.MoveToField("##g3");
							this.axHwpCtrl1.Run("DeleteLine");
						}
						else if (maxgul == 2)
						{
							this.axHwpCtrl1.MoveToField("##g2");
							this.axHwpCtrl1.Run("DeleteLine");
							this.axHwpCtrl1.MoveToField("##g3");
							this.axHwpCtrl1.Run("DeleteLine");
						}
					}
					if (maxgul != 4)
					{
						if (maxgul == 2)
						{
							this.axHwpCtrl1.MoveToField("##g1");
							this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.Run("TableMergeCell");
							this.axHwpCtrl1.MoveToField("##gg1");
							this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.Run("TableMergeCell");
						}
						else if (maxgul == 3)
						{
							this.axHwpCtrl1.MoveToField("##g2");
							this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.Run("TableMergeCell");
							this.axHwpCtrl1.MoveToField("##gg2");
							this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.Run("TableMergeCell");
						}
						this.axHwpCtrl1.MoveToField("##g1");
						this.axHwpCtrl1.Run("TableCellBlockRow");
						this.axHwpCtrl1.Run("TableDistributeCellWidth");
						this.axHwpCtrl1.MoveToField("##gg1");
						this.axHwpCtrl1.Run("TableCellBlockRow");
						this.axHwpCtrl1.Run("TableDistributeCellWidth");
					}
				}
			}
			else if (this.axHwpCtrl1.MoveToField("##g0"))
			{
				// Without the approval boxes, the object in front of ##g0 is deleted, the heading
				// is left-aligned and ##01 is widened by 22 resize steps.
				this.axHwpCtrl1.Run("SelectCtrlFront");
				this.axHwpCtrl1.Run("Delete");
				this.axHwpCtrl1.MoveToField("##00");
				this.axHwpCtrl1.Run("MoveLeft");
				this.axHwpCtrl1.Run("ParagraphShapeAlignLeft");
				this.axHwpCtrl1.MoveToField("##01");
				this.axHwpCtrl1.Run("TableCellBlock");
				for (int i = 0; i < 22; i++)
				{
					this.axHwpCtrl1.Run("TableResizeRight");
				}
			}
			// ahak2 is preferred when present; when it reads as "error", ahak is used.
			string ahak = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
			if (ahak == "error")
			{
				ahak = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
			}
			if (aban == "")
			{
				aban = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aban");
			}
			// The info line is built from the check6, check6a, check6b and check_name switches.
			// For example, only check6a with syear "3" gives "3학년". An empty result becomes a
			// single space.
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
			this.axHwpCtrl1.PutFieldText("##10", gigan);
			this.axHwpCtrl1.PutFieldText("##11", ntxt);
			List<string> junbi_hang = new List<string>();
			List<string> junbi_nae = new List<string>();
			List<string> junbi_bang = new List<string>();
			// Supplies rows for this week and term are read in yuil order. wk is passed as an
			// integer here.
			OleDbCommand comd8 = new OleDbCommand("Select naeyoung, hang, bang From junbimul where aweekt= ? and hakgi = ? order by yuil", Conny);
			comd8.Parameters.AddWithValue("?", wk);
			comd8.Parameters.AddWithValue("?", hakgi);
			odr = comd8.ExecuteReader();
			// The supply lists are read in weekday order. junbi_bang is indexed by day below; a day
			// without a row gets an empty cell.
			while (odr.Read())
			{
				junbi_nae.Add(odr[0].ToString());
				junbi_hang.Add(odr[1].ToString());
				junbi_bang.Add(odr[2].ToString());
			}
			odr.Close();
			string macroField = "#$0s2";
			// When the supplies row is on, #$g2 is split into one column per weekday over two
			// rows. The upper cells are named ##b_y0 and onward and get the day names, and the
			// lower cells are named ##b_0 and onward and get junbi_bang by day index. When the row
			// is off, it is deleted.
			if (this.axHwpCtrl1.FieldExist(macroField))
			{
				if (junbimulb)
				{
					this.axHwpCtrl1.MoveToField("#$g2");
					this.seperate_col_row(yuils.Length, 2, this.axHwpCtrl1);
					this.axHwpCtrl1.MoveToField(macroField);
					for (int i = 0; i < yuils.Length; i++)
					{
						this.axHwpCtrl1.Run("TableRightCell");
						string fd = "##b_y" + i.ToString();
						this.axHwpCtrl1.SetCurFieldName(fd);
						this.axHwpCtrl1.PutFieldText(fd, yuils[i] + "요일");
					}
					this.axHwpCtrl1.MoveToField("##b_y0");
					this.axHwpCtrl1.Run("TableLowerCell");
					for (int i = 0; i < yuils.Length; i++)
					{
						if (i != 0)
						{
							this.axHwpCtrl1.Run("TableRightCell");
						}
						string fd = "##b_" + i.ToString();
						this.axHwpCtrl1.SetCurFieldName(fd);
						this.axHwpCtrl1.PutFieldText(fd, i < junbi_bang.Count ? junbi_bang[i] : "");
					}
					this.haa1.Add("##b_0");
				}
				else
				{
					this.axHwpCtrl1.MoveToField(macroField);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableDeleteRow");
				}
			}
			macroField = "#$0s3";
			if (this.axHwpCtrl1.FieldExist(macroField))
			{
				if (junbimulw)
				{
					// The home-letter text fills #$g3 only when it is not empty. The row is still
					// kept and joins both fitting lists.
					string gajungtongsin = this.get_gajungtongsin(hakgi, weekt, Conny);
					if (gajungtongsin != "")
					{
						this.axHwpCtrl1.PutFieldText("#$g3", gajungtongsin);
					}
					this.haa.Add(macroField);
					this.haa1.Add(macroField);
				}
				else
				{
					this.axHwpCtrl1.MoveToField(macroField);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableDeleteRow");
				}
			}
			macroField = "#$0s4";
			if (this.axHwpCtrl1.FieldExist(macroField))
			{
				if (junbimuls)
				{
					string suhnae = "";
					List<string> suh_list = new List<string>();
					suh_list = gsg.suh_nae(weekt, dbpath);
					// The performance text is shaped by get_suhnae2 for the font size of #$g4.
					// Empty text deletes the row instead of leaving it blank.
					int fieldfont_size = this.get_fieldfont_size("#$g4", this.axHwpCtrl1);
					suhnae = this.get_suhnae2(suh_list, fieldfont_size);
					if (suhnae != "")
					{
						this.axHwpCtrl1.MoveToField(macroField);
						this.axHwpCtrl1.Run("TableRightCell");
						string fd = macroField + "1";
						this.axHwpCtrl1.SetCurFieldName(fd);
						this.axHwpCtrl1.PutFieldText(fd, suhnae);
						this.haa1.Add(macroField);
					}
					else
					{
						this.axHwpCtrl1.MoveToField(macroField);
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.Run("TableDeleteRow");
					}
				}
				else
				{
					this.axHwpCtrl1.MoveToField(macroField);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableDeleteRow");
				}
			}
			this.set_sisu_table(jimdm, syear, hederyn, hakgi, gsg, weekt, dbpath, Conny);
			int rec_idx = 0;
			macroField = "#$";
			for (int i = 0; i < subj_counts.Count; i++)
			{
				string sno = this.conv_2num(i.ToString());
				// Each subject row's head #$ plus its index gets the name from
				// conv_hakja_subjname, in sorted record order.
				this.axHwpCtrl1.PutFieldText(macroField + sno, this.conv_hakja_subjname(subj_rows[i], syear, 9));
				int lesson_count = subj_counts[i];
				if (lesson_count >= 2)
				{
					// The style lists name two lesson rows per subject, 00 and 01. With two or
					// more lessons, the second row's fields are renamed "@#$345" so that the
					// naming loop below can assign the 01 names itself.
					string first_n = "##2_" + sno + "00n";
					string row2_fd = "##2_" + sno + "01";
					this.axHwpCtrl1.RenameField(row2_fd, "@#$345");
					this.axHwpCtrl1.RenameField(row2_fd + "n", "@#$345");
					this.axHwpCtrl1.RenameField(row2_fd + "c", "@#$345");
					this.axHwpCtrl1.RenameField(row2_fd + "p", "@#$345");
					// For more than two lessons, the row is split after moving past the n, c and p
					// cells (and the nd cell in junbimulc mode).
					if (lesson_count > 2)
					{
						this.axHwpCtrl1.MoveToField(first_n);
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.Run("TableRightCell");
						this.axHwpCtrl1.Run("TableRightCell");
						if (junbimulc)
						{
							this.axHwpCtrl1.Run("TableRightCell");
						}
						// The row is split into lesson_count - 1 rows; for example, 4 lessons
						// split it into 3.
						this.seperate_row(lesson_count - 1);
					}
					this.axHwpCtrl1.MoveToField(first_n);
					// Each lesson row gets fields named with the subject index and the lesson
					// index, e.g. ##2_0301n for the second lesson of the fourth subject. There are
					// also c and p fields, and an nd field in junbimulc mode.
					for (int j = 0; j < lesson_count; j++)
					{
						string fd = "##2_" + sno + this.conv_2num(j.ToString());
						if (j != 0)
						{
							if (junbimulc)
							{
								this.axHwpCtrl1.Run("TableLowerCell");
								this.axHwpCtrl1.SetCurFieldName(fd + "nd");
								this.axHwpCtrl1.Run("TableRightCell");
								this.axHwpCtrl1.SetCurFieldName(fd + "n");
							}
							else
							{
								this.axHwpCtrl1.Run("TableLowerCell");
								this.axHwpCtrl1.SetCurFieldName(fd + "n");
							}
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.SetCurFieldName(fd + "c");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.SetCurFieldName(fd + "p");
							if (junbimulc)
							{
								this.axHwpCtrl1.MoveToField(fd + "nd");
							}
							else
							{
								this.axHwpCtrl1.MoveToField(fd + "n");
							}
						}
						else if (junbimulc)
						{
							this.axHwpCtrl1.SetCurFieldName(fd + "nd");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.SetCurFieldName(fd + "n");
							this.axHwpCtrl1.MoveToField(fd + "nd");
						}
					}
				}
				else if (lesson_count == 1)
				{
					// For a single lesson the two template rows are merged cell by cell for n, c
					// and p, and for nd in unit-column mode. The merged cells keep the 00 names.
					string fd = "##2_" + sno + "00n";
					this.axHwpCtrl1.MoveToField(fd);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableLowerCell");
					this.axHwpCtrl1.Run("TableMergeCell");
					if (junbimulc)
					{
						this.axHwpCtrl1.MoveToField(fd);
						this.axHwpCtrl1.SetCurFieldName(fd + "d");
						this.axHwpCtrl1.Run("TableRightCell");
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.Run("TableLowerCell");
						this.axHwpCtrl1.Run("TableMergeCell");
						this.axHwpCtrl1.MoveToField(fd + "d");
						this.axHwpCtrl1.Run("TableRightCell");
						this.axHwpCtrl1.SetCurFieldName(fd);
					}
					fd = "##2_" + sno + "00c";
					this.axHwpCtrl1.MoveToField(fd);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableLowerCell");
					this.axHwpCtrl1.Run("TableMergeCell");
					fd = "##2_" + sno + "00p";
					this.axHwpCtrl1.MoveToField(fd);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableLowerCell");
					this.axHwpCtrl1.Run("TableMergeCell");
				}
				// rec_idx walks the sorted records in step. This works because the counts in subj_counts
				// add up to records.Count.
				for (int j = 0; j < subj_counts[i]; j++)
				{
					string fd = "##2_" + sno + this.conv_2num(j.ToString());
					string[] rec_items = records[rec_idx].Split(new char[]
					{
						'レ'
					});
					if (junbimulc)
					{
						string[] dan_nae = new string[2];
						// In junbimulc mode the text is split on 'ノ'. Part 0 goes to the unit cell
						// and part 1 to the content cell. If part 1 is empty or missing (the
						// 못찾음 text has no 'ノ'), the content cell falls back to the unit without ◈.
						string[] nae_split = rec_items[3].Split(new char[]
						{
							'ノ'
						});
						dan_nae[0] = nae_split[0].Trim();
						if (nae_split.Length > 1 && nae_split[1] != "")
						{
							dan_nae[1] = this.weekc + nae_split[1].Trim();
						}
						else
						{
							dan_nae[1] = this.weekc + nae_split[0].Trim().TrimStart(new char[]
							{
								'◈'
							});
						}
						this.axHwpCtrl1.PutFieldText(fd + "nd", dan_nae[0]);
						this.axHwpCtrl1.MoveToField(fd + "nd");
						this.axHwpCtrl1.Run("TableRightCell");
						string nfield = fd + "n";
						this.axHwpCtrl1.SetCurFieldName(nfield);
						this.axHwpCtrl1.PutFieldText(nfield, dan_nae[1]);
					}
					else
					{
						this.axHwpCtrl1.PutFieldText(fd + "n", rec_items[3]);
					}
					// Period and page go to the c and p fields. Every content field joins both haa
					// and haa1 for height fitting.
					this.axHwpCtrl1.PutFieldText(fd + "c", rec_items[4]);
					this.axHwpCtrl1.PutFieldText(fd + "p", rec_items[5]);
					rec_idx++;
					this.haa.Add(fd + "n");
					this.haa1.Add(fd + "n");
					// The three shadings are applied in turn to the content cell, and to the unit
					// cell in unit-column mode. They cover combined lessons (a non-empty mark),
					// listed subjects (13368830) and event lessons (LightCyan, via
					// is_hangsa_by_sgno on sgno). When several apply, the last one set stays.
					if (byungjul_view && rec_items[6] != "")
					{
						string fieldName = fd + "n";
						if (this.axHwpCtrl1.MoveToField(fieldName))
						{
							this.set_field_backcolor("", Color.PeachPuff, 0, this.axHwpCtrl1);
						}
						if (junbimulc)
						{
							fieldName = fd + "nd";
							if (this.axHwpCtrl1.MoveToField(fieldName))
							{
								this.set_field_backcolor("", Color.PeachPuff, 0, this.axHwpCtrl1);
							}
						}
					}
					if (jundam_color_arr.Count > 0 && jundam_color_arr.Contains(rec_items[7]))
					{
						string fieldName = fd + "n";
						if (this.axHwpCtrl1.MoveToField(fieldName))
						{
							this.set_field_backcolor("", 13368830, 0, this.axHwpCtrl1);
						}
						if (junbimulc)
						{
							fieldName = fd + "nd";
							if (this.axHwpCtrl1.MoveToField(fieldName))
							{
								this.set_field_backcolor("", 13368830, 0, this.axHwpCtrl1);
							}
						}
					}
					if (flag_hangsa && this.is_hangsa_by_sgno(rec_items[2], Connsj))
					{
						string fieldName = fd + "n";
						if (this.axHwpCtrl1.MoveToField(fieldName))
						{
							this.set_field_backcolor("", Color.LightCyan, 0, this.axHwpCtrl1);
						}
						if (junbimulc)
						{
							fieldName = fd + "nd";
							if (this.axHwpCtrl1.MoveToField(fieldName))
							{
								this.set_field_backcolor("", Color.LightCyan, 0, this.axHwpCtrl1);
							}
						}
					}
				}
			}
			if (subj_counts.Count < 13)
			{
				// Unused subject rows are deleted from the first unused index up to 12. For
				// example, 9 subjects delete rows #$09 to #$12.
				for (int i = subj_counts.Count; i < 13; i++)
				{
					this.axHwpCtrl1.MoveToField(macroField + this.conv_2num(i.ToString()));
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableDeleteRow");
				}
			}
			// An empty event text deletes the #$g1 row. Otherwise the text is written and the row
			// joins haa1.
			if (hangsa == "")
			{
				this.axHwpCtrl1.MoveToField("#$g1");
				this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
				this.axHwpCtrl1.Run("TableDeleteRow");
			}
			else
			{
				this.axHwpCtrl1.PutFieldText("#$g1", hangsa);
				this.haa1.Add("#$g1");
			}
			if (adjust_height)
			{
				int pageCount = this.axHwpCtrl1.PageCount;
				// Fitting runs only while the document is one page. Each pass grows every listed
				// cell by one step. If a step adds a page, the cells grown so far are shrunk in
				// reverse order. Once four shrinks have each left one page again, all passes stop.
				if (pageCount == 1)
				{
					List<string> grown = new List<string>();
					bool stop_fit = false;
					for (int pass = 0; pass < this.adj_max; pass++)
					{
						// Pass 0 and pass 5 walk haa1, which includes the extra rows. The other
						// passes walk haa, the lesson content only. grown keeps every field from
						// all passes, so one overflow can shrink cells grown in earlier passes.
						List<string> pass_fields = this.haa1;
						if (pass >= 1 && pass != 5)
						{
							pass_fields = this.haa;
						}
						for (int k = 0; k < pass_fields.Count; k++)
						{
							string fd = pass_fields[k];
							grown.Add(fd);
							this.axHwpCtrl1.MoveToField(fd);
							this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
							this.axHwpCtrl1.Run("TableResizeDown");
							if (this.axHwpCtrl1.PageCount != pageCount)
							{
								int shrunk = 0;
								for (int q = grown.Count - 1; q >= 0; q--)
								{
									this.axHwpCtrl1.MoveToField(grown[q]);
									this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
									this.axHwpCtrl1.Run("TableResizeUp");
									if (this.axHwpCtrl1.PageCount == pageCount)
									{
										shrunk++;
										if (shrunk >= 4)
										{
											stop_fit = true;
											break;
										}
									}
								}
								if (stop_fit)
								{
									break;
								}
							}
							// Each grown cell adds a dot to the progress line. graphics is set
							// here because it was created whenever edit_filename is empty.
							if (progress_text != "" && this.edit_filename == "")
							{
								progress_text += ".";
								this.panel_progress.Refresh();
								graphics.DrawString(progress_text, this.Font, Brushes.Black, 5f, 8f);
							}
						}
						if (stop_fit)
						{
							break;
						}
					}
				}
				else
				{
					// A table that already spans several pages gets a bottom margin of 500 and no
					// footer. If it still spans more than one page, the top margin is set to 1000
					// and the header removed. page_margin_edit records that the page setup was
					// changed.
					DHwpAction act = (DHwpAction)this.axHwpCtrl1.CreateAction("PageSetup");
					DHwpParameterSet pset = (DHwpParameterSet)act.CreateSet();
					act.GetDefault(pset);
					pset.SetItem("ApplyTo", 3);
					DHwpParameterSet pagedef = (DHwpParameterSet)pset.CreateItemSet("PageDef", "PageDef");
					pagedef.SetItem("BottomMargin", 500);
					pagedef.SetItem("FooterLen", 0);
					act.Execute(pset);
					if (this.axHwpCtrl1.PageCount > 1)
					{
						pagedef.SetItem("TopMargin", 1000);
						pagedef.SetItem("HeaderLen", 0);
						act.Execute(pset);
					}
					this.page_margin_edit = true;
				}
			}
			if (graphics != null)
			{
				graphics.Dispose();
			}
			// The cursor returns to the title field before saving, and the progress bar is filled
			// before the panel is hidden.
			this.axHwpCtrl1.MoveToField("##02");
			if (savefilename != "")
			{
				this.axHwpCtrl1.SaveAs(savefilename);
			}
			this.progressBar1.Value = this.progressBar1.Maximum;
			this.panel_progress.Visible = false;
			Cursor.Current = Cursors.Default;
		}
	}
}
