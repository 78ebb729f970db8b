using System;
using System.Windows.Forms;
using LocalizationOverrides;
using Messages;

namespace Example
{
    internal static class Program
    {
        /// <summary>
        /// Puts the user's language on the buttons, asks one question and prints the answer.
        /// </summary>
        private static void Main()
        {
            StringLocalizer.Activate();
            var result = MessageBoxForm.ShowSimpleMessage(
                "Save the changes before closing? The <href=https://example.org/manual>manual</href> tells what is kept.",
                "Example", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            Console.WriteLine(result);
        }
    }
}
