/*
 * Opens the form with jj 0 and a folder that has no database, then reads private controls by
 * reflection to check that the HWP control exists, the PDF button is visible and both cloud
 * buttons are disabled.
 */
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class WindowTests
    {
        [Fact]
        public void window_opens_with_controls_and_cloud_buttons_off_for_unregistered_user()
        {
            TestEnv.make_workdir();
            var f = TestEnv.show_form(0, "nodb/");
            Assert.NotNull(TestEnv.get<AxHWPCONTROLLib.AxHwpCtrl>(f, "axHwpCtrl1"));
            Assert.True(TestEnv.get<Button>(f, "button_pdf").Visible);
            Assert.False(TestEnv.get<Button>(f, "button_cloudweek").Enabled);
            Assert.False(TestEnv.get<Button>(f, "button_gaup").Enabled);
            f.Close();
        }
    }
}
