using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.UI.Container
{
    /// <summary>
    /// A list of items with one selected by index. Every selection runs ChangeIndex, which raises
    /// OnSelectionChanged with the selected item; Next and Prev wrap around the ends.
    /// </summary>
    public abstract class GenericContainerBase<T> : MonoBehaviour, IContainer<T>
    {
        [Serializable]
        public class SelectionChangedEvent : UnityEvent<object>
        {
        }

        public SelectionChangedEvent OnSelectionChanged = new SelectionChangedEvent();

        [SerializeField]
        private bool _selectFirstItemOnAwake;

        protected List<T> _collection = new List<T>();
        protected int _index;

        public int Index
        {
            get { return _index; }
        }

        public int Count
        {
            get { return _collection.Count; }
        }

        public object CurrentSelected
        {
            get { return _index < _collection.Count ? (object)_collection[_index] : null; }
        }

        public bool SelectFirstItemOnAwake
        {
            get { return _selectFirstItemOnAwake; }
        }

        public List<T> Collection
        {
            get { return _collection; }
        }

        /// <summary>
        /// Subclasses fill the collection in their own Awake, so the first item is selected here,
        /// once every Awake and OnEnable has run.
        /// </summary>
        protected virtual void Start()
        {
            if (_selectFirstItemOnAwake)
            {
                First();
            }
        }

        public void Add(T item)
        {
            _collection.Add(item);
        }

        public void Remove(T item)
        {
            _collection.Remove(item);
        }

        public void First()
        {
            SetCurrentIndex(0);
        }

        public void Last()
        {
            SetCurrentIndex(_collection.Count - 1);
        }

        public void Next()
        {
            Next(1);
        }

        public void Next(int step)
        {
            if (_collection.Count > 0)
            {
                SetCurrentIndex(((_index + step) % _collection.Count + _collection.Count) % _collection.Count);
            }
        }

        public void Prev()
        {
            Prev(1);
        }

        public void Prev(int step)
        {
            Next(-step);
        }

        /// <summary>
        /// An index outside the collection leaves the selection as it is.
        /// </summary>
        public void SetCurrentIndex(int index)
        {
            if (index < 0 || index >= _collection.Count)
            {
                return;
            }

            _index = index;
            ChangeIndex();
        }

        protected virtual void ChangeIndex()
        {
            OnSelectionChanged.Invoke(CurrentSelected);
        }
    }
}
