/*
 * Supplies the text for DevExpress built-in strings. Once activated as the library's active
 * localizer, message-box button captions come from the application's LanguageService and the
 * generic dialog caption is blanked. Every other string id is passed on to the library's default
 * localizer.
 */
using DevExpress.Utils.Localization;
using DevExpress.XtraEditors.Controls;
using PELDEBEX.Client.Language;

namespace LocalizationOverrides
{
    internal class StringLocalizer : Localizer
    {
        /// <summary>
        /// A single shared instance, created on the first GetInstance call and returned by every
        /// later call.
        /// </summary>
        private static StringLocalizer _instance;

        private StringLocalizer()
        {
        }

        public static StringLocalizer GetInstance()
        {
            return _instance ?? (_instance = new StringLocalizer());
        }

        public static void Activate()
        {
            // DevExpress controls only ask this class for strings after it is registered as
            // Active, so the override has no effect until Activate runs.
            Active = GetInstance();
        }

        public override string GetLocalizedString(StringId id)
        {
            switch (id)
            {
                case StringId.XtraMessageBoxAbortButtonText:
                    return LanguageService.GetString("lang_190026");
                case StringId.XtraMessageBoxCancelButtonText:
                    return LanguageService.GetString("lang_190024");
                case StringId.XtraMessageBoxIgnoreButtonText:
                    return LanguageService.GetString("lang_190027");
                case StringId.XtraMessageBoxNoButtonText:
                    return LanguageService.GetString("lang_190028");
                case StringId.XtraMessageBoxOkButtonText:
                    return LanguageService.GetString("lang_190025");
                case StringId.XtraMessageBoxRetryButtonText:
                    return LanguageService.GetString("lang_190029");
                case StringId.XtraMessageBoxYesButtonText:
                    return LanguageService.GetString("lang_190030");
                case StringId.DialogMessageCaption:
                    return string.Empty;
                default:
                    return CreateDefaultLocalizer().GetLocalizedString(id);
            }
        }
    }
}
