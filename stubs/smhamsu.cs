// Stand-in for the program's sign-in and registration service (smhamsu.Class1).
// Sign-in lets the code run (a test may set refuse_login to have it refused); the registration
// check always answers "not registered". See README.
namespace dravalio.schoolmaster.smhamsu
{
    public class Class1
    {
        /// <summary>
        /// 등록 사용자가 아니면 true. 이 대역은 언제나 등록되지 않은 사용자로 답한다.
        /// </summary>
        public static bool reg_user_not()
        {
            return true;
        }

        /// <summary>
        /// 시험에서만 켠다: 로그인이 거절된다.
        /// </summary>
        public static bool refuse_login = false;

        /// <summary>
        /// 로그인 확인
        /// </summary>
        public bool loginuserok(bool showmessage = true)
        {
            return !refuse_login;
        }
    }
}
