#region Using Directives

using System;
using System.Data;

#endregion

namespace UltraWave_Suite.SystemImage
{
    /// <summary>
    /// An image of tbl_mast_sysimages: a node icon, a navigation picture or a default image.
    /// </summary>
    public class SysImage
    {
        public SysImage()
        {
        }

        public SysImage(IDataReader Reader)
        {
            try
            {
                ImageID = Convert.ToInt32(Reader["img_id"]);
                ImageName = Reader["img_name"].ToString();
                ImageType = (ImageBusinessLogic.ImageTypes)Convert.ToInt32(Reader["img_type"]);
                if (Reader["img_data"] != DBNull.Value)
                {
                    ImageData = (byte[])Reader["img_data"];
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SysImage", "SysImage(IDataReader Reader)");
            }
        }

        public int? ImageID { get; set; }
        public string ImageName { get; set; }
        public ImageBusinessLogic.ImageTypes ImageType { get; set; }

        /// <summary>
        /// The picture as stored (PNG, BMP...); it goes into backups with the image.
        /// </summary>
        public byte[] ImageData { get; set; }

        public override string ToString()
        {
            return string.Format("Image id={0}, name={1}, type={2}", ImageID, ImageName, ImageType);
        }
    }
}
