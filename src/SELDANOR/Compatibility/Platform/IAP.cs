/*
 * Stores item counts as integers in PlayerPrefs, keyed by item id. AddItem and RemoveItem each
 * read the current count through GetItem, check the request against it and write the new total
 * back. GetItem asks CheckItemExists first, which as written reports every id as existing, so a
 * key that was never set is read through PlayerPrefs.GetInt, which returns 0.
 */
using UnityEngine;

namespace SELDANOR.Compatibility.Platform 
{
	public static class IAP 
    {
        public enum Result
        {
            SUCCESS,
            NO_SUCH_ITEM,
            INVALID_QUANTITY,
            NOT_ENOUGH_AVAILABLE,
            OVERFLOW,
            UNKNOWN_ERROR
        }
		
        /// <summary>
        /// Zero and negative quantities are rejected before any lookup. allow_creation is passed to
        /// GetItem as the starting count for an id that does not exist.
        /// </summary>
        internal static Result AddItem(string id, int quantity, System.Nullable<int> allow_creation = null)
        {
            if (quantity <= 0)
            {
                return Result.INVALID_QUANTITY;
            }

            int owned_quantity;
            Result result = GetItem(id, out owned_quantity, allow_creation);
            if (result != Result.SUCCESS)
            {
                return result;
            }

            int new_quantity = 0;
            try
            {
                // checked turns int overflow into an exception, which is reported as OVERFLOW with
                // the stored count left unchanged; for example, int.MaxValue plus 1.
                new_quantity = checked(owned_quantity + quantity);
            }
            catch (System.OverflowException)
            {
                return Result.OVERFLOW;
            }

            PlayerPrefs.SetInt(id, new_quantity);
            return Result.SUCCESS;
        }

		internal static Result RemoveItem(string id, int quantity)
		{
			int owned_quantity;
			Result result = GetItem(id, out owned_quantity);
			
			if (result != Result.SUCCESS) 
			{
				return result;
			}

			// Removing exactly the owned count is allowed and stores 0.
			if (quantity > owned_quantity) 
			{
				return Result.NOT_ENOUGH_AVAILABLE;
			}

            PlayerPrefs.SetInt(id, owned_quantity - quantity);
			return Result.SUCCESS;
		}

		/// <summary>
		/// For a missing id, the result is the allow_creation value with SUCCESS if one is given,
		/// and otherwise NO_SUCH_ITEM with quantity 0. Quantity is set on every path because it is
		/// an out parameter.
		/// </summary>
		public static Result GetItem(string id, out int quantity, System.Nullable<int> allow_creation = null)
		{
            bool exists;
            Result result = CheckItemExists(id, out exists);
            if (result != Result.SUCCESS) 
            {
                quantity = 0;
				return result;
			}

			if (!exists) 
			{
                if (allow_creation.HasValue)
                {
                    quantity = allow_creation.Value;
                    return Result.SUCCESS;
                }
                else
                {
				    quantity = 0;
				    return Result.NO_SUCH_ITEM;
                }
			}

            quantity = PlayerPrefs.GetInt(id);
			return Result.SUCCESS;
		}

        /// <summary>
        /// Sets exists to true and returns SUCCESS for every id.
        /// </summary>
        public static Result CheckItemExists(string id, out bool exists)
        {
            exists = true;
            return Result.SUCCESS;
        }
    }
}
