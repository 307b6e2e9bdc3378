// Stand-in for the Infragistics WinForms controls (namespace Infragistics.Win.UltraWinEditors),
// written for this project. Only the members the project calls. Each editor is the nearest
// standard WinForms control and holds and shows its value; looks-only settings are stored.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        private UIElementBorderStyle _borderStyle;

        public event EventHandler ValueChanged;

        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        public new UIElementBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        public UIElementButtonStyle ButtonStyle { get; set; }
        public Color BackColorInternal { get; set; }
        public new Infragistics.Win.Appearance Appearance { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A combo box of <see cref="ValueListItem"/>s; its value is the chosen item's DataValue.</summary>
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private DropDownStyle _dropDownStyle = DropDownStyle.DropDown;

        public event EventHandler ValueChanged;
        public event EventHandler SelectionChanged;

        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        public new DropDownStyle DropDownStyle
        {
            get { return _dropDownStyle; }
            set
            {
                _dropDownStyle = value;
                base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        public new ValueListItem SelectedItem
        {
            get { return base.SelectedItem as ValueListItem; }
            set { base.SelectedItem = value; }
        }

        /// <summary>The chosen item's DataValue, or the typed text when no item is chosen.</summary>
        public object Value
        {
            get
            {
                ValueListItem item = SelectedItem;
                if (item != null) return item.DataValue;
                if (base.SelectedItem != null) return base.SelectedItem;
                return _dropDownStyle == DropDownStyle.DropDownList || Text.Length == 0 ? null : Text;
            }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    ValueListItem item = Items[i] as ValueListItem;
                    object itemValue = item != null ? item.DataValue : Items[i];
                    if (Equals(itemValue, value) || (itemValue != null && value != null && itemValue.ToString() == value.ToString()))
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
                if (_dropDownStyle != DropDownStyle.DropDownList) Text = value == null ? string.Empty : value.ToString();
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (SelectedIndex < 0 && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A button that shows a colour and opens the colour dialog when clicked.</summary>
    public class UltraColorPicker : Button, ISupportInitialize
    {
        private Color _color = Color.Empty;

        public UltraColorPicker()
        {
            TextAlign = ContentAlignment.MiddleRight;
        }

        public Color DefaultColor { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        /// <summary>The chosen colour; <see cref="DefaultColor"/> until one is chosen.</summary>
        public Color Color
        {
            get { return _color.IsEmpty ? DefaultColor : _color; }
            set
            {
                _color = value;
                Text = Color.IsEmpty ? string.Empty : (Color.IsNamedColor ? Color.Name : ColorTranslator.ToHtml(Color));
                Invalidate();
            }
        }

        /// <summary>
        /// A click anywhere on the button opens the standard ColorDialog here, whereas the
        /// Infragistics UltraColorPicker drops down its own palette of colours from a drop-down
        /// button.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = Color;
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK) Color = dialog.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int side = Math.Max(4, ClientSize.Height - 8);
            Rectangle swatch = new Rectangle(4, (ClientSize.Height - side) / 2, side * 2, side);
            using (SolidBrush brush = new SolidBrush(Color.IsEmpty ? SystemColors.Control : Color))
            {
                pevent.Graphics.FillRectangle(brush, swatch);
            }
            pevent.Graphics.DrawRectangle(SystemPens.ControlDarkDark, swatch);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A NumericUpDown over the whole int range.</summary>
    public class UltraNumericEditor : NumericUpDown
    {
        public UltraNumericEditor()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        /// <summary>
        /// PromptChar is stored only and nothing uses it here, since NumericUpDown has no input
        /// mask; the Infragistics numeric editor shows this character in the empty positions of its
        /// input mask.
        /// </summary>
        public char PromptChar { get; set; }

        public object MinValue
        {
            get { return Minimum; }
            set { Minimum = Convert.ToDecimal(value, CultureInfo.InvariantCulture); }
        }
    }

    /// <summary>A DateTimePicker showing the date (and time when the mask asks for it).</summary>
    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        private IFormatProvider _formatProvider;
        private string _maskInput;
        private bool _isNull;

        public UltraDateTimeEditor()
        {
            Format = DateTimePickerFormat.Custom;
            ApplyFormat();
        }

        public UIElementBorderStyle BorderStyle { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public bool Nullable { get; set; }

        public IFormatProvider FormatProvider
        {
            get { return _formatProvider; }
            set { _formatProvider = value; ApplyFormat(); }
        }

        /// <summary>"{date}", "{time}" or "{date} {time}", taken from the format provider's culture.</summary>
        public string MaskInput
        {
            get { return _maskInput; }
            set { _maskInput = value; ApplyFormat(); }
        }

        public DateTime DateTime
        {
            get { return base.Value; }
            set { _isNull = false; base.Value = value; ApplyFormat(); }
        }

        /// <summary>The date, or null when emptied (only if <see cref="Nullable"/>).</summary>
        public new object Value
        {
            get { return _isNull ? null : (object)base.Value; }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    _isNull = Nullable;
                }
                else
                {
                    _isNull = false;
                    base.Value = Convert.ToDateTime(value, CultureInfo.CurrentCulture);
                }
                ApplyFormat();
            }
        }

        private void ApplyFormat()
        {
            if (_isNull)
            {
                CustomFormat = " ";
                return;
            }
            CultureInfo culture = _formatProvider as CultureInfo ?? CultureInfo.CurrentCulture;
            DateTimeFormatInfo f = culture.DateTimeFormat;
            // Only the {date} and {time} tokens are replaced here, and any other mask text reaches
            // DateTimePicker.CustomFormat as format text. The Infragistics editor instead reads
            // MaskInput as an input mask.
            string mask = string.IsNullOrEmpty(_maskInput) ? "{date}" : _maskInput;
            CustomFormat = mask.Replace("{date}", f.ShortDatePattern).Replace("{time}", f.LongTimePattern);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
