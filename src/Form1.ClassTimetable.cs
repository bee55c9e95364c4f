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
        private void set_wtime_table(string weekt, string hakgi, string st2, AxHwpCtrl axHwpCtrl, OleDbConnection Conny)
        {
            string[] array = new string[]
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
            string[] array2 = new string[]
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
            string[] array3 = new string[]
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
            string[] array4 = new string[]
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
            string[] array5 = new string[]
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
            string[] array6 = new string[]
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
            string[][] array7 = new string[][]
            {
                array,
                array2,
                array3,
                array4,
                array5,
                array6
            };
            string[] array8 = new string[]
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
            string[] array9 = new string[]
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
            string[] array10 = new string[]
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
            string[] array11 = new string[]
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
            string[] array12 = new string[]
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
            string[] array13 = new string[]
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
            string[][] array14 = new string[][]
            {
                array8,
                array9,
                array10,
                array11,
                array12,
                array13
            };
            string text = "";
            string text2 = "";
            string text3 = "";
            string text4 = "";
            string text5 = "";
            string text6 = "";
            string[] array15 = new string[]
            {
                text,
                text2,
                text3,
                text4,
                text5,
                text6
            };
            string text7 = "";
            string text8 = "";
            string text9 = "";
            string text10 = "";
            string text11 = "";
            string text12 = "";
            string[] array16 = new string[]
            {
                text7,
                text8,
                text9,
                text10,
                text11,
                text12
            };
            // Term 1 takes rows with ano below st2, term 2 rows from st2 up. ano is the sort key
            // for the reader loop.
            string cmdText = "Select asubj, ailsu, aday, achasi From year_table Where aweekt = ? and ano < ? order by ano";
            if (hakgi == "2")
            {
                cmdText = "Select asubj, ailsu, aday, achasi From year_table Where aweekt = ? and ano >= ? order by ano";
            }
            OleDbCommand oleDbCommand = new OleDbCommand(cmdText, Conny);
            // OLE DB binds ? parameters by position, so aweekt must be added before the ano bound.
            oleDbCommand.Parameters.AddWithValue("?", (object)weekt ?? DBNull.Value);
            int stNo;
            // A numeric st2 is bound as an int so ano compares as a number. For example, "12"
            // binds 12.
            if (int.TryParse(st2, out stNo))
            {
                oleDbCommand.Parameters.AddWithValue("?", stNo);
            }
            else
            {
                oleDbCommand.Parameters.AddWithValue("?", (object)st2 ?? DBNull.Value);
            }
            OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
            while (oleDbDataReader.Read())
            {
                string value = oleDbDataReader[1].ToString();
                // The result indexes the six day arrays, so it must be 0 to 5. Unlike the parsing
                // below, this line is outside any try, so a bad value throws out of the method.
                int num = yuilidx(oleDbDataReader[2].ToString());
                // The last row read for a day (highest ano) sets that day's code, and that code
                // alone later picks per-period cells or one merged row.
                array15[num] = value;
                // Whole-day event codes: subjects are appended with a trailing space and trimmed
                // when written out.
                if (value == "6" || value == "3" || value == "31" || value == "0" || value == "50")
                {
                    try
                    {
                        array16[num] = array16[num] + oleDbDataReader[0].ToString() + " ";
                    }
                    catch { }
                }
                else if (value == "1" || value == "5" || value == "11")
                {
                    try
                    {
                        // achasi is the period index into a 10-slot row. A non-numeric value or
                        // one of 10 or more is swallowed by the catch and the entry is dropped.
                        array7[num][int.Parse(oleDbDataReader[3].ToString())] = conv_dd_young(oleDbDataReader[0].ToString());
                    }
                    catch { }
                }
                else if (value == "4")
                {
                    try
                    {
                        int num2 = int.Parse(oleDbDataReader[3].ToString());
                        array7[num][num2] = conv_dd_young(oleDbDataReader[0].ToString());
                        // Marks the slot so rendering can give it the blue 궁서 font.
                        array14[num][num2] = value;
                    }
                    catch { }
                }
            }
            oleDbDataReader.Close();
            // An ini value of "0" draws days as rows and periods as columns. Anything else,
            // including a missing key, draws days as columns.
            string text14 = "1";
            if (IniControl.getIni(".\\smm.ini", "jugan", "ga_timetable") == "0")
            {
                text14 = "0";
            }
            // num3 is the last day index (4 = Friday). It only becomes 5 when Saturday has a
            // per-period entry, so Saturday events alone do not add a Saturday.
            int num3 = 4;
            int num4 = 6;
            string[] array17 = array6;
            for (int i = 0; i < array17.Length; i++)
            {
                if (array17[i] != "")
                {
                    num3 = 5;
                    break;
                }
            }
            // num5 ends as the highest filled period index, but never below 5 when days are rows
            // or below 3 when days are columns.
            int num5 = 5;
            if (text14 == "1")
            {
                num5 = 3;
            }
            string[][] array18 = array7;
            for (int i = 0; i < array18.Length; i++)
            {
                string[] array19 = array18[i];
                for (int j = 0; j < array19.Length; j++)
                {
                    string text15 = array19[j];
                    if (text15 != "" && j > num5)
                    {
                        num5 = j;
                    }
                }
            }
            // num4 is the period count. Days as rows keep at least 6; days as columns use num5 + 1
            // (at least 4). Example: a Wednesday entry at index 7 gives num5 = 7 and num4 = 8 in
            // both modes.
            if (text14 == "0")
            {
                if (num5 > 5)
                {
                    num4 = num5 + 1;
                }
            }
            else
            {
                num4 = num5 + 1;
            }
            // Days-as-rows layout. Fields: header "##t0_0k", day label "##t0_월", cell "##t0_" +
            // (day+1) + period, e.g. day 0 period 3 is "##t0_13", merged row "##t0_" + (day+1).
            if (text14 == "0")
            {
                string text16 = "##t0";
                // Selects the cells to the right of and below the anchor field, then splits them
                // into num4 period columns.
                if (axHwpCtrl.MoveToField(text16, true, true, false))
                {
                    axHwpCtrl.Run("TableRightCell");
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableLowerCell");
                    seperate_col(num4, axHwpCtrl);
                    // Widths are redistributed only when the period count differs from its default
                    // of 6.
                    if (num4 != 6)
                    {
                        axHwpCtrl.Run("TableDistributeCellWidth");
                    }
                    axHwpCtrl.MoveToField(text16, true, true, false);
                    for (int k = 0; k < num4; k++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string text17 = text16 + "_0" + k.ToString();
                        axHwpCtrl.SetCurFieldName(text17, 0U, "", 0U);
                        int num6 = k + 1;
                        axHwpCtrl.PutFieldText(text17, num6.ToString());
                    }
                }
                if (axHwpCtrl.MoveToField(text16, true, true, false))
                {
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    for (int l = 0; l < num4; l++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                    }
                    seperate_cellline(axHwpCtrl, num3);
                    // Heights are redistributed only when a Saturday row was added.
                    if (num3 != 4 && axHwpCtrl.MoveToField(text16, true, true, false))
                    {
                        axHwpCtrl.Run("TableLowerCell");
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        for (int m = 0; m < num4; m++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }
                        for (int n = 0; n < num3; n++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableDistributeCellHeight");
                    }
                    int num7 = ColorTranslator.ToWin32(Color.Blue);
                    string[] array20 = new string[]
                    {
                        "월",
                        "화",
                        "수",
                        "목",
                        "금",
                        "토"
                    };
                    axHwpCtrl.MoveToField(text16, true, true, false);
                    string text18 = "";
                    // Each pass returns to the previous day's label field and steps one cell down,
                    // so the label must be named before moving right.
                    for (int num8 = 0; num8 < num3 + 1; num8++)
                    {
                        if (num8 != 0)
                        {
                            axHwpCtrl.MoveToField(text18, true, true, false);
                        }
                        axHwpCtrl.Run("TableLowerCell");
                        text18 = text16 + "_" + array20[num8];
                        axHwpCtrl.SetCurFieldName(text18, 0U, "", 0U);
                        string fieldText = array20[num8];
                        axHwpCtrl.PutFieldText(text18, fieldText);
                        // Only codes 1, 5, 11 and 4 get per-period cells. Every other code,
                        // including "" for a day with no rows, gets one merged, shaded cell
                        // holding the joined event text.
                        if (array15[num8] == "1" || array15[num8] == "5" || array15[num8] == "11" || array15[num8] == "4")
                        {
                            int num9 = num8 + 1;
                            for (int num10 = 0; num10 < num4; num10++)
                            {
                                axHwpCtrl.Run("TableRightCell");
                                string text19 = text16 + "_" + num9.ToString() + num10.ToString();
                                axHwpCtrl.SetCurFieldName(text19, 0U, "", 0U);
                                string fieldText2 = array7[num8][num10];
                                axHwpCtrl.PutFieldText(text19, fieldText2);
                                if (array14[num8][num10] == "4")
                                {
                                    set_fieldsell_font("", "궁서", num7, false, false, true, axHwpCtrl);
                                }
                            }
                        }
                        else
                        {
                            // Selects the day's whole row of num4 cells and merges it into one.
                            axHwpCtrl.Run("TableRightCell");
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            int num11 = num8 + 1;
                            for (int num12 = 1; num12 < num4; num12++)
                            {
                                axHwpCtrl.Run("TableRightCell");
                            }
                            axHwpCtrl.Run("TableMergeCell");
                            string text20 = text16 + "_" + num11.ToString();
                            axHwpCtrl.SetCurFieldName(text20, 0U, "", 0U);
                            string fieldText3 = array16[num8].Trim();
                            axHwpCtrl.PutFieldText(text20, fieldText3);
                            Color color;
                            int fillcolor;
                            // Code 6 is blue on its own fill. Every other merged day is red on a
                            // second fill.
                            if (array15[num8] == "6")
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
                            set_field_backcolor(text20, fillcolor, axHwpCtrl);
                        }
                    }
                    return;
                }
            }
            else
            {
                // Days-as-columns layout. Fields: header "##t0_0월", period label "##t0time_" + k,
                // cell "##t0_" + (day+1) + "_" + period, merged column "##t0_" + (day+1).
                string[] array21 = new string[]
                {
                    "월",
                    "화",
                    "수",
                    "목",
                    "금",
                    "토"
                };
                string text21 = "##t0";
                if (axHwpCtrl.MoveToField(text21, true, true, false))
                {
                    axHwpCtrl.Run("TableRightCell");
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableLowerCell");
                    // Splits into num3 + 1 day columns, i.e. 5 or 6.
                    seperate_col(num3 + 1, axHwpCtrl);
                    axHwpCtrl.MoveToField(text21, true, true, false);
                    for (int num13 = 0; num13 < num3 + 1; num13++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                        string value2 = text21 + "_0" + array21[num13];
                        axHwpCtrl.SetCurFieldName(value2, 0U, "", 0U);
                        axHwpCtrl.PutFieldText(value2, array21[num13]);
                    }
                }
                if (axHwpCtrl.MoveToField(text21, true, true, false))
                {
                    axHwpCtrl.Run("TableLowerCell");
                    axHwpCtrl.Run("TableCellBlockExtendAbs");
                    for (int num14 = 0; num14 < num3 + 1; num14++)
                    {
                        axHwpCtrl.Run("TableRightCell");
                    }
                    // Here height distribution always runs, because the period count varies.
                    seperate_cellline(axHwpCtrl, num4 - 1);
                    if (axHwpCtrl.MoveToField(text21, true, true, false))
                    {
                        axHwpCtrl.Run("TableCellBlockExtendAbs");
                        for (int num15 = 0; num15 < num3 + 1; num15++)
                        {
                            axHwpCtrl.Run("TableRightCell");
                        }
                        for (int num16 = 0; num16 < num4; num16++)
                        {
                            axHwpCtrl.Run("TableLowerCell");
                        }
                        axHwpCtrl.Run("TableDistributeCellHeight");
                    }
                    axHwpCtrl.MoveToField(text21, true, true, false);
                    for (int num17 = 0; num17 < num4; num17++)
                    {
                        axHwpCtrl.Run("TableLowerCell");
                        string text22 = text21 + "time_" + num17.ToString();
                        axHwpCtrl.SetCurFieldName(text22, 0U, "", 0U);
                        int num18 = num17 + 1;
                        axHwpCtrl.PutFieldText(text22, num18.ToString());
                    }
                    int num19 = ColorTranslator.ToWin32(Color.Blue);
                    axHwpCtrl.MoveToField(text21, true, true, false);
                    string text23 = "";
                    for (int num20 = 0; num20 < num3 + 1; num20++)
                    {
                        if (num20 != 0)
                        {
                            axHwpCtrl.MoveToField(text23, true, true, false);
                        }
                        // Names the day's top cell so the next pass can return to it and step
                        // right.
                        axHwpCtrl.Run("TableRightCell");
                        text23 = text21 + array21[num20];
                        axHwpCtrl.SetCurFieldName(text23, 0U, "", 0U);
                        if (array15[num20] == "1" || array15[num20] == "5" || array15[num20] == "11" || array15[num20] == "4")
                        {
                            int num21 = num20 + 1;
                            for (int num22 = 0; num22 < num4; num22++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                                string text24 = text21 + "_" + num21.ToString() + "_" + num22.ToString();
                                axHwpCtrl.SetCurFieldName(text24, 0U, "", 0U);
                                string fieldText4 = array7[num20][num22];
                                axHwpCtrl.PutFieldText(text24, fieldText4);
                                if (array14[num20][num22] == "4")
                                {
                                    set_fieldsell_font("", "궁서", num19, false, false, true, axHwpCtrl);
                                }
                            }
                        }
                        else
                        {
                            // Selects the day's column of num4 cells downward and merges it.
                            axHwpCtrl.Run("TableLowerCell");
                            axHwpCtrl.Run("TableCellBlockExtendAbs");
                            int num23 = num20 + 1;
                            for (int num24 = 1; num24 < num4; num24++)
                            {
                                axHwpCtrl.Run("TableLowerCell");
                            }
                            axHwpCtrl.Run("TableMergeCell");
                            string text25 = text21 + "_" + num23.ToString();
                            axHwpCtrl.SetCurFieldName(text25, 0U, "", 0U);
                            string fieldText5 = array16[num20].Trim();
                            axHwpCtrl.PutFieldText(text25, fieldText5);
                            Color color;
                            int fillcolor;
                            if (array15[num20] == "6")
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
                            set_field_backcolor(text25, fillcolor, axHwpCtrl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the table cell's LineWrap item to jj on the current cell shape.
        /// </summary>
        private void set_one_line(int jj, AxHwpCtrl axHwpCtrl)
        {
            DHwpParameterSet dhwpParameterSet = (DHwpParameterSet)axHwpCtrl.CreateSet("Table");
            ((DHwpParameterSet)dhwpParameterSet.CreateItemSet("Cell", "Cell")).SetItem("LineWrap", jj);
            axHwpCtrl.CellShape = dhwpParameterSet;
        }
    }

}
