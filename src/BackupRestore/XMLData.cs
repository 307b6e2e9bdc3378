using System;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Node;

namespace UltraWave_Suite.BackupRestore
{
    /// <summary>
    /// A full XML backup: the tree structure and the readings in one file.
    /// </summary>
    [Serializable]
    public class XMLData
    {
        public TreeStructure TreeStructure { get; set; }

        public MeasureList MeasureList { get; set; }

        public XMLData()
        {
            TreeStructure = new TreeStructure();
            MeasureList = new MeasureList();
        }
    }
}
