/*
 * Shows modal message boxes whose text is drawn by an HTML-enabled label with clickable links.
 * Each static Show method funnels into ShowMessageBox. That method builds a new form, converts the
 * WinForms button and icon enums through FormUtils, copies the message and caption onto the label
 * and window, packs everything into XtraMessageBoxArgs and runs the dialog. While the dialog is
 * open, OnPaint keeps the label over the base form's message area, and clicking a link hands it to
 * the operating system.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.Utils.Common;
using Microsoft.Extensions.Logging;

namespace Messages
{
    internal class MessageBoxForm : XtraMessageBoxForm
    {
        private static readonly ILogger _logger = AppLogger.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);
        private IContainer components;
        private LabelControl _labelControl;

        public MessageBoxForm()
        {
            InitializeComponents();
            AttachEvents();
        }

        private void AttachEvents()
        {
            _labelControl.HyperlinkClick += LabelControl_HyperlinkClick;
        }

        /// <summary>
        /// Starts a process with the clicked link as its file name and the shell verb "open". Any
        /// exception from Start is logged and swallowed, so a link that cannot be opened leaves the
        /// dialog running.
        /// </summary>
        private void LabelControl_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            using (var p = new Process { StartInfo = { FileName = e.Link, Verb = "open", WindowStyle = ProcessWindowStyle.Normal } })
            {
                try
                {
                    p.Start();
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Could not open web page or email client...");
                }
            }
        }

        public static DialogResult ShowMessageBox(UserLookAndFeel lookAndFeel = null, IWin32Window owner = null, string message = null, string caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, DefaultBoolean allowHtmlText = DefaultBoolean.True, MessageBeepSound sound = default(MessageBeepSound))
        {
            var form = new MessageBoxForm();
            var results = FormUtils.SwitchButtons(buttons);
            var iconResult = FormUtils.SwitchIcons(icon);

            form._labelControl.Text = message;
            form.Text = caption;

            // MessageBoxDefaultButton values step by 256 (Button1 = 0, Button2 = 256, Button3 =
            // 512), so dividing gives the zero-based button index; for example, Button2 gives 256
            // / 256 = 1, the second button.
            form.Message = new XtraMessageBoxArgs(lookAndFeel, owner, message, caption, results, iconResult, (int)defaultButton / 256, allowHtmlText, sound);
            // Without an owner the box has no parent window to stay above, so it is made topmost
            // to keep it from opening behind other windows.
            if (owner == null) form.TopMost = true;
            return form.ShowMessageBoxDialog();
        }

        public static DialogResult ShowOwnedMessage(IWin32Window owner = null, string message = null, string caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, DefaultBoolean allowHtmlText = DefaultBoolean.True, MessageBeepSound sound = default(MessageBeepSound))
        {
            // The three wrappers only fix lookAndFeel, owner or both to null; with a null owner
            // the box also becomes topmost.
            return ShowMessageBox(null, owner, message, caption, buttons, icon, defaultButton, allowHtmlText, sound);
        }

        public static DialogResult ShowLookAndFeelMessage(UserLookAndFeel lookAndFeel = null, string message = null, string caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, DefaultBoolean allowHtmlText = DefaultBoolean.True, MessageBeepSound sound = default(MessageBeepSound))
        {
            return ShowMessageBox(lookAndFeel, null, message, caption, buttons, icon, defaultButton, allowHtmlText, sound);
        }

        public static DialogResult ShowSimpleMessage(string message = null, string caption = null, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, DefaultBoolean allowHtmlText = DefaultBoolean.True, MessageBeepSound sound = default(MessageBeepSound))
        {
            return ShowMessageBox(null, null, message, caption, buttons, icon, defaultButton, allowHtmlText, sound);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // This runs after the base paint, so the message area is filled with the background
            // colour and the label is then moved and stretched to that rectangle. Because it
            // repeats on every paint, the label follows any layout change the base form makes.
            using (var brush = new SolidBrush(BackColor)) e.Graphics.FillRectangle(brush, MessageRectangle);
            _labelControl.Location = MessageRectangle.Location;
            _labelControl.Width = MessageRectangle.Width;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponents()
        {
            _labelControl = new LabelControl();
            SuspendLayout();

            _labelControl.AllowHtmlString = true;
            // Width stays fixed and height grows with wrapped text. The real width is only set in
            // OnPaint, which is why the starting size can be zero.
            _labelControl.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _labelControl.Location = new Point(12, 12);
            _labelControl.Name = "_labelControl1";
            _labelControl.Size = new Size(0, 0);
            _labelControl.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 261);
            Controls.Add(_labelControl);
            Name = "XtraMessageBoxFormAdv";
            Text = "";
            ResumeLayout(false);
        }
    }
}
