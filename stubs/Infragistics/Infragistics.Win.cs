// Stand-in for the Infragistics WinForms controls (namespace Infragistics.Win), written for this
// project. Only the types, members and enum values that the project's code calls are here.
// Looks-only settings (styles, colours, fonts) are stored and otherwise left alone.
using System;
using System.Drawing;

namespace Infragistics.Shared
{
    // The project only imports this namespace; a namespace needs a type to exist.
    internal static class NamespaceHolder
    {
    }
}

namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    public enum UIElementButtonStyle
    {
        Flat,
        Office2003Button,
        Office2003CheckBoxButton,
        Office2010Button,
        Office2013Button,
        OfficeXPToolbarButton,
        WindowsVista,
        WindowsVistaButton
    }

    public enum UIElementBorderStyle
    {
        None,
        Dotted,
        FixedSingle,
        Solid,
        WindowsVista
    }

    public enum EmbeddableElementDisplayStyle
    {
        Standard,
        Flat,
        Office2003,
        Office2007,
        WindowsVista
    }

    public enum DropDownStyle
    {
        DropDown,
        DropDownList
    }

    public enum GradientStyle
    {
        Horizontal,
        Vertical
    }

    public enum GradientAlignment
    {
        Element
    }

    public enum TextTrimming
    {
        EllipsisCharacter
    }

    public enum HeaderStyle
    {
        WindowsXPCommand
    }

    public enum ToolTipImage
    {
        Default
    }

    public enum AutoCompleteMode
    {
        Append
    }

    public enum VAlign
    {
        Middle
    }

    public enum HAlign
    {
        Center
    }

    /// <summary>Font settings of an <see cref="Appearance"/>; stored only.</summary>
    public class FontData
    {
        public string Name { get; set; }
        public string BoldAsString { get; set; }
    }

    /// <summary>Look of an element. Only <see cref="Image"/> and the colours are read back by the stand-ins.</summary>
    public class Appearance
    {
        private readonly FontData _fontData = new FontData();

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        /// <summary>An <see cref="System.Drawing.Image"/> (other values are ignored when drawing).</summary>
        public object Image { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public VAlign TextVAlign { get; set; }
        public HAlign ImageHAlign { get; set; }
        public FontData FontData { get { return _fontData; } }
        public string ForceApplyResources { get; set; }
    }

    /// <summary>An entry of a value list (combo editors): a stored value and the text shown for it.</summary>
    public class ValueListItem
    {
        public ValueListItem()
        {
        }

        public object DataValue { get; set; }
        /// <summary>The text shown; when empty the value is shown.</summary>
        public string DisplayText { get; set; }
        public string ForceApplyResources { get; set; }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(DisplayText)) return DisplayText;
            return DataValue == null ? string.Empty : DataValue.ToString();
        }
    }
}
