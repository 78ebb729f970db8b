// Stand-in for the DevExpress suite's localizer: not the suite's code, only what this project calls.
// Localizer.Active gives the texts that the message box reads; the default gives plain English.
namespace DevExpress.Utils.Localization
{
    public abstract class XtraLocalizer<T> where T : struct
    {
        public abstract string GetLocalizedString(T id);
    }
}

namespace DevExpress.XtraEditors.Controls
{
    using DevExpress.Utils.Localization;

    public enum StringId
    {
        DialogMessageCaption,
        NewVersionQuestionMessage,
        XtraMessageBoxOkButtonText,
        XtraMessageBoxCancelButtonText,
        XtraMessageBoxYesButtonText,
        XtraMessageBoxNoButtonText,
        XtraMessageBoxAbortButtonText,
        XtraMessageBoxRetryButtonText,
        XtraMessageBoxIgnoreButtonText
    }

    public class Localizer : XtraLocalizer<StringId>
    {
        public static Localizer Active { get; set; } = CreateDefaultLocalizer();

        protected Localizer()
        {
        }

        public static Localizer CreateDefaultLocalizer()
        {
            return new Localizer();
        }

        public override string GetLocalizedString(StringId id)
        {
            switch (id)
            {
                case StringId.DialogMessageCaption: return "Message";
                case StringId.NewVersionQuestionMessage: return "A new version is available. Install it now?";
                default: return id.ToString().Replace("XtraMessageBox", "").Replace("ButtonText", "").Replace("Ok", "OK");
            }
        }
    }
}
