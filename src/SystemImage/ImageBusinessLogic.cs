#region Using Directives

using System.Collections.Generic;
using System.Data;
using System;

using UltraWave_Suite.Node;

#endregion

namespace UltraWave_Suite.SystemImage
{
    /// <summary>
    /// The images of the tree: node icons, navigation pictures and default images. Images read
    /// are cached by id until ClearImageCache (another database opened).
    /// </summary>
    public class ImageBusinessLogic
    {
        /// <summary>
        /// img_type of tbl_mast_sysimages.
        /// </summary>
        public enum ImageTypes
        {
            NodeImage = 0,
            NavigationImage = 1,
            DefaultImages = 2
        }

        private static Dictionary<int, SysImage> _Images = new Dictionary<int, SysImage>();
        private ImageDataAccess _DataAccess = new ImageDataAccess();

        #region Cache

        internal static void CacheImage(SysImage Image)
        {
            lock (_Images) { _Images[Convert.ToInt32(Image.ImageID)] = Image; }
        }

        internal static void UncacheImage(int ImageID)
        {
            lock (_Images) { _Images.Remove(ImageID); }
        }

        public void ClearImageCache()
        {
            lock (_Images) { _Images.Clear(); }
        }

        #endregion

        /// <summary>
        /// The image with the id, or null when there is none.
        /// </summary>
        public SysImage RetrieveImage(int ImageID)
        {
            SysImage image;
            lock (_Images)
            {
                if (_Images.TryGetValue(ImageID, out image)) return image;
            }
            image = _DataAccess.GetImage(ImageID);
            if (image != null) CacheImage(image);
            return image;
        }

        /// <summary>
        /// Stores the image as a new row (within Trans) and returns its id.
        /// </summary>
        public int? SaveImage(SysImage Image, IDbTransaction Trans)
        {
            return _DataAccess.SaveImage(Image, Trans);
        }

        /// <summary>
        /// The node's icons: its linked node and default images.
        /// </summary>
        public List<SysImage> RetrieveNodeImagesAttachWithNode(int NodeID)
        {
            List<SysImage> images = _DataAccess.GetNodeImages(NodeID);
            images.RemoveAll(i => i.ImageType == ImageTypes.NavigationImage);
            images.ForEach(CacheImage);
            return images;
        }

        /// <summary>
        /// The node's navigation picture, or null.
        /// </summary>
        public SysImage RetrieveNavigationImageAttachWithNode(int NodeID)
        {
            SysImage image = _DataAccess.GetNodeImages(NodeID).Find(i => i.ImageType == ImageTypes.NavigationImage);
            if (image != null) CacheImage(image);
            return image;
        }

        /// <summary>
        /// The node's icons from links read in advance (GetAllNodeImages), the images taken from
        /// the cache that ImageDataAccess.GetImagesList filled, else from the database.
        /// </summary>
        public List<SysImage> GetNodeImageAttachWithNode(int NodeID, List<NodeImageRel> NodeImages)
        {
            List<SysImage> images = new List<SysImage>();
            foreach (NodeImageRel rel in NodeImages)
            {
                if (rel.NodeID != NodeID) continue;
                SysImage image = RetrieveImage(rel.ImageID);
                if (image != null) images.Add(image);
            }
            return images;
        }

        /// <summary>
        /// The node's navigation picture from links read in advance (GetAllNavImageRel), or null.
        /// </summary>
        public SysImage RetrieveNavigationImageAttachWithNode(int NodeID, List<NodeImageRel> NavImageRel)
        {
            NodeImageRel rel = NavImageRel.Find(r => r.NodeID == NodeID);
            return rel == null ? null : RetrieveImage(rel.ImageID);
        }
    }
}
