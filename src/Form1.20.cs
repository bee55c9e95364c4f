using System;
using System.Windows.Forms;

namespace dravalio.schoolmaster.hmake_week
{
    public sealed partial class Form1 : Form
    {
        /// <summary>
        /// 페이지에 알맞게 주간학습양식(0_0 이 든 표)의 높이를 자동 조절한다. 표가 한 쪽을 넘으면 쪽 단위로 맞춘다.
        /// </summary>
        private void adjust_height_page()
        {
            int page_height = get_pageheight_useful(axHwpCtrl1);
            string fixfile = set_tableheight_allcell_usingxml(page_height, 0, "", "", "0_0", false, true);
            // 저장파일 없이 조절하면 결과는 임시파일에만 남으므로 다시 연다.
            if (fixfile != "")
            {
                axHwpCtrl1.RegisterModule("FilePathCheckDLL", modulename);
                axHwpCtrl1.Open(fixfile);
            }
        }
    }
}
