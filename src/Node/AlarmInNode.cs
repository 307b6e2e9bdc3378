namespace UltraWave_Suite.Node
{
    /// <summary>
    /// One row of tbl_mast_alarminnode: an alarm header attached to a category.
    /// </summary>
    public class AlarmInNode
    {
        public int AlarmInNodeID { get; set; }
        public int AlarmHdrId { get; set; }
        public int CategoryID { get; set; }

        public AlarmInNode(int AlarmInNodeID, int AlarmHdrId, int CategoryID)
        {
            this.AlarmInNodeID = AlarmInNodeID;
            this.AlarmHdrId = AlarmHdrId;
            this.CategoryID = CategoryID;
        }
    }
}
