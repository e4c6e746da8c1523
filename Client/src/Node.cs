/*
 * The grid PathFinder searches. A Node is one map cell: Valid says whether its ground can be
 * walked at all, ObjectIds lists the objects standing on it, and the search keeps its costs and
 * the Parent it was reached from on it. Nodes are ordered so that the cheapest total cost (GCost
 * plus HCost, ties to the smaller HCost) comes first. Heap<T> is the binary heap of the open set:
 * the first item is the one ordered first, and each item keeps its own place in HeapIndex so that
 * Contains and UpdateItem need no search.
 */
using System.Collections.Generic;
using System.Drawing;

public class Node : IHeapItem<Node>
{
    public Point Location;
    public bool Valid;
    public List<uint> ObjectIds = new List<uint>();
    public int GCost, HCost;
    public Node Parent;

    public int FCost { get { return GCost + HCost; } }
    public int HeapIndex { get; set; }

    public Node(bool valid, Point location)
    {
        Valid = valid;
        Location = location;
    }

    /// <summary>
    /// A cell can be stepped on when its ground is walkable and nothing but the target or the
    /// searching monster itself stands on it.
    /// </summary>
    public bool Walkable(uint objectTargetId, uint objectMonId)
    {
        if (!Valid) return false;
        foreach (uint id in ObjectIds)
            if (id != objectTargetId && id != objectMonId) return false;
        return true;
    }

    public int CompareTo(Node other)
    {
        int compare = FCost.CompareTo(other.FCost);
        if (compare == 0) compare = HCost.CompareTo(other.HCost);
        return -compare;
    }
}

public class Heap<T> where T : IHeapItem<T>
{
    private readonly T[] items;

    public int Count { get; private set; }

    public Heap(int maxSize)
    {
        items = new T[maxSize];
    }

    public void Add(T item)
    {
        item.HeapIndex = Count;
        items[Count++] = item;
        SortUp(item);
    }

    public T RemoveFirst()
    {
        T first = items[0];
        Count--;
        items[0] = items[Count];
        items[0].HeapIndex = 0;
        items[Count] = default(T);
        if (Count > 0) SortDown(items[0]);
        return first;
    }

    public bool Contains(T item)
    {
        return item.HeapIndex < Count && ReferenceEquals(items[item.HeapIndex], item);
    }

    /// <summary>Moves an item whose cost has dropped up to its new place.</summary>
    public void UpdateItem(T item)
    {
        SortUp(item);
    }

    private void SortUp(T item)
    {
        while (item.HeapIndex > 0)
        {
            T parent = items[(item.HeapIndex - 1) / 2];
            if (item.CompareTo(parent) <= 0) break;
            Swap(item, parent);
        }
    }

    private void SortDown(T item)
    {
        while (true)
        {
            int left = item.HeapIndex * 2 + 1, right = left + 1;
            if (left >= Count) return;
            int swapIndex = right < Count && items[right].CompareTo(items[left]) > 0 ? right : left;
            if (item.CompareTo(items[swapIndex]) >= 0) return;
            Swap(item, items[swapIndex]);
        }
    }

    private void Swap(T a, T b)
    {
        items[a.HeapIndex] = b;
        items[b.HeapIndex] = a;
        int index = a.HeapIndex;
        a.HeapIndex = b.HeapIndex;
        b.HeapIndex = index;
    }
}
