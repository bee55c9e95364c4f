// 주간학습 창을 띄우는 예. 이 창을 띄우는 본 프로그램이 없으므로 그 몫만 한다:
// Form1 을 만들고 인자로 Week_* 를 정한 뒤 실행한다. 작업 폴더(workdir)에서 MONO_IOMAP=all 로 실행.
// 인자: 양식번호(0~4) 학년 반 DB폴더 학기 주 [기간]. 여러 반을 한 문서로: DB폴더를 , 로 잇는다 (학년, 반은 각 폴더의 usd.ini)
using System;
using System.Windows.Forms;

namespace example
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var f = new dravalio.schoolmaster.hmake_week.Form1();
            f.Week_mainform = !args[3].Contains(",");
            f.Week_dblist.AddRange(args[3].Split(','));
            f.Week_jj = int.Parse(args[0]);
            f.Week_syear = args[1];
            f.Week_aban = args[2];
            f.Week_dbpath = args[3];
            f.Week_hakgi = args[4];
            f.Week_weekt = args[5];
            f.Week_gigan = args.Length > 6 ? args[6] : "";
            // 본 프로그램이 학급 주간학습 창에 켜는 것: 높이맞춤·클라우드 단추, 닫을 때 가정통신 복사, 학년공유 자동 받기와 붙이기
            f.Week_button_visual = f.Week_copy_clipboard_gajungtong = f.Week_autodownga = f.Week_add_gajungtong = true;
            Application.Run(f);
        }
    }
}
