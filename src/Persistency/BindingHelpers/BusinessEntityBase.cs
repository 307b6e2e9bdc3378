using System;
using System.Collections.Generic;

namespace UltraWave_Suite.Persistency.BindingHelpers
{
    /// <summary>
    /// Base abstract class for all entities that are to be used 
    /// in a 3-tier databound environment
    /// </summary>
    public abstract class BusinessEntityBase : ObservableObject, ITrackDirtyEntity
    {
        #region Data members
        /// <summary>
        /// The ID of the business entity; must be protected in order for derived classes to assign the ID,
        /// since the entities need to be resolved through ORM/DAL layer.
        /// </summary>
        protected int? _ID = null;
        /// <summary>
        /// Set by any tracked property change and cleared by the owning list's AcceptChanges, not
        /// by this class.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// Holds each changed property name at most once and is never cleared here, so it keeps
        /// names even after IsDirty is reset.
        /// </summary>
        private List<String> _changedProperties = new List<String>();

        #endregion

        #region Constructors
        /// <summary>
        /// Explicit constructor, was required prior to automatic DataReader resolving logic by
        /// BusinessRepositoryBase class.
        /// </summary>
        protected BusinessEntityBase() { }

        #endregion

        #region Properties

        /// <summary>
        /// The ID of the business entity
        /// </summary>
        public virtual int? ID
        {
            get { return _ID; }
            set { SetPropertyValue<int?>("ID", ref _ID, value); }
        }

        /// <summary>
        /// Setting this raises a change notification even when the value is unchanged.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; RaisePropertyChanged("IsDirty"); }
        }

        public List<string> ChangedProperties
        {
            get { return _changedProperties; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Does nothing when old and new are both null or equal; otherwise marks the entity dirty,
        /// stores the value, records the name once and notifies.
        /// </summary>
        protected void SetPropertyValue<T>(string propertyName, ref T currentValue, T newValue)
        {
            // Checked first so Equals is never called on a null current value.
            if (currentValue == null)
            {
                if (newValue == null)
                {
                    return;
                }
            }
            else if (newValue != null && currentValue.Equals(newValue))
            {
                return;
            }
            // Dirty is set before the value is stored, so IsDirty listeners still see the old
            // value.
            IsDirty = true;
            currentValue = newValue;
            if (!_changedProperties.Contains(propertyName))
            {
                _changedProperties.Add(propertyName);
            }
            RaisePropertyChanged(propertyName);
        }

        #endregion
    }
}
