using System;
using System.IO;
using System.Windows.Forms;
using dravalio.schoolmaster.inicls;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// 지금 문서를 bin\{학년}_{반} 으로 저장해서 클라우드에 h_{학기}_{주}_{학년}_{반} 으로 올린다.
        /// </summary>
        private bool upload_weekhwp()
        {
            bool isloginpriv = new smhamsu.Class1().loginuserok(true);
            if (!isloginpriv)
            {
                return false;
            }
            //----여기부터~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
            if (!Directory.Exists("bin"))
            {
                Directory.CreateDirectory("bin");
            }
            if (ayear == "")
            {
                ayear = IniControl.getIni(".\\usd.ini", "login", "ayear");
            }

            string aban = conv_2_isnum(IniControl.getIni(".\\usd.ini", "login", "aban"));

            string orgfname = "h_" + this.week_hakgi + "_" + this.week_weekt + "_" + ayear + "_" + aban;
            string fname = "bin\\" + ayear + "_" + aban;
            string fromwebfolder = "jugan/" + week_hakgi + "/";

            //로컬에 저장
            this.axHwpCtrl1.SaveAs(fname, "HWP", "lock:FALSE");

            web_hamsu.Form1 fxweb = new web_hamsu.Form1(1);
            bool rst = fxweb.up_one_file_zip(fromwebfolder, fname, "0", orgfname, "클라우드에 자료를 올리고 있습니다", "성공적으로 자료를 올렸습니다.");
            if (rst)
            {
                show_popup_message("성공적으로 " + this.Week_hakgi + "학기 " + week_weekt +
                    "주의 우리반-주간학습 내용을 클라우드에 올렸습니다.", kjuclass.Form1.image_selection.image0);
            }
            else
            {
                show_popup_message("우리반-주간학습 내용을 클라우드에 올리는 데 실패했습니다.", kjuclass.Form1.image_selection.image2);
            }
            return rst;
            //----여기까지~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        }

        /// <summary>
        /// 클라우드의 이번 주 우리반 주간학습을 내려받아 창에 연다.
        /// </summary>
        private void download_weekhwp_open()
        {
            string fname = download_weekhwp();
            if (fname == "")
            {
                return;
            }
            axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
            axHwpCtrl1.Open(fname);
            axHwpCtrl1.Focus();
        }

        /// <summary>
        /// 클라우드 파일 이름에 쓸 반 번호. 숫자면 그 수("02" → "2"), 아니면 글자마다 문자 번호를 잇는다("가" → "44032").
        /// </summary>
        private string conv_2_isnum(string aban)
        {
            int n;
            if (int.TryParse(aban, out n))
            {
                return n.ToString();
            }
            string returnstr = "";
            foreach (char c in aban)
            {
                returnstr += ((int)c).ToString();
            }
            return returnstr;
        }
    }
}
