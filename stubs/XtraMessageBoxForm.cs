// Stand-in for the DevExpress suite's message box form, built on a WinForms Form: not the suite's
// code, only what this project calls. It lays out and shows the box from Message, with the button
// captions and the default title read from Localizer.Active.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class XtraMessageBoxArgs
    {
        /// <summary>
        /// The look and feel, the HTML switch and the sound are taken and not used.
        /// </summary>
        public XtraMessageBoxArgs(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex, DefaultBoolean allowHtmlText, MessageBeepSound sound)
        {
            Owner = owner;
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
            DefaultButtonIndex = defaultButtonIndex;
        }

        public IWin32Window Owner { get; }
        public string Text { get; }
        public string Caption { get; }
        public DialogResult[] Buttons { get; }
        public Icon Icon { get; }
        public int DefaultButtonIndex { get; }
    }

    public class XtraMessageBoxForm : Form
    {
        private const int Gap = 12;
        private static readonly Size _buttonSize = new Size(88, 26);

        public XtraMessageBoxArgs Message { get; set; }

        /// <summary>
        /// Where the message text is drawn, beside the icon and above the buttons.
        /// </summary>
        protected Rectangle MessageRectangle { get; private set; }

        public DialogResult ShowMessageBoxDialog()
        {
            Text = Message.Caption ?? Localizer.Active.GetLocalizedString(StringId.DialogMessageCaption);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = Message.Owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;

            var left = Message.Icon == null ? Gap : 2 * Gap + 32;
            var textSize = TextRenderer.MeasureText(Message.Text ?? "", Font, new Size(360, 0), TextFormatFlags.WordBreak);
            MessageRectangle = new Rectangle(left, Gap, textSize.Width, Math.Max(textSize.Height, 32));

            var buttons = Message.Buttons.Select(result => new Button
            {
                Text = Localizer.Active.GetLocalizedString((StringId)Enum.Parse(typeof(StringId), $"XtraMessageBox{result}ButtonText", true)),
                DialogResult = result,
                Size = _buttonSize
            }).ToArray();
            var buttonsWidth = buttons.Length * (_buttonSize.Width + Gap) - Gap;
            ClientSize = new Size(Math.Max(MessageRectangle.Right, buttonsWidth + Gap) + Gap, MessageRectangle.Bottom + 2 * Gap + _buttonSize.Height);
            for (var i = 0; i < buttons.Length; i++)
                buttons[i].Location = new Point(ClientSize.Width - Gap - buttonsWidth + i * (_buttonSize.Width + Gap), MessageRectangle.Bottom + Gap);
            Controls.AddRange(buttons);
            if (Message.DefaultButtonIndex < buttons.Length)
            {
                AcceptButton = buttons[Message.DefaultButtonIndex];
                ActiveControl = buttons[Message.DefaultButtonIndex];
            }
            return ShowDialog(Message.Owner);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Message?.Icon != null) e.Graphics.DrawIcon(Message.Icon, Gap, Gap);
            TextRenderer.DrawText(e.Graphics, Message?.Text, Font, MessageRectangle, ForeColor, TextFormatFlags.WordBreak);
        }
    }
}
