/*
 * Binding list that keeps removed items aside so a save step can see deletions, and reports which
 * remaining items are dirty. RemoveItem moves each removed item into a pending-deletes list.
 * AcceptChanges marks every present item clean and empties that list. GetChangedItems,
 * GetDeletedItems and HasChangesOrDeletes read that state between accepts.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace UltraWave_Suite.Persistency.BindingHelpers
{
    /// <summary>
    /// Extended binding list that enables to track changes within all
    /// items and provides logic for handling logically deleted items.
    /// </summary>
    /// <typeparam name="T">Underlying type of items that the binding list instance will hold</typeparam>
    public class ChangeTrackingBindingList<T> : BindingList<T>
        where T : ITrackDirtyEntity
    {
        #region Data members

        private List<T> _deletedItems = new List<T>();

        #endregion

        #region Constructors

        public ChangeTrackingBindingList()
        {
        }

        public ChangeTrackingBindingList(List<T> list)
            : base(list)
        {
            // Items passed in count as already loaded, so they start clean and no deletes are
            // pending.
            AcceptChanges();
        }

        #endregion

        #region Public Methods

        public T GetByID(int? _ID)
        {
            // A null ID returns default without searching, so items that have no ID yet cannot be
            // found here.
            if (_ID != null)
                return this.Where(i => i.ID == _ID).FirstOrDefault();
            else
                return default(T);
        }
        
        public List<T> GetAllItems()
        {
            // Union drops duplicates by the items' equality, so an item held in both lists appears
            // once.
            return this.Union(_deletedItems).ToList();
        }

        public virtual List<T> GetChangedItems()
        {
            return this.Where(i => i.IsDirty).ToList();
        }

        public List<T> GetDeletedItems()
        {
            // The internal list itself is returned, so changes made by the caller alter the
            // pending deletes.
            return _deletedItems;
        }

        protected override void ClearItems()
        {
            base.ClearItems();

            // Cleared items are not recorded as deleted, and a list returned earlier by
            // GetDeletedItems is left as it was.
            _deletedItems = new List<T>();
        }

        protected override void RemoveItem(int index)
        {
            T _currentItem = this[index];
            _deletedItems.Add(_currentItem);

            base.RemoveItem(index);
        }

        public virtual void AcceptChanges()
        {
            foreach (ITrackDirtyEntity _item in this)
            {
                _item.IsDirty = false;
            }
            _deletedItems.Clear();
        }

        public virtual bool HasChangesOrDeletes()
        {
            return GetChangedItems().Count > 0 || GetDeletedItems().Count > 0;
        }

        #endregion
    }
}
