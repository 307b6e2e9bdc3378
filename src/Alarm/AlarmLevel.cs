using System;
using System.Drawing;
using System.Xml.Serialization;

namespace UltraWave_Suite.Alarm
{
    /// <summary>
    /// One alarm level (tbl_mast_alarmlevels): Normal, Alert, Warning or Danger, with the IDs of
    /// AlarmBusinessLogic.AlarmLevels, and the colour its icons are drawn in.
    /// </summary>
    [Serializable]
    public class AlarmLevel
    {
        public int? LevelID { get; set; }
        public string LevelName { get; set; }
        public AlarmColor LevelColor { get; set; }

        /// <summary>The colour a report writes this level in.</summary>
        [XmlIgnore]
        public Color ReportFontColor
        {
            get { return LevelColor == null ? Color.Black : LevelColor.Color; }
        }

        public override string ToString()
        {
            return LevelName;
        }
    }

    /// <summary>
    /// A level's colour (stored as ARGB) and its icon.
    /// </summary>
    [Serializable]
    public class AlarmColor
    {
        private int _Argb;
        [NonSerialized]
        private AlarmIcon _ColorIcon;

        public int Argb
        {
            get { return _Argb; }
            set { _Argb = value; _ColorIcon = null; }
        }

        [XmlIgnore]
        public Color Color
        {
            get { return Color.FromArgb(_Argb); }
        }

        [XmlIgnore]
        public AlarmIcon ColorIcon
        {
            get
            {
                if (_ColorIcon == null)
                {
                    _ColorIcon = new AlarmIcon(Color);
                }
                return _ColorIcon;
            }
        }
    }

    /// <summary>
    /// The icons of a level: a 16x16 disc for lists and grids (SystemImage) and a larger one for
    /// reports and list views (OriginalSystemImage), both drawn in the level's colour.
    /// </summary>
    public class AlarmIcon
    {
        private readonly Color _Color;
        private Image _SystemImage;
        private Image _OriginalSystemImage;

        public AlarmIcon(Color IconColor)
        {
            _Color = IconColor;
        }

        public Image SystemImage
        {
            get { return _SystemImage ?? (_SystemImage = Draw(16)); }
        }

        public Image OriginalSystemImage
        {
            get { return _OriginalSystemImage ?? (_OriginalSystemImage = Draw(32)); }
        }

        private Image Draw(int Size)
        {
            Bitmap Icon = new Bitmap(Size, Size);
            using (Graphics G = Graphics.FromImage(Icon))
            using (SolidBrush Fill = new SolidBrush(_Color))
            using (Pen Border = new Pen(Color.FromArgb(96, 0, 0, 0)))
            {
                G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                G.FillEllipse(Fill, 1, 1, Size - 3, Size - 3);
                G.DrawEllipse(Border, 1, 1, Size - 3, Size - 3);
            }
            return Icon;
        }
    }
}
