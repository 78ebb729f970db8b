/*
 * Checks how FormUtils turns WinForms button sets into ordered DialogResult arrays and message
 * icons into system icons, calling both methods directly with no form shown.
 */
using System.Drawing;
using System.Windows.Forms;
using PELDEBEX.Library.FormLibrary;
using Xunit;
using static System.Windows.Forms.DialogResult;

namespace Tests
{
    public class FormUtilsTests
    {
        [Fact]
        public void SwitchButtonsGivesTheResultsInButtonOrder()
        {
            Assert.Equal(new[] { Abort, Retry, Ignore }, FormUtils.SwitchButtons(MessageBoxButtons.AbortRetryIgnore));
            Assert.Equal(new[] { OK }, FormUtils.SwitchButtons(MessageBoxButtons.OK));
            Assert.Equal(new[] { OK, Cancel }, FormUtils.SwitchButtons(MessageBoxButtons.OKCancel));
            Assert.Equal(new[] { Retry, Cancel }, FormUtils.SwitchButtons(MessageBoxButtons.RetryCancel));
            Assert.Equal(new[] { Yes, No }, FormUtils.SwitchButtons(MessageBoxButtons.YesNo));
            Assert.Equal(new[] { Yes, No, Cancel }, FormUtils.SwitchButtons(MessageBoxButtons.YesNoCancel));
            // A value outside the enum gives an empty array rather than throwing.
            Assert.Empty(FormUtils.SwitchButtons((MessageBoxButtons)99));
        }

        [Fact]
        public void SwitchIconsMapsTheSharedValuesAndNone()
        {
            // Several MessageBoxIcon names share one value, so Information is checked against
            // Asterisk, and both Error and Stop against Hand.
            Assert.Same(SystemIcons.Asterisk, FormUtils.SwitchIcons(MessageBoxIcon.Information));
            Assert.Same(SystemIcons.Hand, FormUtils.SwitchIcons(MessageBoxIcon.Error));
            Assert.Same(SystemIcons.Hand, FormUtils.SwitchIcons(MessageBoxIcon.Stop));
            Assert.Same(SystemIcons.Warning, FormUtils.SwitchIcons(MessageBoxIcon.Exclamation));
            Assert.Same(SystemIcons.Question, FormUtils.SwitchIcons(MessageBoxIcon.Question));
            // None gives null, so the box lays out without an icon.
            Assert.Null(FormUtils.SwitchIcons(MessageBoxIcon.None));
        }
    }
}
