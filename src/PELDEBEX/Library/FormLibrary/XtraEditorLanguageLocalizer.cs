/*
 * Routes the captions of DevExpress message box buttons through the application's language
 * service, and passes other editor strings to DevExpress's default localizer. SetActive registers
 * the one shared instance as the active localizer. After that, DevExpress calls GetLocalizedString
 * for each string id it needs.
 */
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace PELDEBEX.Library.FormLibrary
{
  internal class XtraEditorLanguageLocalizer : Localizer
  {
    /// <summary>
    /// Shared instance, created on the first GetInstance call and returned by every later call.
    /// </summary>
    private static XtraEditorLanguageLocalizer m_instance;

    /// <summary>
    /// Private, so instances come only through GetInstance.
    /// </summary>
    private XtraEditorLanguageLocalizer()
    {
    }

    public static XtraEditorLanguageLocalizer GetInstance()
    {
      if (m_instance == null)
        m_instance = new XtraEditorLanguageLocalizer();

      return m_instance;
    }

    public static void SetActive()
    {
      Localizer.Active = GetInstance();
    }

    public override string GetLocalizedString(StringId id)
    {

      switch (id)
      {
        case StringId.XtraMessageBoxOkButtonText:
          // Each key is "LanguageService.StringId." followed by the enum member name, so a newly
          // handled button needs a matching key in the language service.
          return Client.Language.LanguageService.GetString("LanguageService.StringId.XtraMessageBoxOkButtonText");

        case StringId.XtraMessageBoxCancelButtonText:
          return Client.Language.LanguageService.GetString("LanguageService.StringId.XtraMessageBoxCancelButtonText");

        case StringId.XtraMessageBoxYesButtonText:
          return Client.Language.LanguageService.GetString("LanguageService.StringId.XtraMessageBoxYesButtonText");

        case StringId.XtraMessageBoxNoButtonText:
          return Client.Language.LanguageService.GetString("LanguageService.StringId.XtraMessageBoxNoButtonText");

        case StringId.XtraMessageBoxAbortButtonText:
          return Client.Language.LanguageService.GetString("LanguageService.StringId.XtraMessageBoxAbortButtonText");

        case StringId.XtraMessageBoxRetryButtonText:
          return Client.Language.LanguageService.GetString("LanguageService.StringId.XtraMessageBoxRetryButtonText");

        case StringId.XtraMessageBoxIgnoreButtonText:
          return Client.Language.LanguageService.GetString("LanguageService.StringId.XtraMessageBoxIgnoreButtonText");

        case StringId.NewVersionQuestionMessage:
          return string.Empty;

        default:
          // Ids not handled above get DevExpress's built-in text, from a new default localizer
          // created on each such call.
          return CreateDefaultLocalizer().GetLocalizedString(id);
      }
    }
  }
}
