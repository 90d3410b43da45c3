using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Simple generic object pool.
/// </summary>
public class Pool
{
	/// <summary>
	/// Pooled objects carry their own in-use flag; the pool never clears it, so users must set
	/// IsFree back to true.
	/// </summary>
	public abstract class Poolable : MonoBehaviour 
	{
		public abstract bool IsFree { get; set; }

		public abstract void Cleanup();
	}

	private List<Poolable> internalPool;
	private int nextItem;
	private Func<Poolable> generator;

	public Pool(int startingSize, Func<Poolable> instanceCreator)
	{
		this.internalPool = new List<Poolable>();
		this.generator = instanceCreator;
		for (int i = 0; i < startingSize; i++)
		{
			Poolable inst = instanceCreator();
			inst.IsFree = true;
			this.internalPool.Add(inst);
		}
	}

	/// <summary>
	/// Gets a free item
	/// </summary>
	public Poolable GetItem()
	{
		// The last item is tried first as a quick path; a pool created empty has none.
		Poolable p = this.internalPool.LastOrDefault();
		if (p != null && p.IsFree)
		{
			p.IsFree = false;
			return p;
		}
		int? freeIndex = null;
		for (int n = 0; n < this.internalPool.Count; n++)
		{
			if (this.internalPool[n].IsFree)
			{
				freeIndex = n;
				break;
			}
		}
		// With nothing free the pool grows by one and the new item is handed out.
		if (!freeIndex.HasValue)
		{
			freeIndex = this.internalPool.Count;
			this.internalPool.Add(this.generator());
		}
		Poolable pi = this.internalPool[freeIndex.Value];
		pi.IsFree = false;
		return pi;
	}
}
