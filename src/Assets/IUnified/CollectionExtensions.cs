using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.IUnified
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Returns the index of the first element in the list
        /// that matches the predicate.
        /// </summary>
        /// <param name="list">The list to check for matches.</param>
        /// <param name="predicate">Checks for a match.</param>
        /// <returns>The first index to match the predicate; otherwise -1.</returns>
        public static int FirstIndexWhere<T>(this IList<T> list, Func<T, bool> predicate)
        {
            // Scans in index order and stops at the first match, so later matches are never
            // tested. An empty list returns -1 without calling the predicate.
            for (var i = 0; i < list.Count; i++)
            {
                if (predicate(list[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Converts an enumerable of interfaces to a list of the interface wrapped with
        /// a matching container.
        /// </summary>
        /// <typeparam name="TContainer">The container class.</typeparam>
        /// <typeparam name="TInterface">The interface wrapped by the container.</typeparam>
        /// <param name="interfaces">The interfaces to wrap.</param>
        /// <returns>A list of the wrapped interfaces.</returns>
        public static List<TContainer> ToContainerList<TContainer, TInterface>
            (this IEnumerable<TInterface> interfaces)
            where TContainer : IUnifiedContainer<TInterface>, new()
            where TInterface : class
        {
            // A null source gives null, not an empty list. Every element, including null ones,
            // gets its own new container. Setting Result through the initializer also fills the
            // serialized object field.
            return interfaces == null
                ? null
                : interfaces
                .Select(
                    i =>
                        new TContainer
                        {
                            Result = i
                        })
                .ToList();
        }
    }
}
