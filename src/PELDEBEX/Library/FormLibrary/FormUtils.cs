/*
 * Translates WinForms message-box enums into the values a DevExpress message box takes: a button
 * set becomes an ordered array of DialogResult values, and an icon kind becomes a system icon or
 * null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PELDEBEX.Library.FormLibrary
{
    public static class FormUtils
    {
        public static DialogResult[] SwitchButtons(MessageBoxButtons buttons)
        {
            // Starts empty, so a value that matches none of the checks returns a zero-length array
            // rather than null. For example, YesNoCancel gives Yes, No, Cancel.
            var results = new DialogResult[] { };
            if (buttons == MessageBoxButtons.AbortRetryIgnore) results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
            if (buttons == MessageBoxButtons.OK) results = new[] { DialogResult.OK };
            if (buttons == MessageBoxButtons.OKCancel) results = new[] { DialogResult.OK, DialogResult.Cancel };
            if (buttons == MessageBoxButtons.RetryCancel) results = new[] { DialogResult.Retry, DialogResult.Cancel };
            if (buttons == MessageBoxButtons.YesNo) results = new[] { DialogResult.Yes, DialogResult.No };
            if (buttons == MessageBoxButtons.YesNoCancel) results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
            return results;
        }

        public static Icon SwitchIcons(MessageBoxIcon icon)
        {
            // None yields null, meaning no icon. Error and Stop share Hand's enum value, and
            // Information and Exclamation share the values of Asterisk and Warning, so those map
            // to the same icons.
            Icon returnValue = null;
            if (icon == MessageBoxIcon.Asterisk) returnValue = SystemIcons.Asterisk;
            else if (icon == MessageBoxIcon.Warning) returnValue = SystemIcons.Warning;
            else if (icon == MessageBoxIcon.Hand) returnValue = SystemIcons.Hand;
            else if (icon == MessageBoxIcon.Question) returnValue = SystemIcons.Question;
            return returnValue;
        }
    }
}
