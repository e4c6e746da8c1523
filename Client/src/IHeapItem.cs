/*
 * Heap items compare against T and expose a settable int HeapIndex.
 */
using System;

public interface IHeapItem<T> : IComparable<T>
{
    int HeapIndex { get; set; }
}
