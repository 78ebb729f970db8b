// Stand-ins for plain DevExpress suite types that the message box carries. The look and feel (the
// suite's skin renderer) is not rebuilt: UserLookAndFeel is an empty placeholder.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        True,
        False
    }

    public class HyperlinkClickEventArgs : System.EventArgs
    {
        public string Link { get; set; }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
    }
}

namespace DevExpress.XtraEditors
{
    public enum MessageBeepSound
    {
        None
    }
}
