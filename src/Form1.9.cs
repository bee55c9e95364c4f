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
		/// <summary>
		/// Builds the weekly plan in layout 3 for one class and week and saves it to savefilename
		/// when that is not empty. It does nothing unless sm_md.mdb exists under dbpath.
		/// </summary>
		public void weektable3(string syear, string aban, string hakgi, string weekt, string gigan, bool adjust_height, string dbpath, string savefilename, bool yangsicmy, OleDbConnection Connsj, OleDbConnection Conny, OleDbConnection Connsmmd)
		{
			if (!File.Exists(dbpath + "sm_md.mdb"))
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			bool flag = this.applyset_yangsic(dbpath, yangsicmy);
			g_siilsu_get.Form1 form = new g_siilsu_get.Form1(1);
			// A weekt that is not an integer throws here, after the wait cursor has already been
			// set.
			int num = int.Parse(weekt);
			if (hakgi == "2")
			{
				// The value -1 means st2num1 has not been read yet, so it is fetched once and
				// reused by later calls. It is read only for the second term.
				if (this.st2num1 == -1)
				{
					this.st2num1 = form.banghak2st1(Connsmmd);
				}
			}
			Graphics graphics = null;
			// The progress text is drawn only when edit_filename is empty. The dot animation in
			// the height-adjust loop checks the same condition before it uses graphics.
			if (this.edit_filename == "")
			{
				graphics = this.panel_progress.CreateGraphics();
			}
			string text = "weektable3";
			bool flag2 = false;
			try
			{
				// If check2 is "1", or if reading the setting throws, the weektable3 template is
				// kept. Any other value selects weektable3a.
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check2") == "1")
				{
					flag2 = true;
				}
				else
				{
					text = "weektable3a";
				}
			}
			catch
			{
			}
			string text2 = "주간학습";
			if (this.savefilename_many == "")
			{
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
			text2 = string.Concat(new string[]
			{
				"《 ",
				text2,
				" 》양식3을 작성하고 있습니다. (",
				this.week_now.ToString(),
				"/",
				this.week_all.ToString(),
				")"
			});
			if (graphics != null)
			{
				graphics.DrawString(text2, this.Font, Brushes.Black, 5f, 8f);
			}
			if (syear == "")
			{
				syear = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "ayear");
			}
			string ini = inicls.IniControl.getIni(".\\smm.ini", "jugan", "bsj");
			// The template is copied from hdb2 into hdb only when hdb has no copy, so a copy
			// already in hdb is never overwritten.
			string text3 = "hdb\\" + text;
			if (!File.Exists(Path.GetFullPath(text3)))
			{
				File.Copy("hdb2\\" + text, text3, true);
			}
			string[] array = new string[]
			{
				"월",
				"화",
				"수",
				"목",
				"금"
			};
			// A six-day week is used only when toyoil is "6", and in that case gigan is left as
			// passed. fix_gigan is applied only to five-day weeks.
			if (inicls.IniControl.getIni(".\\weektable.ini", "weektable", "toyoil") == "6")
			{
				array = new string[]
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
			List<string> list2 = new List<string>();
			List<string> list_ailsu = new List<string>();
			List<string> list3 = new List<string>();
			List<string> list4 = new List<string>();
			List<string> list5 = new List<string>();
			List<string> list6 = new List<string>();
			List<string> list7 = new List<string>();
			List<string> list8 = new List<string>();
			// Each of these arrays holds one list per weekday. The sixth slot is there for
			// Saturday, so the day index must stay below 6.
			List<string>[] array2 = new List<string>[]
			{
				list3,
				list4,
				list5,
				list6,
				list7,
				list8
			};
			List<string> list9 = new List<string>();
			List<string> list10 = new List<string>();
			List<string> list11 = new List<string>();
			List<string> list12 = new List<string>();
			List<string> list13 = new List<string>();
			List<string> list14 = new List<string>();
			List<string>[] array3 = new List<string>[]
			{
				list9,
				list10,
				list11,
				list12,
				list13,
				list14
			};
			List<string> list15 = new List<string>();
			List<string> list16 = new List<string>();
			List<string> list17 = new List<string>();
			List<string> list18 = new List<string>();
			List<string> list19 = new List<string>();
			List<string> list20 = new List<string>();
			List<string>[] array4 = new List<string>[]
			{
				list15,
				list16,
				list17,
				list18,
				list19,
				list20
			};
			List<string> list21 = new List<string>();
			List<string> list22 = new List<string>();
			List<string> list23 = new List<string>();
			List<string> list24 = new List<string>();
			List<string> list25 = new List<string>();
			List<string> list26 = new List<string>();
			List<string>[] array5 = new List<string>[]
			{
				list21,
				list22,
				list23,
				list24,
				list25,
				list26
			};
			List<string> list27 = new List<string>();
			List<string> list28 = new List<string>();
			List<string> list29 = new List<string>();
			List<string> list30 = new List<string>();
			List<string> list31 = new List<string>();
			List<string> list32 = new List<string>();
			List<string>[] array6 = new List<string>[]
			{
				list27,
				list28,
				list29,
				list30,
				list31,
				list32
			};
			List<string> list39 = new List<string>();
			List<string> list40 = new List<string>();
			List<string> list41 = new List<string>();
			List<string> list42 = new List<string>();
			List<string> list43 = new List<string>();
			List<string> list44 = new List<string>();
			List<string>[] array7 = new List<string>[]
			{
				list39,
				list40,
				list41,
				list42,
				list43,
				list44
			};
			List<string> list45 = new List<string>();
			List<string> list46 = new List<string>();
			List<string> list47 = new List<string>();
			List<string> list48 = new List<string>();
			List<string> list49 = new List<string>();
			List<string> list50 = new List<string>();
			List<string>[] array8 = new List<string>[]
			{
				list45,
				list46,
				list47,
				list48,
				list49,
				list50
			};
			bool flag3 = false;
			string text4 = "0";
			bool flag4 = false;
			bool flag5 = false;
			bool flag6 = false;
			bool flag7 = false;
			bool flag8 = false;
			bool flag9 = false;
			bool flag10 = false;
			string text5 = "";
			bool flag11 = true;
			List<string> list51 = new List<string>(12);
			bool flag_hangsa = false;
			List<string> list52 = new List<string>();
			try
			{
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check4") == "1")
				{
					flag10 = true;
				}
			}
			catch
			{
			}
			try
			{
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check1") == "1")
				{
					flag9 = true;
				}
			}
			catch
			{
			}
			try
			{
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "jujaetong") == "1")
				{
					flag8 = true;
				}
			}
			catch
			{
			}
			try
			{
				string ini2 = inicls.IniControl.getIni(".\\smm.ini", "jugan", "jundam_color");
				if (ini2 == "1")
				{
					string[] array9 = inicls.IniControl.getIni(".\\smm.ini", "jugan", "jundam_color_nn").Split(new char[]
					{
						','
					});
					for (int i = 0; i < array9.Length; i++)
					{
						string item = array9[i];
						if (item != "")
						{
							list52.Add(item);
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
					flag6 = true;
				}
			}
			catch
			{
			}
			try
			{
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check8") == "1")
				{
					flag5 = true;
				}
			}
			catch
			{
			}
			try
			{
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check9") == "1")
				{
					flag4 = true;
				}
			}
			catch
			{
			}
			if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check5") == "1")
			{
				flag3 = true;
			}
			try
			{
				text4 = inicls.IniControl.getIni(".\\sett.ini", "set", "bigop");
				if (text4 == "error")
				{
					text4 = "0";
				}
			}
			catch
			{
			}
			try
			{
				if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "viewhangsa") != "1")
				{
					flag11 = false;
				}
			}
			catch
			{
			}
			if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "viewsungchi") == "1")
			{
				text5 = "1";
				if (inicls.IniControl.getIni(".\\printhml.ini", "set", "sungchicode") == "1")
				{
					text5 = "2";
				}
			}
			if (flag8)
			{
				form.hangsa_jujaeyonghap_setting(Connsj);
			}
			// time_table rows with u1 '2' and '1' give the first-term/second-term boundaries for
			// year_table.ano and huhangsa.huno. The result of Read is not checked, so a missing
			// row throws.
			OleDbCommand oleDbCommand = new OleDbCommand("Select st2 From time_table Where u1 = '2'", Conny);
			OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
			oleDbDataReader.Read();
			string text6 = oleDbDataReader[0].ToString();
			oleDbDataReader.Close();
			OleDbCommand oleDbCommand2 = new OleDbCommand("Select st2 From time_table Where u1 = '1'", Conny);
			oleDbDataReader = oleDbCommand2.ExecuteReader();
			oleDbDataReader.Read();
			string text7 = oleDbDataReader[0].ToString();
			oleDbDataReader.Close();
			// The boundary value is concatenated into the SQL, not passed as a parameter. The
			// first term takes ano below it, the second takes ano at or above it. An empty
			// boundary does not split the terms.
			string text8 = " and ano < " + text6;
			if (hakgi == "2")
			{
				text8 = " and ano >= " + text6;
			}
			if (text6 == "")
			{
				text8 = "";
			}
			for (int j = 0; j < array.Length; j++)
			{
				string text9 = array[j];
				OleDbCommand oleDbCommand3 = new OleDbCommand("Select adate, ailsu From year_table Where aweekt = ? and aday = ?" + text8 + " order by ano", Conny);
				oleDbCommand3.Parameters.AddWithValue("?", weekt);
				oleDbCommand3.Parameters.AddWithValue("?", text9);
				oleDbDataReader = oleDbCommand3.ExecuteReader();
				// Only the first date found for a weekday is kept. A day with no rows gets "" in
				// both lists, so list2 and list_ailsu always line up with the day array.
				if (oleDbDataReader.HasRows)
				{
					oleDbDataReader.Read();
					list2.Add(oleDbDataReader[0].ToString());
					string item2 = oleDbDataReader[1].ToString();
					list_ailsu.Add(item2);
				}
				else
				{
					list2.Add("");
					list_ailsu.Add("");
				}
				oleDbDataReader.Close();
			}
			for (int k = 0; k < list2.Count; k++)
			{
				// Only ailsu 1, 5, 4 and 11 are read. Rows with an empty subject are skipped entirely,
				// which keeps array2, array3 and array4 the same length for each day.
				OleDbCommand oleDbCommand4 = new OleDbCommand("Select anow, asubj, ailsu From year_table Where adate = ? and ailsu in ('1', '5', '4', '11')" + text8 + " order by ano", Conny);
				oleDbCommand4.Parameters.AddWithValue("?", list2[k]);
				oleDbDataReader = oleDbCommand4.ExecuteReader();
				while (oleDbDataReader.Read())
				{
					string text10 = oleDbDataReader[1].ToString();
					string item3 = oleDbDataReader[2].ToString();
					if (text10 != "")
					{
						array2[k].Add(oleDbDataReader[0].ToString());
						array3[k].Add(text10);
						array4[k].Add(item3);
						// list51 collects each subject key once, in first-seen order. It is later
						// reordered by sort_list_own2.
						if (!list51.Contains(this.subj_groupname(text10)))
						{
							list51.Add(this.subj_groupname(text10));
						}
					}
				}
				oleDbDataReader.Close();
			}
			bool flag12 = false;
			if (inicls.IniControl.getIni(".\\printhml.ini", "set", "yunchasifix") == "1")
			{
				flag12 = true;
			}
			List<string>[] list53 = null;
			if (flag12)
			{
				// text11 becomes a comma list of distinct subjects with no trailing comma. For
				// example, subjects 국, 수, 국 give "국,수".
				string text11 = "";
				List<string> list54 = new List<string>();
				for (int l = 0; l < array3.Length; l++)
				{
					List<string> list55 = array3[l];
					foreach (string text12 in list55)
					{
						string item4 = this.fixsj_subj(text12);
						if (item4 != "" && !list54.Contains(item4))
						{
							list54.Add(item4);
							text11 = text11 + item4 + ",";
						}
					}
				}
				simple_hy.Form1 form2 = new simple_hy.Form1(1);
				list53 = form2.get_yunchasiset(text11.TrimEnd(new char[]
				{
					','
				}), Connsj);
			}
			// The day loop runs over array.Length, not over the six day lists, so the Saturday
			// slot is filled only in six-day mode.
			for (int m = 0; m < array.Length; m++)
			{
				for (int n = 0; n < array3[m].Count; n++)
				{
					bool flag13 = false;
					// Rows with ailsu "4" are looked up in table 행. All other rows are looked up
					// in a table named after the subject text.
					if (array4[m][n] == "4")
					{
						OleDbCommand oleDbCommand5 = new OleDbCommand("Select sub, nae, subj, sp_t, sil, sdan, allnae, sgs, sgt, scs, sct From 행 Where sgno = ?", Connsj);
						oleDbCommand5.Parameters.AddWithValue("?", array2[m][n]);
						oleDbDataReader = oleDbCommand5.ExecuteReader();
						// Only the first matching row is used; the break leaves the loop. Every
						// hit appends exactly one item to each of array5, array6, array7 and
						// array8, so all of them stay index-aligned with array2 and array3.
						while (oleDbDataReader.Read())
						{
							string text13 = oleDbDataReader[1].ToString();
							if (flag12 && text13 != "")
							{
								string text14 = oleDbDataReader[5].ToString();
								if (text14 == "")
								{
									text14 = oleDbDataReader[0].ToString();
								}
								text13 = this.get_yunchasi_conv(this.fixsj_subj(oleDbDataReader[2].ToString()), text14, text13, list53);
							}
							// If the content is empty, the unit name is used. It gets a ◈ prefix
							// unless the unit is shown in its own column (flag3).
							if (text13 == "")
							{
								if (flag3)
								{
									text13 = oleDbDataReader[0].ToString();
								}
								else
								{
									text13 = "◈" + oleDbDataReader[0].ToString();
								}
							}
							string text15 = oleDbDataReader[2].ToString();
							// When bsj is "1", 바/슬/즐 lessons are prefixed with their subject in
							// brackets, e.g. "(슬)" plus the content.
							if (ini == "1" && (text15 == "바" || text15 == "슬" || text15 == "즐"))
							{
								text13 = "(" + text15 + ")" + text13;
							}
							if (flag3)
							{
								string str = oleDbDataReader[5].ToString();
								if (str == "")
								{
									str = "◈" + oleDbDataReader[0].ToString();
								}
								// In flag3 mode the text is built as unit, a space, weekc2, then
								// content. This text is split on 'ノ' when the fields are filled,
								// and both parts are read.
								text13 = str + " " + this.weekc2 + text13;
							}
							if (flag4)
							{
								string text16 = oleDbDataReader[3].ToString();
								if (text16 != "")
								{
									text13 = text13 + "【" + text16 + "】";
								}
							}
							if (text5 != "")
							{
								text13 += this.get_sungchi_view(oleDbDataReader[6].ToString(), text5);
							}
							try
							{
								// A nonempty marker is the day index followed by the lesson index.
								// For example, day 2 and lesson 3 give "23". The marker is tested
								// only for being nonempty when cells are coloured.
								if (oleDbDataReader[4].ToString() == "2")
								{
									array8[m].Add(m.ToString() + n.ToString());
								}
								else
								{
									array8[m].Add("");
								}
							}
							catch
							{
								array8[m].Add("");
							}
							array6[m].Add(text13);
							// Column 4 of the output record is the scs/sct pair joined by a slash,
							// e.g. "12/15".
							array7[m].Add(oleDbDataReader[9].ToString() + "/" + oleDbDataReader[10].ToString());
							string text17 = oleDbDataReader[7].ToString().Trim();
							string item5;
							// Changche subjects take their page text from gg_cyy2 or gg_cyy, and
							// sgt is added in brackets when present. Other subjects build it from
							// sgs/sgt.
							if (this.is_changche(text15))
							{
								if (oleDbDataReader[8].ToString().Trim() != "")
								{
									item5 = this.gg_cyy2(text15, syear) + "(" + oleDbDataReader[8].ToString().Trim() + ")";
								}
								else
								{
									item5 = this.gg_cyy(text15, syear);
								}
							}
							else
							{
								item5 = this.page_text2(text17, oleDbDataReader[8].ToString().Trim());
								if (item5 == "" && (text15 == "바" || text15 == "슬" || text15 == "즐"))
								{
									item5 = this.fix_basuljul_2string(text15);
								}
							}
							array5[m].Add(item5);
							flag13 = true;
							break;
						}
						oleDbDataReader.Close();
					}
					else
					{
						string text18 = this.fixsj_subj(array3[m][n]).Trim();
						if (text18 != "")
						{
							// The table name is the normalised subject text itself. It is
							// concatenated into the SQL, and only sgno is passed as a parameter.
							OleDbCommand oleDbCommand6 = new OleDbCommand("Select sdan, ssub, scs, sct, sgs, sgt, sjun, stjun, sp_i, sp_t, ayoung, sp3 From " + text18 + " Where sgno = ?", Connsj);
							oleDbCommand6.Parameters.AddWithValue("?", array2[m][n]);
							oleDbDataReader = oleDbCommand6.ExecuteReader();
							while (oleDbDataReader.Read())
							{
								string text19 = oleDbDataReader[1].ToString();
								if (flag12 && text19 != "")
								{
									text19 = this.get_yunchasi_conv(text18, oleDbDataReader[0].ToString(), text19, list53);
								}
								if (ini == "1" && (text18 == "통" || text18 == "바" || text18 == "슬" || text18 == "즐"))
								{
									text19 = "(" + oleDbDataReader[10].ToString() + ")" + text19;
								}
								if (flag3)
								{
									string text20 = oleDbDataReader[0].ToString();
									// bigop "1" puts stjun before the unit number, "2" puts it
									// after, and "0" or a failed read leaves it out.
									if (text4 == "1")
									{
										text20 = oleDbDataReader[7].ToString() + text20;
									}
									else if (text4 == "2")
									{
										text20 += oleDbDataReader[7].ToString();
									}
									text19 = text20 + " " + this.weekc2 + text19;
								}
								if (flag4)
								{
									string text21 = oleDbDataReader[9].ToString();
									if (text21 != "")
									{
										text19 = text19 + "【" + text21 + "】";
									}
								}
								if (text5 != "")
								{
									text19 += this.get_sungchi_view(oleDbDataReader[11].ToString(), text5);
								}
								array6[m].Add(text19);
								string text22 = oleDbDataReader[4].ToString().Trim();
								// Subjects whose first character is 창 use ch_an2 for the page
								// text. All others use ch5_2.
								if (text18[0].ToString() == "창")
								{
									array5[m].Add(this.ch_an2(text22, oleDbDataReader[5].ToString().Trim()));
								}
								else
								{
									array5[m].Add(this.page_text2(text22, oleDbDataReader[5].ToString().Trim()));
								}
								array7[m].Add(oleDbDataReader[2].ToString() + "/" + oleDbDataReader[3].ToString());
								try
								{
									if (oleDbDataReader[8].ToString() != "")
									{
										array8[m].Add(m.ToString() + n.ToString());
									}
									else
									{
										array8[m].Add("");
									}
								}
								catch
								{
									array8[m].Add("");
								}
								flag13 = true;
								break;
							}
							oleDbDataReader.Close();
						}
					}
					// When no row is found, the lesson is shown as 못찾음 with empty pages. The
					// placeholders keep the four lists aligned.
					if (!flag13)
					{
						array6[m].Add("못찾음");
						array5[m].Add("");
						array7[m].Add("");
						array8[m].Add("");
					}
				}
			}
			string text23 = "";
			if (flag11)
			{
				// huha codes 4 and 6 are written with ◈, and code 4 also gets its period in 교시.
				// The other listed codes are written with ◉. The term boundary is again
				// concatenated into the SQL.
				string cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huno < " + text7 + " and huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
				if (hakgi == "2")
				{
					cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huno >= " + text7 + " and huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
				}
				// An empty boundary does not split the terms.
				if (text7 == "")
				{
					cmdText = "Select shmd, nayoung, yuil, huyear, huha, huchasi From huhangsa Where huweek = ? and huha in ('4', '6', '3', '0', '50', '31') order by huno";
				}
				OleDbCommand oleDbCommand7 = new OleDbCommand(cmdText, Connsmmd);
				oleDbCommand7.Parameters.AddWithValue("?", weekt);
				OleDbDataReader oleDbDataReader2 = oleDbCommand7.ExecuteReader();
				while (oleDbDataReader2.Read())
				{
					// The year is matched with string Contains, so an huyear value that holds
					// several grades matches any of them.
					if (oleDbDataReader2[3].ToString().Contains(syear))
					{
						if (oleDbDataReader2[4].ToString() == "4")
						{
							text23 = string.Concat(new string[]
							{
								text23,
								"◈",
								oleDbDataReader2[0].ToString(),
								"(",
								oleDbDataReader2[2].ToString(),
								") ",
								oleDbDataReader2[1].ToString(),
								"(",
								this.fix_chasi_p1(oleDbDataReader2[5].ToString()),
								"교시), "
							});
						}
						else if (oleDbDataReader2[4].ToString() == "6")
						{
							text23 = string.Concat(new string[]
							{
								text23,
								"◈",
								oleDbDataReader2[0].ToString(),
								"(",
								oleDbDataReader2[2].ToString(),
								") ",
								oleDbDataReader2[1].ToString(),
								", "
							});
						}
						else
						{
							text23 = string.Concat(new string[]
							{
								text23,
								"◉",
								oleDbDataReader2[0].ToString(),
								"(",
								oleDbDataReader2[2].ToString(),
								") ",
								oleDbDataReader2[1].ToString(),
								", "
							});
						}
					}
				}
				oleDbDataReader2.Close();
				if (text23 != "")
				{
					// This removes the trailing ", " left by the last event. For example, "◈a(월)
					// b, " becomes "◈a(월) b".
					text23 = text23.Trim().TrimEnd(new char[]
					{
						','
					});
				}
			}
			List<string> list56 = new List<string>(14);
			List<int> list57 = new List<int>(14);
			string ini3 = inicls.IniControl.getIni(".\\orid.ini", "subjlong", syear);
			if (syear == "1" || syear == "2")
			{
				// For grades 1 and 2, the integrated book name is placed before 바생/슬생/즐생, and 통합
				// after them, in the subject order list.
				ini3 = ini3.Replace("바생,슬생,즐생", this.tonghap_bookname + ",바생,슬생,즐생,통합");
			}
			// A and B are appended so these keys sort after every configured subject.
			ini3 += ",A,B";
			string[] array10 = ini3.Split(new char[]
			{
				','
			});
			List<string> list58 = new List<string>(array10);
			form.sort_list_own2(list51, array10);
			for (int num4 = 0; num4 < array.Length; num4++)
			{
				string a = list_ailsu[num4];
				if (a == "1" || a == "4" || a == "5" || a == "11")
				{
					for (int num5 = 0; num5 < array3[num4].Count; num5++)
					{
						string key = this.subj_groupname(array3[num4][num5]);
						string text24 = this.fix_tohap_subj(key, array5[num4][num5]);
						// Subjects that are not in the order list are left out of the table
						// completely.
						int num6 = list58.IndexOf(text24);
						if (num6 >= 0)
						{
							string text25 = this.conv_4sgno(array2[num4][num5]);
							// Each record starts with the subject's order index, so sorting groups
							// lessons by subject in the configured order. The fields are separated
							// by レ in this order: index, subject, sgno, text, scs/sct, pages,
							// marker, raw subject.
							string item6 = string.Concat(new string[]
							{
								this.conv_2num(num6.ToString()),
								"レ",
								text24,
								"レ",
								text25,
								"レ",
								array6[num4][num5],
								"レ",
								array7[num4][num5],
								"レ",
								array5[num4][num5],
								"レ",
								array8[num4][num5],
								"レ",
								array3[num4][num5]
							});
							list56.Add(item6);
						}
					}
				}
			}
			list56.Sort();
			List<string> list59 = new List<string>();
			// Because the records are sorted, each subject's lessons are consecutive. list59 gets
			// the subjects in table order, and list57 gets how many lessons each has.
			for (int num7 = 0; num7 < list56.Count; num7++)
			{
				string text26 = list56[num7].Split(new char[]
				{
					'レ'
				})[1];
				int num8 = list59.IndexOf(text26);
				if (num8 == -1)
				{
					list59.Add(text26);
					list57.Add(1);
				}
				else
				{
					list57[num8] = list57[num8] + 1;
				}
			}
			string text27 = "";
			if (this.testfile != "")
			{
				text27 = this.testfile;
				this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", this.modulename);
				this.axHwpCtrl1.Open(text27);
			}
			else
			{
				string fileName = Path.GetFileName(text);
				string text28 = "";
				// A bare template name is read from hdb. A name that already contains a path is
				// used as is.
				if (fileName == text)
				{
					text28 = "hdb\\";
				}
				string text29 = "bin2\\";
				// The template is copied to the first unused name among up to 200 numbered files
				// in bin2, so several documents can be open at once. If all 200 names exist,
				// text27 is left empty and nothing is opened.
				for (int num9 = 0; num9 < 200; num9++)
				{
					text27 = text29 + fileName + num9.ToString();
					if (!File.Exists(Path.GetFullPath(text27)))
					{
						File.Copy(text28 + text, text27, true);
						break;
					}
					text27 = "";
				}
				if (text27 == "")
				{
					return;
				}
				this.axHwpCtrl1.RegisterModule("FilePathCheckDLL", this.modulename);
				this.axHwpCtrl1.Open(text27);
			}
			string[] array11 = new string[]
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
			string[] array12 = array11;
			// These rows are removed from the template before anything is filled in.
			for (int num10 = 0; num10 < array12.Length; num10++)
			{
				string strField = array12[num10];
				this.axHwpCtrl1.MoveToField(strField);
				this.axHwpCtrl1.Run("DeleteLine");
			}
			if (flag)
			{
				List<string> list60 = new List<string>();
				List<string> list61 = new List<string>();
				List<string> list62 = new List<string>();
				List<string> list63 = new List<string>();
				List<string> list64 = new List<string>();
				List<string> list65 = new List<string>();
				List<string> list66 = new List<string>();
				List<string> list67 = new List<string>();
				List<string> list68 = new List<string>();
				List<string> list69 = new List<string>();
				List<string> list70 = new List<string>();
				List<string> list71 = new List<string>();
				// Text cells are left in the template's alignment unless weekset item 12 is
				// "Justify". In that case, every non-c field in group 4 is justified.
				bool flag14 = true;
				list60.Add("##02");
				list61.Add("0_0");
				list61.Add("##2_0n");
				list61.Add("##2_0c");
				list61.Add("##2_0p");
				list61.Add("##2_0j");
				for (int num11 = 0; num11 <= 12; num11++)
				{
					list62.Add("#$" + this.conv_2num(num11.ToString()));
				}
				list62.Add("#$0s1");
				if (flag5)
				{
					list62.Add("#$0s2");
				}
				if (flag6)
				{
					list62.Add("#$0s3");
				}
				if (flag7)
				{
					list62.Add("#$0s4");
				}
				if (flag10)
				{
					list62.Add("#$0s5");
				}
				for (int num12 = 0; num12 < 13; num12++)
				{
					for (int num13 = 0; num13 < 2; num13++)
					{
						string str2 = "##2_" + this.conv_2num(num12.ToString()) + this.conv_2num(num13.ToString());
						list64.Add(str2 + "n");
						list64.Add(str2 + "c");
						list71.Add(str2 + "c");
						list65.Add(str2 + "p");
					}
				}
				list66.Add("##10");
				list66.Add("##11");
				for (int num14 = 0; num14 < 11; num14++)
				{
					list67.Add("##j_" + this.conv_2num(num14.ToString()));
				}
				list64.Add("#$g1");
				list68.Add("#$g2");
				list69.Add("#$g3");
				list70.Add("#$g4");
				// The group order matches the style lists built below. list72/list73 take weekset
				// items 3 to 7, then 7 and 8 again, then four font entries: 5+2+4 = 11 entries,
				// one for each group.
				List<string>[] array13 = new List<string>[]
				{
					list60,
					list61,
					list62,
					list63,
					list64,
					list65,
					list66,
					list67,
					list68,
					list69,
					list70
				};
				List<string> list72 = new List<string>(20);
				List<string> list73 = new List<string>(20);
				List<string> list74 = new List<string>(20);
				List<string> list75 = new List<string>(20);
				string[] array14 = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "weekset").Split(new char[]
				{
					'ロ'
				});
				string[] array15;
				if (yangsicmy)
				{
					array15 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split(new char[]
					{
						'ロ'
					});
				}
				else
				{
					array15 = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split(new char[]
					{
						'ロ'
					});
				}
				if (array14.Length >= 13 && array15.Length >= 13)
				{
					if (array15[12] == "Justify")
					{
						flag14 = false;
					}
					for (int num15 = 3; num15 <= 7; num15++)
					{
						list72.Add(array14[num15]);
						list73.Add(array15[num15]);
					}
					list72.Add(array14[7]);
					list73.Add(array15[7]);
					list72.Add(array14[8]);
					list73.Add(array15[8]);
					string[] array16 = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontset").Split(new char[]
					{
						'ロ'
					});
					string[] array17;
					if (yangsicmy)
					{
						array17 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontset").Split(new char[]
						{
							'ロ'
						});
					}
					else
					{
						array17 = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontset").Split(new char[]
						{
							'ロ'
						});
					}
					// If the font list has fewer than four entries, all four fonts fall back to
					// weekset item 7.
					if (array16.Length < 4)
					{
						array16 = new string[]
						{
							array14[7],
							array14[7],
							array14[7],
							array14[7]
						};
					}
					if (array17.Length < 4)
					{
						array17 = new string[]
						{
							array15[7],
							array15[7],
							array15[7],
							array15[7]
						};
					}
					for (int num16 = 0; num16 < array16.Length; num16++)
					{
						list72.Add(array16[num16]);
						list73.Add(array17[num16]);
					}
					// weekset items 9, 10 and 11 hold background colours for groups 1, 2 and 3. A
					// colour is applied only when it differs from the default settings file, and a
					// value that cannot be parsed is skipped.
					int[] array18 = new int[]
					{
						9,
						10,
						11
					};
					int[] array19 = new int[]
					{
						1,
						2,
						3
					};
					for (int num17 = 0; num17 < array18.Length; num17++)
					{
						if (array14[array18[num17]] != array15[array18[num17]])
						{
							List<string> list76 = array13[array19[num17]];
							foreach (string current2 in list76)
							{
								try
								{
									this.set_field_backcolor(current2, int.Parse(array15[array18[num17]]), this.axHwpCtrl1);
								}
								catch
								{
								}
							}
						}
					}
					string[] array20 = inicls.IniControl.getIni(".\\weektableini.ini", "weektable", "fontsize").Split(new char[]
					{
						'ロ'
					});
					string[] array21;
					if (yangsicmy)
					{
						array21 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "fontsize").Split(new char[]
						{
							'ロ'
						});
					}
					else
					{
						array21 = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "fontsize").Split(new char[]
						{
							'ロ'
						});
					}
					// If the size list has fewer than 11 entries, these default sizes are used.
					if (array20.Length < 11)
					{
						array20 = new string[]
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
					if (array21.Length < 11)
					{
						array21 = new string[]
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
					for (int num18 = 0; num18 < array20.Length; num18++)
					{
						list74.Add(array20[num18]);
						list75.Add(array21[num18]);
					}
					int num19 = array13.Length;
					// Styles are applied only when both lists have exactly as many entries as
					// there are groups.
					if (list73.Count == num19 && list75.Count == num19)
					{
						try
						{
							for (int num20 = 0; num20 < array13.Length; num20++)
							{
								// Fonts are changed only where the user's setting differs from the
								// default, so unchanged groups keep the template's formatting.
								if (list72[num20] != list73[num20])
								{
									List<string> list77 = array13[num20];
									foreach (string current3 in list77)
									{
										if (this.axHwpCtrl1.FieldExist(current3))
										{
											this.set_fieldsell_font(current3, list73[num20], 0, false, false, false, this.axHwpCtrl1);
										}
									}
								}
								if (num20 == 4 && !flag14)
								{
									List<string> list78 = array13[num20];
									foreach (string current4 in list78)
									{
										if (current4 != "")
										{
											if (!(current4[current4.Length - 1].ToString() == "c") && this.axHwpCtrl1.MoveToField(current4))
											{
												this.axHwpCtrl1.Run("ParagraphShapeAlignJustify");
											}
										}
									}
								}
								try
								{
									if (list74[num20] != list75[num20])
									{
										List<string> list79 = array13[num20];
										foreach (string current5 in list79)
										{
											if (current5 != "")
											{
												// The c cells in group 4 take their size from the
												// next group's entry, not their own.
												if (num20 == 4 && list71.Contains(current5))
												{
													// Appending "00" multiplies the point size by 100;
													// for example, "9" becomes 900.
													this.set_fieldsell_fontsize(current5, int.Parse(list75[num20 + 1] + "00"), false, this.axHwpCtrl1);
												}
												else
												{
													this.set_fieldsell_fontsize(current5, int.Parse(list75[num20] + "00"), false, this.axHwpCtrl1);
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
			// When units are shown in their own column, the text column is split in two over 26
			// rows. The left part is then narrowed 18 steps, and the two header cells are named
			// and labelled.
			if (flag3 && this.axHwpCtrl1.MoveToField("##2_0n"))
			{
				this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
				for (int num21 = 0; num21 < 26; num21++)
				{
					this.axHwpCtrl1.Run("TableLowerCell");
				}
				this.seperate_col(2, this.axHwpCtrl1);
				this.axHwpCtrl1.MoveToField("##2_0n");
				this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
				for (int num22 = 0; num22 < 26; num22++)
				{
					this.axHwpCtrl1.Run("TableLowerCell");
				}
				int num23 = 18;
				for (int num24 = 0; num24 < num23; num24++)
				{
					this.axHwpCtrl1.Run("TableResizeCellLeft");
				}
				this.axHwpCtrl1.MoveToField("##2_0n");
				string text30 = "##2_0nd";
				this.axHwpCtrl1.SetCurFieldName(text30);
				this.axHwpCtrl1.PutFieldText(text30, "단 원");
				this.axHwpCtrl1.Run("TableRightCell");
				text30 = "##2_0n";
				this.axHwpCtrl1.SetCurFieldName(text30);
				this.axHwpCtrl1.PutFieldText(text30, "학 습 내 용");
			}
			this.haa1.Clear();
			this.haa.Clear();
			this.haa1.Add("0_0");
			string[] array22;
			if (yangsicmy)
			{
				array22 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "weekset").Split(new char[]
				{
					'ロ'
				});
			}
			else
			{
				array22 = inicls.IniControl.getIni(".\\" + dbpath + "weektable.ini", "weektable", "weekset").Split(new char[]
				{
					'ロ'
				});
			}
			if (flag)
			{
				if (array22.Length >= 1)
				{
					this.axHwpCtrl1.PutFieldText("##02", array22[0]);
				}
				// A weekset with fewer than three items throws inside this try, and no background
				// is set.
				try
				{
					string filename = "";
					if (array22[1] == "1")
					{
						filename = inicls.IniControl.getIni(".\\usd.ini", "login", "user") + "\\wbg";
						this.axHwpCtrl1.MoveToField("##00");
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.InsertBackgroundPicture("SelectedCell", filename);
					}
					if (array22[2] != "0")
					{
						filename = "imd\\wbg" + array22[2];
						this.axHwpCtrl1.MoveToField("##02");
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.InsertBackgroundPicture("SelectedCell", filename);
					}
				}
				catch
				{
				}
			}
			if (flag9)
			{
				if (flag)
				{
					string[] array23 = new string[]
					{
						"담 임",
						"부 장",
						"교 감",
						"교 장"
					};
					string[] array24 = new string[]
					{
						"담 임",
						"부 장",
						"교 감",
						"교 장"
					};
					// The sign-off titles default to the four standard titles. gulm sets how many
					// boxes are shown, and a value that cannot be parsed leaves 4.
					string ini4 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "gul");
					if (ini4 != "error")
					{
						array24 = ini4.Split(new char[]
						{
							'ロ'
						});
					}
					ini4 = inicls.IniControl.getIni(".\\weektable.ini", "weektable", "gulm");
					int num26 = 4;
					if (ini4 != "error")
					{
						try
						{
							num26 = int.Parse(ini4);
						}
						catch
						{
						}
					}
					bool flag15 = false;
					for (int num27 = 0; num27 < num26; num27++)
					{
						if (array23[num27] != array24[num27])
						{
							flag15 = true;
							break;
						}
					}
					// The titles are written only when one of the first num26 of them differs from
					// the default set.
					if (flag15)
					{
						for (int num28 = 0; num28 < num26; num28++)
						{
							this.axHwpCtrl1.PutFieldText("##g" + num28.ToString(), array24[num28]);
						}
					}
					// Unused boxes are removed first. Their neighbours are then merged and both
					// rows are spread evenly, so the remaining boxes fill the width.
					if (num26 < 4)
					{
						if (num26 == 3)
						{
							this.axHwpCtrl1.MoveToField("##g3");
							this.axHwpCtrl1.Run("DeleteLine");
						}
						else if (num26 == 2)
						{
							this.axHwpCtrl1.MoveToField("##g2");
							this.axHwpCtrl1.Run("DeleteLine");
							this.axHwpCtrl1.MoveToField("##g3");
							this.axHwpCtrl1.Run("DeleteLine");
						}
					}
					if (num26 != 4)
					{
						if (num26 == 2)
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
						else if (num26 == 3)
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
				this.axHwpCtrl1.Run("SelectCtrlFront");
				this.axHwpCtrl1.Run("Delete");
				this.axHwpCtrl1.MoveToField("##00");
				this.axHwpCtrl1.Run("MoveLeft");
				this.axHwpCtrl1.Run("ParagraphShapeAlignLeft");
				this.axHwpCtrl1.MoveToField("##01");
				this.axHwpCtrl1.Run("TableCellBlock");
				for (int num29 = 0; num29 < 22; num29++)
				{
					this.axHwpCtrl1.Run("TableResizeRight");
				}
			}
			string text32 = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak2");
			if (text32 == "error")
			{
				text32 = inicls.IniControl.getIni(".\\usd.ini", "login", "ahak");
			}
			if (aban == "")
			{
				aban = inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aban");
			}
			string text33 = "";
			if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6") == "1")
			{
				text33 = text32 + "초등학교 ";
			}
			if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6a") == "1")
			{
				text33 = text33 + syear + "학년 ";
			}
			if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check6b") == "1")
			{
				text33 = text33 + aban + "반 ";
			}
			if (inicls.IniControl.getIni(".\\smm.ini", "jugan", "check_name") == "1")
			{
				text33 = text33 + "담임 " + inicls.IniControl.getIni(".\\" + dbpath + "usd.ini", "login", "aname");
			}
			text33 = text33.Trim();
			// A header that would be empty is given a single space instead.
			if (text33 == "")
			{
				text33 = " ";
			}
			this.axHwpCtrl1.PutFieldText("##10", gigan);
			this.axHwpCtrl1.PutFieldText("##11", text33);
			List<string> list82 = new List<string>();
			List<string> list83 = new List<string>();
			List<string> list84 = new List<string>();
			OleDbCommand oleDbCommand8 = new OleDbCommand("Select naeyoung, hang, bang From junbimul where aweekt= ? and hakgi = ? order by yuil", Conny);
			oleDbCommand8.Parameters.AddWithValue("?", num);
			oleDbCommand8.Parameters.AddWithValue("?", hakgi);
			oleDbDataReader = oleDbCommand8.ExecuteReader();
			// The supply lists are read in weekday order. list84 is indexed by day below; a day
			// without a row gets an empty cell.
			while (oleDbDataReader.Read())
			{
				list83.Add(oleDbDataReader[0].ToString());
				list82.Add(oleDbDataReader[1].ToString());
				list84.Add(oleDbDataReader[2].ToString());
			}
			oleDbDataReader.Close();
			string text34 = "#$0s2";
			if (this.axHwpCtrl1.FieldExist(text34))
			{
				if (flag5)
				{
					this.axHwpCtrl1.MoveToField("#$g2");
					// The supplies row is split into one column per day, with a 요일 heading above
					// each day's items.
					this.seperate_col_row(array.Length, 2, this.axHwpCtrl1);
					this.axHwpCtrl1.MoveToField(text34);
					for (int num30 = 0; num30 < array.Length; num30++)
					{
						this.axHwpCtrl1.Run("TableRightCell");
						string text35 = "##b_y" + num30.ToString();
						this.axHwpCtrl1.SetCurFieldName(text35);
						this.axHwpCtrl1.PutFieldText(text35, array[num30] + "요일");
					}
					this.axHwpCtrl1.MoveToField("##b_y0");
					this.axHwpCtrl1.Run("TableLowerCell");
					for (int num31 = 0; num31 < array.Length; num31++)
					{
						if (num31 != 0)
						{
							this.axHwpCtrl1.Run("TableRightCell");
						}
						string text36 = "##b_" + num31.ToString();
						this.axHwpCtrl1.SetCurFieldName(text36);
						this.axHwpCtrl1.PutFieldText(text36, num31 < list84.Count ? list84[num31] : "");
					}
					// haa1 lists the rows allowed to grow in the first height pass. haa lists the
					// rows for the later passes.
					this.haa1.Add("##b_0");
				}
				else
				{
					this.axHwpCtrl1.MoveToField(text34);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableDeleteRow");
				}
			}
			text34 = "#$0s3";
			if (this.axHwpCtrl1.FieldExist(text34))
			{
				if (flag6)
				{
					string gajungtongsin = this.get_gajungtongsin(hakgi, weekt, Conny);
					if (gajungtongsin != "")
					{
						this.axHwpCtrl1.PutFieldText("#$g3", gajungtongsin);
					}
					this.haa.Add(text34);
					this.haa1.Add(text34);
				}
				else
				{
					this.axHwpCtrl1.MoveToField(text34);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableDeleteRow");
				}
			}
			text34 = "#$0s4";
			if (this.axHwpCtrl1.FieldExist(text34))
			{
				if (flag7)
				{
					string text37 = "";
					List<string> list85 = new List<string>();
					list85 = form.suh_nae(weekt, dbpath);
					// The notice text is fitted to the font size of #$g4. If it comes back empty,
					// the row is deleted.
					int fieldfont_size = this.get_fieldfont_size("#$g4", this.axHwpCtrl1);
					text37 = this.get_suhnae2(list85, fieldfont_size);
					if (text37 != "")
					{
						this.axHwpCtrl1.MoveToField(text34);
						this.axHwpCtrl1.Run("TableRightCell");
						string text38 = text34 + "1";
						this.axHwpCtrl1.SetCurFieldName(text38);
						this.axHwpCtrl1.PutFieldText(text38, text37);
						this.haa1.Add(text34);
					}
					else
					{
						this.axHwpCtrl1.MoveToField(text34);
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.Run("TableDeleteRow");
					}
				}
				else
				{
					this.axHwpCtrl1.MoveToField(text34);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableDeleteRow");
				}
			}
			// set_sisu_table is called before the subject rows are filled in.
			this.set_sisu_table(flag10, syear, flag, hakgi, form, weekt, dbpath, Conny);
			int num32 = 0;
			text34 = "#$";
			for (int num33 = 0; num33 < list57.Count; num33++)
			{
				string text39 = this.conv_2num(num33.ToString());
				this.axHwpCtrl1.PutFieldText(text34 + text39, this.conv_hakja_subjname(list59[num33], syear, 9));
				int num34 = list57[num33];
				// The template has two rows per subject. Renaming the second row's fields to
				// "@#$345" retires those names, so the new rows can reuse them.
				if (num34 >= 2)
				{
					string text40 = "##2_" + text39 + "00n";
					string text41 = "##2_" + text39 + "01";
					this.axHwpCtrl1.RenameField(text41, "@#$345");
					this.axHwpCtrl1.RenameField(text41 + "n", "@#$345");
					this.axHwpCtrl1.RenameField(text41 + "c", "@#$345");
					this.axHwpCtrl1.RenameField(text41 + "p", "@#$345");
					// For more than two lessons, the row is split after moving past the n, c and p
					// cells (and the nd cell in flag3 mode).
					if (num34 > 2)
					{
						this.axHwpCtrl1.MoveToField(text40);
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.Run("TableRightCell");
						this.axHwpCtrl1.Run("TableRightCell");
						if (flag3)
						{
							this.axHwpCtrl1.Run("TableRightCell");
						}
						this.seperate_row(num34 - 1);
					}
					this.axHwpCtrl1.MoveToField(text40);
					// Each lesson row gets fields named with the subject index and the lesson
					// index, e.g. ##2_0301n for the second lesson of the fourth subject. There are
					// also c and p fields, and an nd field in flag3 mode.
					for (int num35 = 0; num35 < num34; num35++)
					{
						string text42 = "##2_" + text39 + this.conv_2num(num35.ToString());
						if (num35 != 0)
						{
							if (flag3)
							{
								this.axHwpCtrl1.Run("TableLowerCell");
								this.axHwpCtrl1.SetCurFieldName(text42 + "nd");
								this.axHwpCtrl1.Run("TableRightCell");
								this.axHwpCtrl1.SetCurFieldName(text42 + "n");
							}
							else
							{
								this.axHwpCtrl1.Run("TableLowerCell");
								this.axHwpCtrl1.SetCurFieldName(text42 + "n");
							}
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.SetCurFieldName(text42 + "c");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.SetCurFieldName(text42 + "p");
							if (flag3)
							{
								this.axHwpCtrl1.MoveToField(text42 + "nd");
							}
							else
							{
								this.axHwpCtrl1.MoveToField(text42 + "n");
							}
						}
						else if (flag3)
						{
							this.axHwpCtrl1.SetCurFieldName(text42 + "nd");
							this.axHwpCtrl1.Run("TableRightCell");
							this.axHwpCtrl1.SetCurFieldName(text42 + "n");
							this.axHwpCtrl1.MoveToField(text42 + "nd");
						}
					}
				}
				else if (num34 == 1)
				{
					// A subject with one lesson merges its two template rows in each column.
					string text43 = "##2_" + text39 + "00n";
					this.axHwpCtrl1.MoveToField(text43);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableLowerCell");
					this.axHwpCtrl1.Run("TableMergeCell");
					if (flag3)
					{
						this.axHwpCtrl1.MoveToField(text43);
						this.axHwpCtrl1.SetCurFieldName(text43 + "d");
						this.axHwpCtrl1.Run("TableRightCell");
						this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
						this.axHwpCtrl1.Run("TableLowerCell");
						this.axHwpCtrl1.Run("TableMergeCell");
						this.axHwpCtrl1.MoveToField(text43 + "d");
						this.axHwpCtrl1.Run("TableRightCell");
						this.axHwpCtrl1.SetCurFieldName(text43);
					}
					text43 = "##2_" + text39 + "00c";
					this.axHwpCtrl1.MoveToField(text43);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableLowerCell");
					this.axHwpCtrl1.Run("TableMergeCell");
					text43 = "##2_" + text39 + "00p";
					this.axHwpCtrl1.MoveToField(text43);
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableLowerCell");
					this.axHwpCtrl1.Run("TableMergeCell");
				}
				// num32 walks the sorted records in step. This works because the counts in list57
				// add up to list56.Count.
				for (int num36 = 0; num36 < list57[num33]; num36++)
				{
					string str3 = "##2_" + text39 + this.conv_2num(num36.ToString());
					string[] array25 = list56[num32].Split(new char[]
					{
						'レ'
					});
					if (flag3)
					{
						string[] array26 = new string[2];
						// In flag3 mode the text is split on 'ノ'. Part 0 goes to the unit cell
						// and part 1 to the content cell. If part 1 is empty or missing (the
						// 못찾음 text has no 'ノ'), the content cell falls back to the unit without ◈.
						string[] array27 = array25[3].Split(new char[]
						{
							'ノ'
						});
						array26[0] = array27[0].Trim();
						if (array27.Length > 1 && array27[1] != "")
						{
							array26[1] = this.weekc + array27[1].Trim();
						}
						else
						{
							array26[1] = this.weekc + array27[0].Trim().TrimStart(new char[]
							{
								'◈'
							});
						}
						this.axHwpCtrl1.PutFieldText(str3 + "nd", array26[0]);
						this.axHwpCtrl1.MoveToField(str3 + "nd");
						this.axHwpCtrl1.Run("TableRightCell");
						string text44 = str3 + "n";
						this.axHwpCtrl1.SetCurFieldName(text44);
						this.axHwpCtrl1.PutFieldText(text44, array26[1]);
					}
					else
					{
						this.axHwpCtrl1.PutFieldText(str3 + "n", array25[3]);
					}
					this.axHwpCtrl1.PutFieldText(str3 + "c", array25[4]);
					this.axHwpCtrl1.PutFieldText(str3 + "p", array25[5]);
					num32++;
					this.haa.Add(str3 + "n");
					this.haa1.Add(str3 + "n");
					// The colour checks are applied in order, so a later match overwrites an
					// earlier colour. The marker is checked first, then the raw subject in the
					// jundam list, then whether the lesson is an event.
					if (flag8 && array25[6] != "")
					{
						string fieldName = str3 + "n";
						if (this.axHwpCtrl1.MoveToField(fieldName))
						{
							this.set_field_backcolor("", Color.PeachPuff, 0, this.axHwpCtrl1);
						}
						if (flag3)
						{
							fieldName = str3 + "nd";
							if (this.axHwpCtrl1.MoveToField(fieldName))
							{
								this.set_field_backcolor("", Color.PeachPuff, 0, this.axHwpCtrl1);
							}
						}
					}
					if (list52.Count > 0 && list52.Contains(array25[7]))
					{
						string fieldName = str3 + "n";
						if (this.axHwpCtrl1.MoveToField(fieldName))
						{
							this.set_field_backcolor("", 13368830, 0, this.axHwpCtrl1);
						}
						if (flag3)
						{
							fieldName = str3 + "nd";
							if (this.axHwpCtrl1.MoveToField(fieldName))
							{
								this.set_field_backcolor("", 13368830, 0, this.axHwpCtrl1);
							}
						}
					}
					if (flag_hangsa && this.is_hangsa_by_sgno(array25[2], Connsj))
					{
						string fieldName = str3 + "n";
						if (this.axHwpCtrl1.MoveToField(fieldName))
						{
							this.set_field_backcolor("", Color.LightCyan, 0, this.axHwpCtrl1);
						}
						if (flag3)
						{
							fieldName = str3 + "nd";
							if (this.axHwpCtrl1.MoveToField(fieldName))
							{
								this.set_field_backcolor("", Color.LightCyan, 0, this.axHwpCtrl1);
							}
						}
					}
				}
			}
			// The template has 13 subject rows; rows not used by a subject are deleted.
			if (list57.Count < 13)
			{
				for (int num37 = list57.Count; num37 < 13; num37++)
				{
					this.axHwpCtrl1.MoveToField(text34 + this.conv_2num(num37.ToString()));
					this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
					this.axHwpCtrl1.Run("TableDeleteRow");
				}
			}
			// If there are no events, the event row is removed; otherwise it joins the first
			// height pass.
			if (text23 == "")
			{
				this.axHwpCtrl1.MoveToField("#$g1");
				this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
				this.axHwpCtrl1.Run("TableDeleteRow");
			}
			else
			{
				this.axHwpCtrl1.PutFieldText("#$g1", text23);
				this.haa1.Add("#$g1");
			}
			// While the document is one page, each listed row is grown one step. If growing a row
			// adds a page, the grown rows are shrunk from the most recent backwards. The whole
			// adjustment stops after four shrinks have each left the page count as it was. Passes
			// 0 and 5 use haa1, and the other passes use haa.
			if (adjust_height)
			{
				int pageCount = this.axHwpCtrl1.PageCount;
				if (pageCount == 1)
				{
					List<string> list86 = new List<string>();
					bool flag16 = false;
					for (int num39 = 0; num39 < this.adj_max; num39++)
					{
						List<string> list87 = this.haa1;
						if (num39 >= 1 && num39 != 5)
						{
							list87 = this.haa;
						}
						for (int num40 = 0; num40 < list87.Count; num40++)
						{
							string text45 = list87[num40];
							list86.Add(text45);
							this.axHwpCtrl1.MoveToField(text45);
							this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
							this.axHwpCtrl1.Run("TableResizeDown");
							if (this.axHwpCtrl1.PageCount != pageCount)
							{
								int num41 = 0;
								for (int num42 = list86.Count - 1; num42 >= 0; num42--)
								{
									this.axHwpCtrl1.MoveToField(list86[num42]);
									this.axHwpCtrl1.Run("TableCellBlockExtendAbs");
									this.axHwpCtrl1.Run("TableResizeUp");
									if (this.axHwpCtrl1.PageCount == pageCount)
									{
										num41++;
										if (num41 >= 4)
										{
											flag16 = true;
											break;
										}
									}
								}
								if (flag16)
								{
									break;
								}
							}
							if (text2 != "" && this.edit_filename == "")
							{
								text2 += ".";
								this.panel_progress.Refresh();
								graphics.DrawString(text2, this.Font, Brushes.Black, 5f, 8f);
							}
						}
						if (flag16)
						{
							break;
						}
					}
				}
				else
				{
					// If the document is already longer than one page, the bottom margin is set to
					// 500 and the footer removed. If it is still too long, the top margin is set
					// to 1000 and the header removed.
					DHwpAction dHwpAction2 = (DHwpAction)this.axHwpCtrl1.CreateAction("PageSetup");
					DHwpParameterSet dispatch2 = (DHwpParameterSet)dHwpAction2.CreateSet();
					dHwpAction2.GetDefault(dispatch2);
					dispatch2.SetItem("ApplyTo", 3);
					DHwpParameterSet dispatch3 = (DHwpParameterSet)dispatch2.CreateItemSet("PageDef", "PageDef");
					dispatch3.SetItem("BottomMargin", 500);
					dispatch3.SetItem("FooterLen", 0);
					dHwpAction2.Execute(dispatch2);
					if (this.axHwpCtrl1.PageCount > 1)
					{
						dispatch3.SetItem("TopMargin", 1000);
						dispatch3.SetItem("HeaderLen", 0);
						dHwpAction2.Execute(dispatch2);
					}
					// This flag records that the page margins were changed for this document.
					this.page_margin_edit = true;
				}
			}
			if (graphics != null)
			{
				graphics.Dispose();
			}
			// The cursor is placed on the title field before saving.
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
