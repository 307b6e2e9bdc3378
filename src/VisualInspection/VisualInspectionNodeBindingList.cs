/*
 * Binding list of visual inspection nodes that adds read-only status summaries for UI binding. A
 * node counts as active only when both it and its VisualInspection are active. Both summaries
 * return a neutral value when no node is active.
 */
using System.Linq;
using System.Collections.Generic;
using UltraWave_Suite.Persistency.BindingHelpers;
using AttentionLevelEnum = UltraWave_Suite.VisualInspection.Enums.AttentionLevel;

namespace UltraWave_Suite.VisualInspection
{
    /// <summary>
    /// Custom BindingList class for UI databinding for 
    /// VisualInspectionNode Business Entity
    /// </summary>
    public class VisualInspectionNodeBindingList : ChangeTrackingBindingList<VisualInspectionNode>
    {
        public VisualInspectionNodeBindingList() { }

        public VisualInspectionNodeBindingList(List<VisualInspectionNode> list) : base(list) { }

        /// <summary>
        /// Retrieves the max attention level from agregate list
        /// </summary>
        public AttentionLevelEnum MaxAttentionLevel
        {
            get
            {
                if (this.Count == 0 || !HasActiveItems)
                    return AttentionLevelEnum.Undefined;

                // Sorting descending and taking the first picks the level with the highest
                // underlying enum value among active nodes, so the severity order depends on the
                // enum's declared values.
                AttentionLevelEnum _level = (from _vin in this
                                             where _vin.Active && _vin.VisualInspection.Active 
                                             orderby _vin.AttentionLevel.EnumValue descending
                                             select _vin.AttentionLevel.EnumValue).FirstOrDefault();

                // an unset level counts as OK
                if (_level == default(AttentionLevelEnum)) return AttentionLevelEnum.OK;

                return _level;
            }
        }

        public bool IsOverdue
        {
            get
            {
                if (this.Count == 0 || !HasActiveItems)
                    return false;

                // Once any active node exists, overdue is checked across all nodes, inactive ones
                // included; one inactive overdue node next to an active on-time node gives true.
                return this.Any(n => n.IsOverdue);
            }
        }

        public bool HasActiveItems
        {
            get
            {
                return this.Any(n => n.Active && n.VisualInspection.Active);
            }
        }
    }
}
