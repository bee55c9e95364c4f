using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.kjuclass
{
    /// <summary>
    /// 메시지 상자
    /// </summary>
    public class Form1 : Form
    {
        public enum image_selection { warning, image0, image2, image5, image6 }
        public enum poptext_aligion { _학부모확인, 리치 }

        public int kju_margin_x { get; set; }
        public bool kju_image_view { get; set; }
        public Size kju_image_size { get; set; }
        public image_selection kju_image { get; set; }
        public Point kju_Parent_location { get; set; }
        public Size kju_Parent_size { get; set; }
        public int kju_X_move { get; set; }
        public int kju_button_width { get; set; }

        public Form1(int kind, bool b, string message, string btn1, string btn2, string btn3, poptext_aligion align)
        {
            throw new NotImplementedException("issue #6");
        }
    }
}
