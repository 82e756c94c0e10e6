/*
 * Indexed selection over a collection: move to the first or last item, step forward or back by a
 * count, or jump to an index, reading the current index and item.
 */
using System.Collections.Generic;

namespace WelbeVel.UI.Container
{
    public interface IContainer
    {
        int Index { get; }
        int Count { get; }
        object CurrentSelected { get; }

        bool SelectFirstItemOnAwake { get; }

        void Last();
        void First();

        void Next();
        void Next(int step);

        void Prev();
        void Prev(int step);

        void SetCurrentIndex(int index);
    }

    /// <summary>
    /// The generic form adds a typed list with add and remove.
    /// </summary>
    public interface IContainer<T> : IContainer
    {
        List<T> Collection { get; }

        void Add(T item);
        void Remove(T item);
    }
}
