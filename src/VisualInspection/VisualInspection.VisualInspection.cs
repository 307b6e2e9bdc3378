/*
 * Models a visual inspection as a named entity with an active flag and a list of issues, along
 * with a change-tracking list of such inspections. Inspections are built empty or from a data
 * reader row, and their setters go through SetPropertyValue from the base class. When an
 * inspection with no issues is inserted into the list, it gets a default issue. By default, the
 * list's change check also looks for changed or deleted items in each inspection's issue list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UltraWave_Suite.Persistency.BindingHelpers;

namespace UltraWave_Suite.VisualInspection
{
    public class VisualInspection : BusinessEntityBase
    {
        private string _Name;
        /// <summary>
        /// Stays true for inspections made with the parameterless constructor; the reader
        /// constructor overwrites it.
        /// </summary>
        private bool _Active = true;

        private IssueBindingList _Issues = new IssueBindingList();

        public VisualInspection() { }

        /// <summary>
        /// Reads vi_id, vi_name and vi_active from the reader's current row; issues are not loaded
        /// here and remain the empty list from the field initializer.
        /// </summary>
        public VisualInspection(System.Data.IDataReader _Reader)
        {
            _ID = Convert.ToInt32(_Reader["vi_id"].ToString());
            _Name = _Reader["vi_name"].ToString();
            _Active = Convert.ToBoolean(_Reader["vi_active"]);
        }

        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                SetPropertyValue<System.String>("Name", ref this._Name, value);
            }
        }

        public IssueBindingList Issues
        {
            get
            {
                return _Issues;
            }

            set
            {
                SetPropertyValue<IssueBindingList>("Issues", ref this._Issues, value);
            }
        }

        public bool Active
        {
            get
            {
                return _Active;
            }

            set
            {
                SetPropertyValue<System.Boolean>("Active", ref this._Active, value);
            }
        }



        public override string ToString()
        {
            string VisualInspectionToString = string.Empty;

            // A null ID is written as the text "null", the name part is left out when Name is
            // null, and each part ends with a newline.
            VisualInspectionToString += " ID: " + (ID == null ? "null" : ID.ToString()) + "\n";
            if (Name != null) VisualInspectionToString += ", Name: " + Name + "\n";

            return VisualInspectionToString;
        }
  
    }

    public class VisualInspectionBindingList : ChangeTrackingBindingList<VisualInspection>
    {
        public VisualInspectionBindingList() : base() { }
        public VisualInspectionBindingList(List<VisualInspection> list) : base(list) { }

        protected override void InsertItem(int index, VisualInspection item)
        {
            base.InsertItem(index, item);
            // Each inspection added to the list without issues gets one default issue; the base
            // insert runs first so the item is in the list before its issue is added.
            if (item.Issues.Count == 0)
                item.Issues.Add(Issue.GetNewDefault());
        }

        public override bool HasChangesOrDeletes()
        {
            return HasChangesOrDeletes(true);
        }

        /// <summary>
        /// With _recursive false, only the list's own changes count; otherwise it returns true as
        /// soon as any inspection has a changed issue, and only then checks for deleted issues.
        /// </summary>
        public bool HasChangesOrDeletes(bool _recursive)
        {
            if (!base.HasChangesOrDeletes())
            {
                if (_recursive)
                {
                    if (!this.Any(v => v.Issues.GetChangedItems().Count() > 0))
                        return this.Any(v => v.Issues.GetDeletedItems().Count() > 0);
                    else
                        return true;
                }
                return false;
            }

            return true;
        }
    }
}
