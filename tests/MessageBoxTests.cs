using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LocalizationOverrides;
using Messages;
using PELDEBEX.Library.FormLibrary;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shows real boxes and answers them as a user would. All in one class, so that no two boxes
    /// and no two localizers are active at once.
    /// </summary>
    public class MessageBoxTests
    {
        private static readonly StringWriter _console = new StringWriter();
        private static readonly StringId[] _buttonIds =
        {
            StringId.XtraMessageBoxOkButtonText, StringId.XtraMessageBoxCancelButtonText, StringId.XtraMessageBoxAbortButtonText,
            StringId.XtraMessageBoxRetryButtonText, StringId.XtraMessageBoxIgnoreButtonText, StringId.XtraMessageBoxYesButtonText,
            StringId.XtraMessageBoxNoButtonText
        };

        static MessageBoxTests()
        {
            Console.SetOut(TextWriter.Synchronized(_console));
        }

        public MessageBoxTests()
        {
            Localizer.Active = Localizer.CreateDefaultLocalizer();
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Runs one step a timer tick on the open box while the Show call waits, then gives what it
        /// returned. A failing step closes the box and fails the test.
        /// </summary>
        private static DialogResult Answer(Func<DialogResult> show, params Action<MessageBoxForm>[] steps)
        {
            Exception failure = null;
            var next = 0;
            DialogResult result;
            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                timer.Tick += (sender, e) =>
                {
                    var box = Application.OpenForms.OfType<MessageBoxForm>().SingleOrDefault();
                    if (box == null || !box.Visible) return;
                    try
                    {
                        steps[next++](box);
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ex;
                        box.Close();
                    }
                };
                timer.Start();
                result = show();
            }
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
            return result;
        }

        private static Button ButtonOf(Form box, string caption)
        {
            return box.Controls.OfType<Button>().Single(button => button.Text == caption);
        }

        private static string[] CaptionsOf(Form box)
        {
            return box.Controls.OfType<Button>().Select(button => button.Text).ToArray();
        }

        private static void ClickLabelAt(Form box, int x)
        {
            var screen = box.Controls.OfType<LabelControl>().Single().PointToScreen(new Point(x, 4));
            Process.Start(new ProcessStartInfo("xdotool", $"mousemove {screen.X} {screen.Y} click 1") { UseShellExecute = false }).WaitForExit();
        }

        [Fact]
        public void ShowSimpleMessageReturnsTheClickedButton()
        {
            var result = Answer(() => MessageBoxForm.ShowSimpleMessage("Save?", "Title", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2),
                box =>
                {
                    Assert.Equal("Title", box.Text);
                    Assert.Equal(new[] { "Yes", "No", "Cancel" }, CaptionsOf(box));
                    Assert.Same(SystemIcons.Question, box.Message.Icon);
                    Assert.Same(ButtonOf(box, "No"), box.AcceptButton);
                    Assert.True(box.TopMost);
                    ButtonOf(box, "Cancel").PerformClick();
                });
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void OwnedMessageIsNotTopMostAndTakesTheThirdButtonAsDefault()
        {
            using (var owner = new Form())
            {
                owner.Show();
                var result = Answer(() => MessageBoxForm.ShowOwnedMessage(owner, "Failed.", "Copy", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button3),
                    box =>
                    {
                        Assert.False(box.TopMost);
                        Assert.Same(ButtonOf(box, "Ignore"), box.AcceptButton);
                        ButtonOf(box, "Retry").PerformClick();
                    });
                Assert.Equal(DialogResult.Retry, result);
            }
        }

        [Fact]
        public void ClickedLinksGoToTheShellAndAFailureIsLoggedWithTheBoxOpen()
        {
            var marker = Path.GetTempFileName();
            var script = marker + ".sh";
            File.WriteAllText(script, $"#!/bin/sh\necho started > {marker}\n");
            Process.Start("chmod", $"+x {script}").WaitForExit();
            var message = $"<href={script}>run</href> <href=https://example.invalid/>web</href>";

            var result = Answer(() => MessageBoxForm.ShowLookAndFeelMessage(new UserLookAndFeel(), message, "Links"),
                box => ClickLabelAt(box, TextRenderer.MeasureText("run w", box.Font).Width),
                box => ClickLabelAt(box, 4),
                box =>
                {
                    Assert.True(SpinWait.SpinUntil(() => _console.ToString().Contains("Could not open web page"), 5000));
                    Assert.True(SpinWait.SpinUntil(() => File.ReadAllText(marker).Contains("started"), 5000));
                    Assert.True(box.Visible);
                    ButtonOf(box, "OK").PerformClick();
                });
            Assert.Equal(DialogResult.OK, result);
        }

        /// <summary>
        /// The active localizer gives the German captions from the language data, on the box too.
        /// </summary>
        private static void AssertGermanBox(string title)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            Assert.Equal(new[] { "OK", "Abbrechen", "Abbruch", "Wiederholen", "Ignorieren", "Ja", "Nein" }, _buttonIds.Select(Localizer.Active.GetLocalizedString));
            var result = Answer(() => MessageBoxForm.ShowMessageBox(message: "Weiter?", buttons: MessageBoxButtons.YesNoCancel),
                box =>
                {
                    Assert.Equal(title, box.Text);
                    Assert.Equal(new[] { "Ja", "Nein", "Abbrechen" }, CaptionsOf(box));
                    ButtonOf(box, "Nein").PerformClick();
                });
            Assert.Equal(DialogResult.No, result);
        }

        [Fact]
        public void StringLocalizerGivesTheCaptionsOfTheCurrentLanguage()
        {
            StringLocalizer.Activate();
            AssertGermanBox("");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            Assert.Equal("Yes", Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxYesButtonText));
        }

        [Fact]
        public void XtraEditorLanguageLocalizerGivesTheCaptionsOfTheCurrentLanguage()
        {
            XtraEditorLanguageLocalizer.SetActive();
            AssertGermanBox("Message");
        }

        [Fact]
        public void IdsThatALocalizerDoesNotNameFallBackToTheDefault()
        {
            var fallback = Localizer.CreateDefaultLocalizer();
            Assert.Equal(fallback.GetLocalizedString(StringId.NewVersionQuestionMessage), StringLocalizer.GetInstance().GetLocalizedString(StringId.NewVersionQuestionMessage));
            Assert.Equal(fallback.GetLocalizedString(StringId.DialogMessageCaption), XtraEditorLanguageLocalizer.GetInstance().GetLocalizedString(StringId.DialogMessageCaption));
            Assert.Equal("", XtraEditorLanguageLocalizer.GetInstance().GetLocalizedString(StringId.NewVersionQuestionMessage));
        }
    }
}
