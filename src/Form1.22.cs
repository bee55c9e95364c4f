using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;
using AxHWPCONTROLLib;
using HWPCONTROLLib;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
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
                    if (!axHwpCtrl.Open(hfile))
                    {
                        return false;
                    }
                    List<string> fields = new List<string>();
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
                            continue;
                        }
                        DHwpParameterSet item = (DHwpParameterSet)axHwpCtrl.CharShape;
                        if (fontj != "")
                        {
                            foreach (string fc in new string[] { "Hangul", "Latin", "Hanja", "Japanese", "Other", "Symbol", "User" })
                            {
                                item.SetItem("FaceName" + fc, fontj);
                            }
                        }
                        if (heightj != "")
                        {
                            item.SetItem("Height", int.Parse(heightj));
                        }
                        if (color1 >= 0)
                        {
                            item.SetItem("TextColor", color1);
                        }
                        if (color2 >= 0)
                        {
                            item.SetItem("ShadeColor", color2);
                        }
                        axHwpCtrl.CharShape = item;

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
            axHwpCtrl.MoveToField(field == "" ? "0_0" : field);
            axHwpCtrl.Run("Paste");
        }

        /// <summary>
        /// 표 맨 위 셀(field, 없으면 0_0)부터 아래로 내려가며 첫 셀에 글이 없는 행을 지운다.
        /// </summary>
        private void dell_table_top(string field, AxHwpCtrl axHwpCtrl)
        {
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
