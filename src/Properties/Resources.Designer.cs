using System.Drawing;
using System.Globalization;
using System.Resources;

namespace UltraWave_Suite.Properties
{
    /// <summary>
    /// The program's embedded images and data (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("UltraWave_Suite.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap GARRALIA_270Survey_IconNw_32x32x32
        {
            get { return (Bitmap)ResourceManager.GetObject("GARRALIA_270Survey_IconNw_32x32x32", resourceCulture); }
        }

        internal static Bitmap GARRALIA_270Survey_Icon_32x32x32
        {
            get { return (Bitmap)ResourceManager.GetObject("GARRALIA_270Survey_Icon_32x32x32", resourceCulture); }
        }

        internal static Bitmap alarm_vi_danger_overdue_small
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_danger_overdue_small", resourceCulture); }
        }

        internal static Bitmap alarm_vi_danger_overdue_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_danger_overdue_tree", resourceCulture); }
        }

        internal static Bitmap alarm_vi_danger_small
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_danger_small", resourceCulture); }
        }

        internal static Bitmap alarm_vi_danger_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_danger_tree", resourceCulture); }
        }

        internal static Bitmap alarm_vi_info_overdue_small
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_info_overdue_small", resourceCulture); }
        }

        internal static Bitmap alarm_vi_info_overdue_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_info_overdue_tree", resourceCulture); }
        }

        internal static Bitmap alarm_vi_info_small
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_info_small", resourceCulture); }
        }

        internal static Bitmap alarm_vi_info_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_info_tree", resourceCulture); }
        }

        internal static Bitmap alarm_vi_ok_overdue_small
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_ok_overdue_small", resourceCulture); }
        }

        internal static Bitmap alarm_vi_ok_overdue_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_ok_overdue_tree", resourceCulture); }
        }

        internal static Bitmap alarm_vi_ok_small
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_ok_small", resourceCulture); }
        }

        internal static Bitmap alarm_vi_ok_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_ok_tree", resourceCulture); }
        }

        internal static Bitmap alarm_vi_undefined_overdue_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_undefined_overdue_tree", resourceCulture); }
        }

        internal static Bitmap alarm_vi_warning_overdue_small
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_warning_overdue_small", resourceCulture); }
        }

        internal static Bitmap alarm_vi_warning_overdue_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_warning_overdue_tree", resourceCulture); }
        }

        internal static Bitmap alarm_vi_warning_small
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_warning_small", resourceCulture); }
        }

        internal static Bitmap alarm_vi_warning_tree
        {
            get { return (Bitmap)ResourceManager.GetObject("alarm_vi_warning_tree", resourceCulture); }
        }
    }
}
