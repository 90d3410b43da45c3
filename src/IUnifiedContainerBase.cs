using System;

namespace IUnifiedContainerBase
{
    /// <summary>
    /// The non-generic base of IUnifiedContainer: holds the value in a field the inspector can
    /// serialize when it is a UnityEngine.Object.
    /// </summary>
    [Serializable]
    public abstract class IUnifiedContainerBase
    {
        [UnityEngine.SerializeField]
        protected UnityEngine.Object ObjectField;
    }
}
