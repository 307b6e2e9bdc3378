namespace UltraWave_Suite.Node
{
    /// <summary>
    /// One row of tbl_mast_nodeimages: an image linked to a node.
    /// </summary>
    public class NodeImageRel
    {
        public int NodeImageID { get; set; }
        public int NodeID { get; set; }
        public int ImageID { get; set; }

        public NodeImageRel(int NodeImageID, int NodeID, int ImageID)
        {
            this.NodeImageID = NodeImageID;
            this.NodeID = NodeID;
            this.ImageID = ImageID;
        }
    }
}
