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

        internal static byte[] transfer1
        {
            get { return (byte[])ResourceManager.GetObject("transfer1", resourceCulture); }
        }

        internal static byte[] transfer2
        {
            get { return (byte[])ResourceManager.GetObject("transfer2", resourceCulture); }
        }

        internal static byte[] transfer3
        {
            get { return (byte[])ResourceManager.GetObject("transfer3", resourceCulture); }
        }

        internal static byte[] transfer4
        {
            get { return (byte[])ResourceManager.GetObject("transfer4", resourceCulture); }
        }

        internal static byte[] transfer5
        {
            get { return (byte[])ResourceManager.GetObject("transfer5", resourceCulture); }
        }

        internal static byte[] transfer6
        {
            get { return (byte[])ResourceManager.GetObject("transfer6", resourceCulture); }
        }

        internal static byte[] transfer7
        {
            get { return (byte[])ResourceManager.GetObject("transfer7", resourceCulture); }
        }

        internal static byte[] transfer8
        {
            get { return (byte[])ResourceManager.GetObject("transfer8", resourceCulture); }
        }

        internal static byte[] transfer9
        {
            get { return (byte[])ResourceManager.GetObject("transfer9", resourceCulture); }
        }

        internal static byte[] transfer10
        {
            get { return (byte[])ResourceManager.GetObject("transfer10", resourceCulture); }
        }

        internal static byte[] transfer11
        {
            get { return (byte[])ResourceManager.GetObject("transfer11", resourceCulture); }
        }

        internal static byte[] transfer12
        {
            get { return (byte[])ResourceManager.GetObject("transfer12", resourceCulture); }
        }

        internal static byte[] transfer13
        {
            get { return (byte[])ResourceManager.GetObject("transfer13", resourceCulture); }
        }

        internal static byte[] transfer14
        {
            get { return (byte[])ResourceManager.GetObject("transfer14", resourceCulture); }
        }

        internal static byte[] transfer15
        {
            get { return (byte[])ResourceManager.GetObject("transfer15", resourceCulture); }
        }

        internal static byte[] transfer16
        {
            get { return (byte[])ResourceManager.GetObject("transfer16", resourceCulture); }
        }

        internal static byte[] transfer17
        {
            get { return (byte[])ResourceManager.GetObject("transfer17", resourceCulture); }
        }

        internal static byte[] transfer18
        {
            get { return (byte[])ResourceManager.GetObject("transfer18", resourceCulture); }
        }

        internal static byte[] transfer19
        {
            get { return (byte[])ResourceManager.GetObject("transfer19", resourceCulture); }
        }

        internal static byte[] transfer20
        {
            get { return (byte[])ResourceManager.GetObject("transfer20", resourceCulture); }
        }

        internal static byte[] transfer21
        {
            get { return (byte[])ResourceManager.GetObject("transfer21", resourceCulture); }
        }

        internal static byte[] transfer22
        {
            get { return (byte[])ResourceManager.GetObject("transfer22", resourceCulture); }
        }

        internal static byte[] demodata
        {
            get { return (byte[])ResourceManager.GetObject("demodata", resourceCulture); }
        }
    }
}
