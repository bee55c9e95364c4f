/*
 * Builds a small fixed dialog with a message label, an optional system icon and one to three
 * buttons, and ShowDialog returns the DialogResult of the button pressed. The constructor only
 * creates the controls, and all sizes and positions are computed in OnLoad. So the kju_ properties
 * must be set after construction and before the dialog is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dravalio.schoolmaster.kjuclass
{
    /// <summary>
    /// 메시지 상자: kind 만큼 단추(1~3)를 두고, 누른 단추의 DialogResult(예/아니오/취소, 단추 하나면 OK)를 돌려준다.
    /// </summary>
    public class Form1 : Form
    {
        public enum image_selection { warning, image0, image2, image5, image6 }
        public enum poptext_aligion { _학부모확인, 리치 }

        public int kju_margin_x { get; set; } = 10;
        public bool kju_image_view { get; set; }
        public Size kju_image_size { get; set; } = new Size(32, 32);
        public image_selection kju_image { get; set; }
        public Point kju_Parent_location { get; set; }
        public Size kju_Parent_size { get; set; }
        public int kju_X_move { get; set; }
        public int kju_button_width { get; set; } = 80;

        private Label label1 = new Label();
        private PictureBox pictureBox1 = new PictureBox();
        private Button[] buttons;

        public Form1(int kind, bool topmost, string message, string btn1, string btn2, string btn3, poptext_aligion align)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = topmost;
            Text = "";

            label1.Text = message;
            label1.AutoSize = true;
            // 학부모확인은 가운데, 리치는 왼쪽 정렬
            label1.TextAlign = align == poptext_aligion._학부모확인 ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            Controls.Add(label1);
            Controls.Add(pictureBox1);

            string[] texts = { btn1, btn2, btn3 };
            // Buttons take their text from btn1 to btn3 in order. Only kind 1 makes the first
            // button return OK. A kind of 0 or less still gets one button, but it returns Yes, and
            // a kind above 3 gets three buttons.
            DialogResult[] results = { kind == 1 ? DialogResult.OK : DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            buttons = new Button[Math.Max(1, Math.Min(kind, 3))];
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new Button { Text = texts[i], DialogResult = results[i] };
                Controls.Add(buttons[i]);
            }
            // Enter clicks the first button and Esc clicks the last. With one button, both keys
            // press the same button.
            AcceptButton = buttons[0];
            CancelButton = buttons[buttons.Length - 1];
        }

        /// <summary>
        /// 속성이 정해진 뒤 배치하고, 부모 창 가운데에서 kju_X_move 만큼 옮겨 띄운다.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            int m = kju_margin_x;
            int x = m;
            pictureBox1.Visible = kju_image_view;
            if (kju_image_view)
            {
                // The position of kju_image within image_selection picks the icon from this array,
                // so the two orders must stay in step.
                Icon[] icons = { SystemIcons.Warning, SystemIcons.Information, SystemIcons.Error, SystemIcons.Exclamation, SystemIcons.Question };
                pictureBox1.Image = icons[(int)kju_image].ToBitmap();
                pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
                pictureBox1.Bounds = new Rectangle(m, m, kju_image_size.Width, kju_image_size.Height);
                x += kju_image_size.Width + m;
            }
            Size ts = label1.PreferredSize;
            // The row height is the taller of the text and the icon, and the label is centred
            // vertically within it.
            int h = Math.Max(ts.Height, kju_image_view ? kju_image_size.Height : 0);
            label1.Location = new Point(x, m + (h - ts.Height) / 2);

            // Buttons sit right-aligned under the text, 6 px apart. For example, with margin 10,
            // no icon, text 200 wide and two 80-px buttons: bw = 166, w = max(210, 176) + 10 =
            // 220, and the buttons sit at x 44 and 130.
            int bw = buttons.Length * (kju_button_width + 6) - 6;
            int w = Math.Max(x + ts.Width, bw + m) + m;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Bounds = new Rectangle(w - m - bw + i * (kju_button_width + 6), h + m * 2, kju_button_width, 25);
            }
            ClientSize = new Size(w, h + m * 3 + 25);
            // The dialog is centred on the parent using its outer size and shifted only sideways
            // by kju_X_move. If the parent properties are left unset, both are empty and the box
            // lands partly off the top-left of the screen.
            Location = new Point(kju_Parent_location.X + (kju_Parent_size.Width - Width) / 2 + kju_X_move,
                kju_Parent_location.Y + (kju_Parent_size.Height - Height) / 2);
            base.OnLoad(e);
        }
    }
}
