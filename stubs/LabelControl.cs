// Stand-in for the DevExpress suite's label, built on the WinForms LinkLabel: not the suite's code,
// only what this project calls. With HTML strings on, <href=LINK>text</href> markup shows as a
// clickable link, and a click raises HyperlinkClick with LINK.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        None,
        Vertical
    }

    public class LabelControl : LinkLabel
    {
        private static readonly Regex _linkMarkup = new Regex("<href=(.*?)>(.*?)</href>");

        public bool AllowHtmlString { get; set; }

        public LabelAutoSizeMode AutoSizeMode { get; set; }

        public event EventHandler<HyperlinkClickEventArgs> HyperlinkClick;

        public override string Text
        {
            get => base.Text;
            set
            {
                var links = new List<Link>();
                var removed = 0;
                base.Text = !AllowHtmlString ? value : _linkMarkup.Replace(value ?? "", m =>
                {
                    links.Add(new Link(m.Index - removed, m.Groups[2].Length, m.Groups[1].Value));
                    removed += m.Length - m.Groups[2].Length;
                    return m.Groups[2].Value;
                });
                Links.Clear();
                links.ForEach(link => Links.Add(link));
                SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Height);
            }
        }

        /// <summary>
        /// In vertical auto-size mode the height follows the text at the given width.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (AutoSizeMode == LabelAutoSizeMode.Vertical)
                height = TextRenderer.MeasureText(base.Text, Font, new System.Drawing.Size(width, 0), TextFormatFlags.WordBreak).Height;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = (string)e.Link.LinkData });
        }
    }
}
