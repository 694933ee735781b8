// Stand-in for CSLA .NET's list and read-only bases (Csla.BusinessListBase<T,C>, Csla.ReadOnlyBase<T>,
// Csla.ReadOnlyListBase<T,C>): BindingList-based, so grids bind to them.
using System;
using System.ComponentModel;

namespace Csla
{
    /// <summary>可编辑子对象列表.</summary>
    [Serializable]
    public abstract class BusinessListBase<T, C> : BindingList<C> where T : BusinessListBase<T, C>
    {
        /// <summary>
        /// CSLA's BusinessListBase also tracks removed children, dirty state and undo and saves
        /// through the data portal; this one is a bare BindingList, and its DataPortal_Create does
        /// nothing.
        /// </summary>
        protected virtual void DataPortal_Create()
        {
        }
    }

    /// <summary>只读业务对象：以 GetIdValue 作为标识（相等比较、哈希、显示文本）.</summary>
    [Serializable]
    public abstract class ReadOnlyBase<T> where T : ReadOnlyBase<T>
    {
        protected virtual object GetIdValue()
        {
            return null;
        }

        public override bool Equals(object obj)
        {
            T other = obj as T;
            if (other == null) return false;
            object id = GetIdValue();
            return id == null ? ReferenceEquals(this, other) : id.Equals(other.GetIdValue());
        }

        public override int GetHashCode()
        {
            object id = GetIdValue();
            return id == null ? base.GetHashCode() : id.GetHashCode();
        }

        public override string ToString()
        {
            object id = GetIdValue();
            return id == null ? base.ToString() : id.ToString();
        }
    }

    /// <summary>只读列表：IsReadOnly 为 true 时拒绝增删改.</summary>
    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : BindingList<C> where T : ReadOnlyListBase<T, C>
    {
        protected ReadOnlyListBase()
        {
            IsReadOnly = true;
            AllowNew = false;
            AllowEdit = false;
            AllowRemove = false;
        }

        /// <summary>列表是否只读.</summary>
        public bool IsReadOnly { get; protected set; }

        void CheckWritable()
        {
            if (IsReadOnly) throw new NotSupportedException("列表为只读，不能修改");
        }

        protected override void InsertItem(int index, C item)
        {
            CheckWritable();
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, C item)
        {
            CheckWritable();
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            CheckWritable();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            CheckWritable();
            base.ClearItems();
        }
    }
}
