// Stand-in for DevExpress utilities (not served by any registry): tooltips on a Windows Forms ToolTip,
// appearance settings as plain values.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum WordWrap { Default, NoWrap, Wrap }

    public class ToolTipController : ToolTip
    {
        public ToolTipController() { ShowAlways = true; }
        public bool AllowHtmlText { get; set; }
    }

    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController(IContainer container) { container.Add(this); }
        public ToolTipController DefaultController { get; } = new ToolTipController();
        public void SetToolTip(Control control, string text) => DefaultController.SetToolTip(control, text);
        /// <summary>
        /// Does nothing here, unlike DevExpress, where it sets whether the control's tooltip
        /// renders HTML tags.
        /// </summary>
        public void SetAllowHtmlText(Control control, DefaultBoolean value) { }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public WordWrap WordWrap { get; set; }
    }
}
