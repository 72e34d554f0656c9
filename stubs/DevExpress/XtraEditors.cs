// Stand-in for DevExpress editors (not served by any registry): thin wrappers over Windows Forms
// with only the members this client uses.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        protected override void OnLoad(EventArgs e)
        {
            if (Appearance.Options.UseBackColor)
                BackColor = Appearance.BackColor;
            base.OnLoad(e);
        }
    }

    public class SimpleButton : Button
    {
        private readonly ControlToolTip tip;
        public SimpleButton() { tip = new ControlToolTip(this); }
        public string ToolTip { get => tip.Text; set => tip.Text = value; }
        public string ToolTipTitle { get => tip.Title; set => tip.Title = value; }
        public ToolTipController ToolTipController { get => tip.Controller; set => tip.Controller = value; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>
    /// Editable combo box; CloseUp is raised when its drop-down closes
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        private readonly ControlToolTip tip;
        public ComboBoxEdit()
        {
            tip = new ControlToolTip(this);
            Properties = new RepositoryItemComboBox(Items);
        }
        public string ToolTip { get => tip.Text; set => tip.Text = value; }
        public string ToolTipTitle { get => tip.Title; set => tip.Title = value; }
        public ToolTipController ToolTipController { get => tip.Controller; set => tip.Controller = value; }
        public RepositoryItemComboBox Properties { get; }
        public event EventHandler<CloseUpEventArgs> CloseUp;

        /// <summary>
        /// An index outside the list selects nothing
        /// </summary>
        public override int SelectedIndex
        {
            get => base.SelectedIndex;
            set => base.SelectedIndex = value < Items.Count ? value : -1;
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            CloseUp?.Invoke(this, new CloseUpEventArgs());
        }
    }

    public class RepositoryItemComboBox : ISupportInitialize
    {
        internal RepositoryItemComboBox(ComboBox.ObjectCollection items) { Items = items; }
        public ComboBox.ObjectCollection Items { get; }
        /// <summary>
        /// Buttons added here are only stored and never drawn, unlike DevExpress, where they appear
        /// in the editor.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        /// <summary>
        /// BeginInit and EndInit do nothing here, unlike DevExpress, where they suspend and resume
        /// the item's updates.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    internal class ControlToolTip
    {
        private readonly Control control;
        private string text, title;
        private ToolTipController controller;
        internal ControlToolTip(Control control) { this.control = control; }
        internal string Text { get => text; set { text = value; show(); } }
        internal string Title { get => title; set { title = value; show(); } }
        internal ToolTipController Controller { get => controller; set { controller = value; show(); } }
        /// <summary>
        /// The title becomes the first plain-text line of the tooltip here, unlike DevExpress,
        /// which draws it as a separate heading.
        /// </summary>
        private void show() => controller?.SetToolTip(control, string.IsNullOrEmpty(title) ? text : title + Environment.NewLine + text);
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; }
    }

    public class CloseUpEventArgs : EventArgs { }
}
