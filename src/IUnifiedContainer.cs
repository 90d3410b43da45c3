using System;

/// <summary>
/// A serializable container for a value of the generic type TResult.
/// When the value is a UnityEngine.Object it is also stored in the
/// serialized object field, so it can be assigned in the inspector.
/// </summary>
/// <typeparam name="TResult">The type to wrap in a serializable container.</typeparam>
[Serializable]
public abstract class IUnifiedContainer<TResult>
    : IUnifiedContainerBase.IUnifiedContainerBase
    where TResult : class
{
    // Caches the contained value.
    private TResult _result;

    /// <summary>
    /// Creates a new IUnifiedContainer.
    /// </summary>
    protected IUnifiedContainer()
    {
    }

    /// <summary>
    /// Gets or sets the contained value.
    /// </summary>
    /// <remarks>
    /// The getter returns the cached value and, if it is null, loads it
    /// from the serialized object field.
    /// 
    /// The setter sets the cached value and sets the serialized object field
    /// to the value if it is a UnityEngine.Object (otherwise to null).
    /// </remarks>
    public TResult Result
    {
        // A null cache is retried on every read. If ObjectField holds an object that is not a
        // TResult, the cast gives null and Result stays null.
        get
        {
            // Allowed to lazy-load from the inspector.
            return _result ?? (_result = ObjectField as TResult);
        }

        set
        {
            _result = value;

            // A plain C# value clears ObjectField and lives only in the private cache, so it is
            // not kept by Unity serialization.
            ObjectField = _result as UnityEngine.Object;
        }
    }

    /// <summary>
    /// Gets the Unity Object held by this container.
    /// If the contained value is not a UnityEngine.Object, returns null.
    /// </summary>
    public UnityEngine.Object Object
    {
        get
        {
            // An empty field is refilled from the cache. For a non-Unity value both are null and
            // this returns null.
            return ObjectField != null ? ObjectField : (ObjectField = _result as UnityEngine.Object);
        }
    }
}
