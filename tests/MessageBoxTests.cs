/*
 * Opens real message boxes on the test thread and drives them with a WinForms timer that clicks
 * buttons and links while the Show call blocks. The tests check the captions, icon, default
 * button, TopMost and returned result. Each test instance resets the static active localizer and
 * the UI culture first. The link test reads redirected console output to find the logged failure,
 * and the language tests switch the culture and localizer before opening a box.
 */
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
    /// Shows real boxes and answers them as a user would; one class, so one box and one localizer at a time.
    /// </summary>
    public class MessageBoxTests
    {
        /// <summary>
        /// Holds all console output for the whole run, so the link test searches text written by
        /// earlier tests too.
        /// </summary>
        private static readonly StringWriter _console = new StringWriter();

        static MessageBoxTests()
        {
            // The writer is synchronized because the test thread polls it while log output may be
            // written from another thread.
            Console.SetOut(TextWriter.Synchronized(_console));
        }

        public MessageBoxTests()
        {
            // Localizer.Active is static, so a localizer set by an earlier test would otherwise
            // change the captions that later tests expect.
            Localizer.Active = Localizer.CreateDefaultLocalizer();
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Runs one step a timer tick on the open box while the Show call waits. A failing step closes
        /// the box and fails the test.
        /// </summary>
        private static DialogResult Answer(Func<DialogResult> show, params Action<Form>[] steps)
        {
            Exception failure = null;
            var next = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 300, Enabled = true })
            {
                timer.Tick += (sender, e) =>
                {
                    // The modal box is found through the open forms, because the Show call returns
                    // only after it closes.
                    var box = Application.OpenForms.OfType<MessageBoxForm>().SingleOrDefault(form => form.Visible);
                    try
                    {
                        // Ticks before the box appears do nothing; once it is visible, each tick
                        // runs the next step, so the step list is consumed in order.
                        if (box != null) steps[next++](box);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        // Closing the box ends the modal loop, so the failure can surface instead
                        // of the test hanging.
                        box.Close();
                    }
                };
                var result = show();
                // Rethrows the step's exception with its original stack trace.
                if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
                return result;
            }
        }

        private static Button ButtonOf(Form box, string caption)
        {
            // Single also proves that exactly one button has this caption.
            return box.Controls.OfType<Button>().Single(button => button.Text == caption);
        }

        private static void ClickLabelAt(Form box, int x)
        {
            var screen = box.Controls.OfType<LabelControl>().Single().PointToScreen(new Point(x, 4));
            // Moves the real mouse and clicks through an external command-line tool, so the click
            // passes through the LinkLabel's own hit testing.
            Process.Start(new ProcessStartInfo("xdotool", $"mousemove {screen.X} {screen.Y} click 1") { UseShellExecute = false }).WaitForExit();
        }

        [Fact]
        public void ShowSimpleMessageReturnsTheClickedButton()
        {
            Assert.Equal(DialogResult.Cancel, Answer(() => MessageBoxForm.ShowSimpleMessage("Save?", "Title", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2), box =>
            {
                Assert.Equal("Title", box.Text);
                Assert.Equal(new[] { "Yes", "No", "Cancel" }, box.Controls.OfType<Button>().Select(button => button.Text));
                Assert.Same(SystemIcons.Question, ((MessageBoxForm)box).Message.Icon);
                // Button2 is the second button, "No", so it becomes the accept button.
                Assert.Same(ButtonOf(box, "No"), box.AcceptButton);
                Assert.True(box.TopMost);
                ButtonOf(box, "Cancel").PerformClick();
            }));
        }

        [Fact]
        public void OwnedMessageIsNotTopMostAndTakesTheThirdButtonAsDefault()
        {
            using (var owner = new Form())
            {
                owner.Show();
                Assert.Equal(DialogResult.Retry, Answer(() => MessageBoxForm.ShowOwnedMessage(owner, "Failed.", "Copy", MessageBoxButtons.AbortRetryIgnore, defaultButton: MessageBoxDefaultButton.Button3), box =>
                {
                    // A box with an owner is not TopMost, while the unowned box above is.
                    Assert.False(box.TopMost);
                    Assert.Same(ButtonOf(box, "Ignore"), box.AcceptButton);
                    ButtonOf(box, "Retry").PerformClick();
                }));
            }
        }

        [Fact]
        public void ClickedLinksGoToTheShellAndAFailureIsLoggedWithTheBoxOpen()
        {
            var marker = Path.GetTempFileName();
            File.WriteAllText(marker + ".sh", $"#!/bin/sh\necho started > {marker}\n");
            Process.Start("chmod", $"+x {marker}.sh").WaitForExit();
            // "run" points at a local script that writes to the marker file; "web" points at an
            // address that cannot be opened.
            var message = $"<href={marker}.sh>run</href> <href=https://example.invalid/>web</href>";

            Assert.Equal(DialogResult.OK, Answer(() => MessageBoxForm.ShowLookAndFeelMessage(new UserLookAndFeel(), message, "Links"),
                box => ClickLabelAt(box, TextRenderer.MeasureText("run w", box.Font).Width),
                box => ClickLabelAt(box, 4),
                box =>
                {
                    Assert.True(SpinWait.SpinUntil(() => _console.ToString().Contains("Could not open web page"), 5000));
                    Assert.True(SpinWait.SpinUntil(() => File.ReadAllText(marker).Contains("started"), 5000));
                    // A failed link is logged and the box stays open.
                    Assert.True(box.Visible);
                    ButtonOf(box, "OK").PerformClick();
                }));
        }

        /// <summary>
        /// The active localizer gives the seven captions of the language data, on a box with no caption too.
        /// </summary>
        private static void AssertGermanBox(string title)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            // Yields the seven button-text ids in enum order: OK, Cancel, Yes, No, Abort, Retry,
            // Ignore, matching the German list below.
            var buttonIds = Enum.GetValues(typeof(StringId)).Cast<StringId>().Where(id => id.ToString().EndsWith("ButtonText"));
            Assert.Equal(new[] { "OK", "Abbrechen", "Ja", "Nein", "Abbruch", "Wiederholen", "Ignorieren" }, buttonIds.Select(Localizer.Active.GetLocalizedString));
            Assert.Equal(DialogResult.No, Answer(() => MessageBoxForm.ShowMessageBox(message: "Weiter?", buttons: MessageBoxButtons.YesNo), box =>
            {
                // No caption is passed, so the title shows what the active localizer gives for the
                // dialog caption.
                Assert.Equal(title, box.Text);
                ButtonOf(box, "Ja");
                ButtonOf(box, "Nein").PerformClick();
            }));
        }

        [Fact]
        public void StringLocalizerGivesTheCaptionsOfTheCurrentLanguage()
        {
            StringLocalizer.Activate();
            // Under StringLocalizer the default title is empty.
            AssertGermanBox("");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            // A language without its own texts gives the English caption.
            Assert.Equal("Yes", Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxYesButtonText));
        }

        [Fact]
        public void XtraEditorLanguageLocalizerGivesTheCaptionsOfTheCurrentLanguage()
        {
            XtraEditorLanguageLocalizer.SetActive();
            // Under this localizer the default title stays "Message".
            AssertGermanBox("Message");
        }

        [Fact]
        public void IdsThatALocalizerDoesNotNameFallBackToTheDefault()
        {
            var fallback = Localizer.CreateDefaultLocalizer();
            Assert.Equal(fallback.GetLocalizedString(StringId.NewVersionQuestionMessage), StringLocalizer.GetInstance().GetLocalizedString(StringId.NewVersionQuestionMessage));
            Assert.Equal(fallback.GetLocalizedString(StringId.DialogMessageCaption), XtraEditorLanguageLocalizer.GetInstance().GetLocalizedString(StringId.DialogMessageCaption));
            // Unlike the default localizer, this one returns an empty string for the new-version
            // question.
            Assert.Equal("", XtraEditorLanguageLocalizer.GetInstance().GetLocalizedString(StringId.NewVersionQuestionMessage));
        }
    }
}
