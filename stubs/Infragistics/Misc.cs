// Stand-in for the Infragistics WinForms controls (namespaces Infragistics.Win.Misc and
// Infragistics.Win.UltraWinToolTip), written for this project. Only the members the project calls.
// Each control is the nearest standard WinForms control; looks-only settings are stored.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxViewStyle
    {
        Office2003,
        VisualStudio2005
    }

    public enum NotificationAction
    {
        CallbackRoutine
    }

    public class UltraButton : Button
    {
        public UIElementButtonStyle ButtonStyle { get; set; }
    }

    public class UltraLabel : Label
    {
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public GroupBoxViewStyle ViewStyle { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel whose children go in <see cref="ClientArea"/>, a panel that fills it.</summary>
    public class UltraPanel : Panel
    {
        private readonly Panel _clientArea;

        public UltraPanel()
        {
            _clientArea = new Panel();
            _clientArea.Dock = DockStyle.Fill;
            Controls.Add(_clientArea);
        }

        public Panel ClientArea { get { return _clientArea; } }
    }

    /// <summary>Per-control settings of an <see cref="UltraValidator"/>.</summary>
    public class ValidationSettings
    {
        public bool IsRequired { get; set; }
    }

    public class NotificationSettings
    {
        public NotificationAction Action { get; set; }
    }

    /// <summary>Result of <see cref="UltraValidator.Validate()"/>.</summary>
    public class Validation
    {
        internal Validation(bool isValid)
        {
            IsValid = isValid;
        }

        public bool IsValid { get; private set; }
    }

    /// <summary>
    /// Checks that the controls marked required hold something (their Text is not blank).
    /// An empty control gets an error mark and the first one the focus.
    /// </summary>
    public class UltraValidator : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, ValidationSettings> _settings = new Dictionary<Control, ValidationSettings>();
        private readonly NotificationSettings _notificationSettings = new NotificationSettings();
        private ErrorProvider _errors;

        public UltraValidator()
        {
        }

        public UltraValidator(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public NotificationSettings NotificationSettings { get { return _notificationSettings; } }

        public ValidationSettings GetValidationSettings(Control control)
        {
            ValidationSettings s;
            if (!_settings.TryGetValue(control, out s))
            {
                s = new ValidationSettings();
                _settings[control] = s;
            }
            return s;
        }

        public Validation Validate()
        {
            if (_errors == null) _errors = new ErrorProvider();
            Control firstBad = null;
            foreach (KeyValuePair<Control, ValidationSettings> pair in _settings)
            {
                bool bad = pair.Value.IsRequired && string.IsNullOrWhiteSpace(pair.Key.Text);
                _errors.SetError(pair.Key, bad ? "A value is required." : string.Empty);
                if (bad && firstBad == null) firstBad = pair.Key;
            }
            if (firstBad != null) firstBad.Focus();
            return new Validation(firstBad == null);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _errors != null) _errors.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace Infragistics.Win.UltraWinToolTip
{
    /// <summary>Text and title of one control's tool tip.</summary>
    public class UltraToolTipInfo
    {
        private string _text;
        private string _title;
        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            _text = toolTipText;
            _title = toolTipTitle;
        }

        internal string FullText
        {
            get { return string.IsNullOrEmpty(_title) ? _text : _title + Environment.NewLine + _text; }
        }
    }

    /// <summary>Shows each control's <see cref="UltraToolTipInfo"/> through a standard <see cref="ToolTip"/>.</summary>
    public class UltraToolTipManager : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public UltraToolTipManager(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public Appearance Appearance { get; set; }
        public Appearance ToolTipTitleAppearance { get; set; }
        public ContainerControl ContainingControl { get; set; }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            _toolTip.SetToolTip(control, info == null ? null : info.FullText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
