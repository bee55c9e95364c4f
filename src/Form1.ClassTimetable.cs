/*
 * Builds a weekly class timetable inside an open HWP document. It reads one week's rows from
 * year_table over OLE DB and sorts them into per-day, per-period subject grids plus per-day event
 * text. It then drives the HWP control's table commands to split, merge, name and fill cells
 * around the field "##t0". The smm.ini key jugan/ga_timetable picks the layout: "0" puts days in
 * rows and periods in columns, and any other value puts days in columns and periods in rows. Each
 * table step starts from the cursor position the step before it left, so the order of Run calls is
 * part of the logic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;
using dravalio.schoolmaster.inicls;
using System.IO;
using System.Data.OleDb;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// Fills the template table for week weekt from an already open connection. hakgi picks
        /// which side of st2 the ano column must fall on. If the document has no anchor field,
        /// nothing is drawn.
        /// </summary>
        private void set_wtime_table(string weekt, string hakgi, string st2, AxHwpCtrl axHwpCtrl, OleDbConnection Conny)
        {
            // Period subjects per day, with ten slots each for period indexes 0-9. An empty string
            // means no class, and these values later decide lastday and max_chasi.
            string[] subj_mon = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] subj_tue = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] subj_wed = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] subj_thu = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] subj_fri = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] subj_sat = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            // chasi_subj[day][period] holds the six arrays above, not copies, so a write through
            // it is seen through subj_sat and the other named arrays.
            string[][] chasi_subj = new string[][]
            {
                subj_mon,
                subj_tue,
                subj_wed,
                subj_thu,
                subj_fri,
                subj_sat
            };
            // chasi_ilsu marks the single periods whose row had ilsu "4"; those cells get extra
            // font styling when drawn.
            string[] ilsu_mon = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] ilsu_tue = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] ilsu_wed = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] ilsu_thu = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] ilsu_fri = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[] ilsu_sat = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };
            string[][] chasi_ilsu = new string[][]
            {
                ilsu_mon,
                ilsu_tue,
                ilsu_wed,
                ilsu_thu,
                ilsu_fri,
                ilsu_sat
            };
            // Holds, per day, the ilsu of the last row read for that day. It decides whether the
            // day is drawn as separate periods or as one merged cell.
            string[] day_ilsu = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                ""
            };
            // Collects, per day, the subjects of event-type rows, each followed by a space.
            string[] day_hangsa = new string[]
            {
                "",
                "",
                "",
                "",
                "",
                ""
            };
            // The rows are split at st2 by ano: hakgi "2" takes ano >= st2, and any other hakgi
            // takes ano < st2.
            string cmdText = "Select asubj, ailsu, aday, achasi From year_table Where aweekt = ? and ano < ? order by ano";
            if (hakgi == "2")
            {
                cmdText = "Select asubj, ailsu, aday, achasi From year_table Where aweekt = ? and ano >= ? order by ano";
            }
            OleDbCommand comm = new OleDbCommand(cmdText, Conny);
            // OleDb binds '?' parameters by position, not by name, so weekt must be added before
            // the st2 value.
            comm.Parameters.AddWithValue("?", (object)weekt ?? DBNull.Value);
            int stNo;
            // When st2 parses, it is bound as an int so the ano comparison is numeric. Otherwise
            // the raw string, or DBNull for null, is bound.
            if (int.TryParse(st2, out stNo))
            {
                comm.Parameters.AddWithValue("?", stNo);
            }
            else
            {
                comm.Parameters.AddWithValue("?", (object)st2 ?? DBNull.Value);
            }
            // Rows arrive in ano order, so a later row for the same day overwrites day_ilsu, and a
            // later row for the same period overwrites its subject.
            OleDbDataReader reader = comm.ExecuteReader();
            while (reader.Read())
            {
                string ilsu = reader[1].ToString();
                // yuilidx turns the aday text into the index used by all six-slot arrays. An index
                // outside 0-5 throws on the next line, which is outside any try, and leaves the
                // method.
                int day = yuilidx(reader[2].ToString());
                day_ilsu[day] = ilsu;
                // These ilsu codes append the row's subject to the day's event text. For example,
                // rows "A" then "B" give "A B ", which is trimmed only when drawn.
                if (ilsu == "6" || ilsu == "3" || ilsu == "31" || ilsu == "0" || ilsu == "50")
                {
                    try
                    {
                        day_hangsa[day] = day_hangsa[day] + reader[0].ToString() + " ";
                    }
                    catch { }
                }
                else if (ilsu == "1" || ilsu == "5" || ilsu == "11")
                {
                    try
                    {
                        // achasi is used directly as the slot index. A non-number or a value
                        // outside 0-9 is swallowed by the catch and the row is dropped.
                        chasi_subj[day][int.Parse(reader[3].ToString())] = conv_dd_young(reader[0].ToString());
                    }
                    catch { }
                }
                else if (ilsu == "4")
                {
                    try
                    {
                        // Same as the branch above, but it also flags the period so the drawing
                        // loop can restyle that one cell.
                        int chasi = int.Parse(reader[3].ToString());
                        chasi_subj[day][chasi] = conv_dd_young(reader[0].ToString());
                        chasi_ilsu[day][chasi] = ilsu;
                    }
                    catch { }
                }
            }
            reader.Close();
            // Any ini value other than "0", including an empty or missing one, keeps the
            // days-as-columns layout.
            string ga_timetable = "1";
            if (IniControl.getIni(".\\smm.ini", "jugan", "ga_timetable") == "0")
            {
                ga_timetable = "0";
            }
            // lastday is the last day index (4 = Friday). It only becomes 5 when Saturday has a
            // per-period entry, so Saturday events alone do not add a Saturday.
            int lastday = 4;
            int chasi_count = 6;
            string[] sat_chasi = subj_sat;
            for (int i = 0; i < sat_chasi.Length; i++)
            {
                if (sat_chasi[i] != "")
                {
                    lastday = 5;
                    break;
                }
            }
            // max_chasi ends as the highest filled period index, but never below 5 when days are
            // rows or below 3 when days are columns.
            int max_chasi = 5;
            if (ga_timetable == "1")
            {
                max_chasi = 3;
            }
            string[][] day_rows = chasi_subj;
            for (int i = 0; i < day_rows.Length; i++)
            {
                string[] day_row = day_rows[i];
                for (int j = 0; j < day_row.Length; j++)
                {
                    // The arrays have ten slots, so max_chasi stays at most 9 and chasi_count at
                    // most 10. That keeps every later chasi_subj[d][chasi] and
                    // chasi_ilsu[d][chasi] read in range.
                    if (day_row[j] != "" && j > max_chasi)
                    {
                        max_chasi = j;
                    }
                }
            }
            // chasi_count is the period count. Days as rows keep at least 6; days as columns use
            // max_chasi + 1 (at least 4). Example: a Wednesday entry at index 7 gives max_chasi = 7
            // and chasi_count = 8 in both modes.
            if (ga_timetable == "0")
            {
                if (max_chasi > 5)
                {
                    chasi_count = max_chasi + 1;
                }
            }
            else
            {
                chasi_count = max_chasi + 1;
            }
            if (ga_timetable == "0")
            {
                // Every table walk starts from this field. MoveToField is called again before each
                // walk because the previous walk leaves the cursor elsewhere.
                string anchor = "##t0";
                // Selects the cells to the right of and below the anchor field, then splits them
                // into chasi_count period columns.
                if (axHwpCtrl.MoveToField(anchor, true, true, false))
                {
                    axHwpCtrl.Run("TableRightCell");
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableLowerCell");
                    seperate_col(chasi_count, axHwpCtrl);
                    // Column widths are redistributed only when the period count differs from 6.
                    if (chasi_count != 6)
                    {
                        axHwpCtrl.Run("TableDistributeCellWidth");
                    }
                    // Walks the header row, naming the cells ##t0_00, ##t0_01 and so on and
                    // filling them with 1, 2 and so on, so later steps can reach them by field
                    // name.
                    axHwpCtrl.MoveToField(anchor, true, true, false);
                    for (int k = 0; k < chasi_count; k++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string head_field = anchor + "_0" + k.ToString();
                        axHwpCtrl.SetCurFieldName(head_field, 0U, "", 0U);
                        axHwpCtrl.PutFieldText(head_field, (k + 1).ToString());
                    }
                }
                // From the cell under the anchor, selects across the first body row so that
                // seperate_cellline can add the remaining day rows.
                if (axHwpCtrl.MoveToField(anchor, true, true, false))
                {
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    for (int l = 0; l < chasi_count; l++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                    }
                    // seperate_cellline gets lastday here and chasi_count - 1 in the other layout.
                    // In both cases that is one less than the number of rows the fill loop then
                    // walks.
                    seperate_cellline(axHwpCtrl, lastday);
                    // Heights are redistributed only when a Saturday row was added. The selection
                    // spans chasi_count cells across and lastday more rows down.
                    if (lastday != 4 && axHwpCtrl.MoveToField(anchor, true, true, false))
                    {
                        axHwpCtrl.Run("TableLowerCell");
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        for (int m = 0; m < chasi_count; m++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }
                        for (int n = 0; n < lastday; n++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableDistributeCellHeight");
                    }
                    int blue = ColorTranslator.ToWin32(Color.Blue);
                    // Weekday labels Monday to Saturday, indexed like the day arrays.
                    string[] yuil = new string[]
                    {
                        "월",
                        "화",
                        "수",
                        "목",
                        "금",
                        "토"
                    };
                    axHwpCtrl.MoveToField(anchor, true, true, false);
                    string day_field = "";
                    // Loops from Monday to lastday. After the first day, the cursor goes back to
                    // the previous day's label field, so one TableLowerCell reaches the next day's
                    // label cell.
                    for (int d = 0; d < lastday + 1; d++)
                    {
                        if (d != 0)
                        {
                            axHwpCtrl.MoveToField(day_field, true, true, false);
                        }
                        axHwpCtrl.Run("TableLowerCell");
                        day_field = anchor + "_" + yuil[d];
                        axHwpCtrl.SetCurFieldName(day_field, 0U, "", 0U);
                        axHwpCtrl.PutFieldText(day_field, yuil[d]);
                        // Only these ilsu values draw a day as separate periods. Any other value,
                        // including the empty one for a day with no rows, draws one merged cell
                        // with day_hangsa.
                        if (day_ilsu[d] == "1" || day_ilsu[d] == "5" || day_ilsu[d] == "11" || day_ilsu[d] == "4")
                        {
                            int day_no = d + 1;
                            for (int chasi = 0; chasi < chasi_count; chasi++)
                            {
                                axHwpCtrl.Run("TableRightCell");
                                // Cell fields are the anchor, an underscore, the 1-based day, then
                                // the period index with no separator. For example, Wednesday
                                // period index 7 gives "##t0_37".
                                string cell_field = anchor + "_" + day_no.ToString() + chasi.ToString();
                                axHwpCtrl.SetCurFieldName(cell_field, 0U, "", 0U);
                                axHwpCtrl.PutFieldText(cell_field, chasi_subj[d][chasi]);
                                if (chasi_ilsu[d][chasi] == "4")
                                {
                                    // Called right after PutFieldText, while the cursor is still
                                    // in this period's cell.
                                    set_fieldsell_font("", "궁서", blue, false, false, true, axHwpCtrl);
                                }
                            }
                        }
                        else
                        {
                            // Selects the day's whole row of chasi_count cells and merges it into
                            // one.
                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            int day_no = d + 1;
                            for (int k = 1; k < chasi_count; k++)
                            {
                                axHwpCtrl.Run("TableRightCell");
                            }
                            axHwpCtrl.Run("TableMergeCell");
                            string merged_field = anchor + "_" + day_no.ToString();
                            axHwpCtrl.SetCurFieldName(merged_field, 0U, "", 0U);
                            axHwpCtrl.PutFieldText(merged_field, day_hangsa[d].Trim());
                            Color color;
                            int fillcolor;
                            // Days with ilsu "6" get blue text and one fill value. Every other
                            // merged day gets red text and the other fill value, including a day
                            // with no rows, whose cell is left empty.
                            if (day_ilsu[d] == "6")
                            {
                                color = Color.Blue;
                                fillcolor = 16777200;
                            }
                            else
                            {
                                color = Color.Red;
                                fillcolor = 16119285;
                            }
                            set_fieldsell_font("", "궁서", color, true, false, false, axHwpCtrl);
                            set_field_backcolor(merged_field, fillcolor, axHwpCtrl);
                        }
                    }
                    return;
                }
            }
            else
            {
                // Days-as-columns layout: the same sequence of steps with rows and columns
                // swapped.
                string[] yuil = new string[]
                {
                    "월",
                    "화",
                    "수",
                    "목",
                    "금",
                    "토"
                };
                string anchor = "##t0";
                // Splits the block right of the anchor into day columns, then names and fills the
                // day header cells.
                if (axHwpCtrl.MoveToField(anchor, true, true, false))
                {
                    axHwpCtrl.Run("TableRightCell");
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableLowerCell");
                    // Splits into lastday + 1 day columns, i.e. 5 or 6.
                    seperate_col(lastday + 1, axHwpCtrl);
                    axHwpCtrl.MoveToField(anchor, true, true, false);
                    for (int d = 0; d < lastday + 1; d++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        // Day headers become fields anchor plus "_0" plus the label, for Monday
                        // through the last day.
                        string head_field = anchor + "_0" + yuil[d];
                        axHwpCtrl.SetCurFieldName(head_field, 0U, "", 0U);
                        axHwpCtrl.PutFieldText(head_field, yuil[d]);
                    }
                }
                // From the cell under the anchor, selects across the first body row so the
                // remaining period rows can be added.
                if (axHwpCtrl.MoveToField(anchor, true, true, false))
                {
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    for (int l = 0; l < lastday + 1; l++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                    }
                    seperate_cellline(axHwpCtrl, chasi_count - 1);
                    // Unlike the other layout, the height distribution always runs. It starts at
                    // the anchor itself, so the header row is in the selection: lastday + 1 cells
                    // across and chasi_count rows down.
                    if (axHwpCtrl.MoveToField(anchor, true, true, false))
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        for (int m = 0; m < lastday + 1; m++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }
                        for (int n = 0; n < chasi_count; n++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableDistributeCellHeight");
                    }
                    axHwpCtrl.MoveToField(anchor, true, true, false);
                    // Fills the left column with period numbers 1 to chasi_count, in fields
                    // ##t0time_0, ##t0time_1 and so on.
                    for (int chasi = 0; chasi < chasi_count; chasi++)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                        string time_field = anchor + "time_" + chasi.ToString();
                        axHwpCtrl.SetCurFieldName(time_field, 0U, "", 0U);
                        axHwpCtrl.PutFieldText(time_field, (chasi + 1).ToString());
                    }
                    int blue = ColorTranslator.ToWin32(Color.Blue);
                    axHwpCtrl.MoveToField(anchor, true, true, false);
                    string day_field = "";
                    for (int d = 0; d < lastday + 1; d++)
                    {
                        if (d != 0)
                        {
                            axHwpCtrl.MoveToField(day_field, true, true, false);
                        }
                        // Moves onto day d's header cell. Each pass after the first begins from
                        // the previous day's header field, so one TableRightCell reaches the next
                        // day.
                        axHwpCtrl.Run("TableRightCell");
                        day_field = anchor + yuil[d];
                        // Names the header cell again, as the anchor directly followed by the day
                        // label, and that name is the return point for the next pass. No text is
                        // written here, so the label already put in the cell stays.
                        axHwpCtrl.SetCurFieldName(day_field, 0U, "", 0U);
                        if (day_ilsu[d] == "1" || day_ilsu[d] == "5" || day_ilsu[d] == "11" || day_ilsu[d] == "4")
                        {
                            int day_no = d + 1;
                            for (int chasi = 0; chasi < chasi_count; chasi++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                                // In this layout, the day and the period are separated by an
                                // underscore. For example, Wednesday period index 7 gives
                                // "##t0_3_7".
                                string cell_field = anchor + "_" + day_no.ToString() + "_" + chasi.ToString();
                                axHwpCtrl.SetCurFieldName(cell_field, 0U, "", 0U);
                                axHwpCtrl.PutFieldText(cell_field, chasi_subj[d][chasi]);
                                if (chasi_ilsu[d][chasi] == "4")
                                {
                                    set_fieldsell_font("", "궁서", blue, false, false, true, axHwpCtrl);
                                }
                            }
                        }
                        else
                        {
                            // Selects the day's column of chasi_count cells downward and merges it.
                            axHwpCtrl.Run("TableLowerCell");
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            int day_no = d + 1;
                            for (int k = 1; k < chasi_count; k++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }
                            axHwpCtrl.Run("TableMergeCell");
                            string merged_field = anchor + "_" + day_no.ToString();
                            axHwpCtrl.SetCurFieldName(merged_field, 0U, "", 0U);
                            axHwpCtrl.PutFieldText(merged_field, day_hangsa[d].Trim());
                            Color color;
                            int fillcolor;
                            // Same colour choice as in the days-as-rows layout: ilsu "6" gets
                            // blue, and everything else gets red.
                            if (day_ilsu[d] == "6")
                            {
                                color = Color.Blue;
                                fillcolor = 16777200;
                            }
                            else
                            {
                                color = Color.Red;
                                fillcolor = 16119285;
                            }
                            set_fieldsell_font("", "궁서", color, true, false, false, axHwpCtrl);
                            set_field_backcolor(merged_field, fillcolor, axHwpCtrl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a "Table" parameter set, puts jj into the LineWrap item of its "Cell" sub-set,
        /// and assigns the set to the control's CellShape.
        /// </summary>
        private void set_one_line(int jj, AxHwpCtrl axHwpCtrl)
        {
            DHwpParameterSet pset = (DHwpParameterSet)axHwpCtrl.CreateSet("Table");
            ((DHwpParameterSet)pset.CreateItemSet("Cell", "Cell")).SetItem("LineWrap", jj);
            axHwpCtrl.CellShape = pset;
        }
    }

}
