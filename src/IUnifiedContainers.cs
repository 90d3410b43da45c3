using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.IUnified;

/// <summary>
/// This class exposes a list of IUnifiedContainers, whose Result is of type TInterface,
/// as an IList of TInterface.
/// </summary>
/// <typeparam name="TContainer">The base container class.</typeparam>
/// <typeparam name="TInterface">The container's wrapped interface.</typeparam>
public class IUnifiedContainers<TContainer, TInterface> : IList<TInterface>
    where TContainer : IUnifiedContainer<TInterface>, new()
    where TInterface : class
{
    /// <summary>
    /// The backing list is fetched through the delegate on every call and never stored. A list
    /// replaced by the owner is therefore picked up by the next call.
    /// </summary>
    private readonly Func<IList<TContainer>> _getList;

    public IUnifiedContainers(Func<IList<TContainer>> getList)
    {
        _getList = getList;
    }

    #region Explicit Interface Methods

    /// <summary>
    /// Non-generic enumeration goes through the generic one, so both yield Results rather than
    /// containers.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    #region IList<TInterface> Members

    /// <summary>
    /// Gets the number of containers in the backing list.
    /// </summary>
    public int Count
    {
        get { return _getList().Count; }
    }

    /// <summary>
    /// Gets if the backing list is read-only.
    /// </summary>
    public bool IsReadOnly
    {
        get { return _getList().IsReadOnly; }
    }

    /// <summary>
    /// Returns the Result of each IUnifiedContainer within the backing list,
    /// or null for a null container.
    /// </summary>
    /// <returns>An enumerator of the results.</returns>
    public IEnumerator<TInterface> GetEnumerator()
    {
        // Null containers are yielded as null, so the number of items enumerated always equals
        // Count.
        return _getList()
            .Select(i => i == null
                             ? null
                             : i.Result)
            .GetEnumerator();
    }

    /// <summary>
    /// Adds a new item of the interface type by creating a new TContainer,
    /// setting its Result to the item and adding it to the backing list.
    /// </summary>
    /// <param name="item">The interface to store.</param>
    public void Add(TInterface item)
    {
        var list = _getList();
        // Each Add wraps the item in a fresh container. Duplicates and null items are accepted.
        var container = new TContainer
            {
                Result = item
            };
        list.Add(container);
    }

    /// <summary>
    /// Clears the backing list.
    /// </summary>
    public void Clear()
    {
        _getList().Clear();
    }

    /// <summary>
    /// Checks whether a container in the backing list holds the same
    /// reference as item.
    /// </summary>
    /// <param name="item">The item to look for inside of the container.</param>
    /// <returns>True if inside the container; otherwise false.</returns>
    public bool Contains(TInterface item)
    {
        // Matching is by reference, through IndexOf below, not by Equals.
        return IndexOf(_getList(), item) >= 0;
    }

    /// <summary>
    /// Copies the Result of each container into an array
    /// starting at the specified array index.
    /// </summary>
    /// <param name="array">The array to copy to.</param>
    /// <param name="arrayIndex">The first index to insert copied results.</param>
    public void CopyTo(TInterface[] array, int arrayIndex)
    {
        // Results are snapshotted once, so the copy reflects the list at this moment.
        var list = _getList().Select(c => c == null ? null : c.Result).ToList();
        // The array must have room for Count items from arrayIndex; otherwise Array.Copy throws.
        System.Array.Copy(list.ToArray(),
                          0,
                          array,
                          arrayIndex,
                          list.Count);
    }

    /// <summary>
    /// Removes the first container whose Result is the same reference as item.
    /// </summary>
    /// <param name="item">The TInterface to find in the backing list.</param>
    /// <returns>True if found; otherwise false.</returns>
    public bool Remove(TInterface item)
    {
        var list = _getList();
        var index = IndexOf(list, item);
        if (index < 0)
        {
            return false;
        }
        // Only the first matching container is removed; later duplicates remain.
        list.RemoveAt(index);
        return true;
    }

    /// <summary>
    /// Gets the index of the first container whose Result is the same reference as item.
    /// </summary>
    /// <param name="item">The item to find.</param>
    /// <returns>Returns the index of the item if found; otherwise -1.</returns>
    public int IndexOf(TInterface item)
    {
        return IndexOf(_getList(), item);
    }

    /// <summary>
    /// Inserts a new TContainer holding item into the backing list.
    /// </summary>
    /// <param name="index">The index to insert the new container into.</param>
    /// <param name="item">The TInterface to store within the new container.</param>
    public void Insert(int index, TInterface item)
    {
        // Inserts a new container rather than reusing one, so the item's Unity object also lands
        // in the serialized field.
        _getList().Insert(index,
                          new TContainer
                              {
                                  Result = item
                              });
    }

    /// <summary>
    /// Removes the container at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the item to remove.</param>
    public void RemoveAt(int index)
    {
        _getList().RemoveAt(index);
    }

    /// <summary>
    /// Gets or sets the container Result at the specified index.
    /// Setting replaces the container at the index with a new TContainer
    /// holding the value.
    /// </summary>
    /// <param name="index">The index to get or set.</param>
    /// <returns>The Result of the container, or null for a null container.</returns>
    public TInterface this[int index]
    {
        get
        {
            var container = _getList()[index];
            return container == null
                       ? null
                       : container.Result;
        }
        set
        {
            // Setting replaces the whole container instead of changing the old container's Result.
            // Anything still holding the old container is left unchanged.
            var container = new TContainer
                {
                    Result = value
                };
            _getList()[index] = container;
        }
    }

    /// <summary>
    /// Finds the first container whose Result is the same reference as item.
    /// A null item matches a null container or a container with a null Result.
    /// </summary>
    /// <param name="list">The list to search.</param>
    /// <param name="item">The item to find.</param>
    /// <returns>The first index with a matching item; or -1.</returns>
    private static int IndexOf(IList<TContainer> list, TInterface item)
    {
        // With TInterface constrained to class, == here is reference equality, and overridden
        // Equals is ignored. A null item matches the first null or empty container. For example,
        // [A, null] searched for null gives 1.
        return list.FirstIndexWhere(
            c =>
            item == null
                ? (c == null || c.Result == null)
                : (c != null && c.Result == item));
    }

    #endregion
}
