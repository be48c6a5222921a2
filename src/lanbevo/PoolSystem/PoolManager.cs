/*
 * Generic object pool in which every created object stays in m_Objects and each object's isPoped
 * flag marks it as in use. createObjectAction must be assigned before CreateDefaultInstances or
 * PopOrCreate, as both call it to make new objects.
 */
using UnityEngine;
using System.Collections.Generic;

namespace lanbevo.PoolSystem
{
	public class PoolManager<T> where T : IPoolObject
	{
		public delegate T CreateObjectAction();
		public CreateObjectAction createObjectAction;

		protected List<T> m_Objects = new List<T>();
		private bool m_ExtensibleInstances = true;
		private int m_DefaultInstances = 10;

		public bool extensibleInstances
		{
			get
			{
				return m_ExtensibleInstances;
			}
			set
			{
				m_ExtensibleInstances = value;
			}
		}

		public int defaultInstances
		{
			get
			{
				return m_DefaultInstances;
			}
			set
			{
				m_DefaultInstances = value;
			}
		}

		public PoolManager(bool extensibleInstances)
		{
			m_ExtensibleInstances = extensibleInstances;
		}

		private T CreateAndPop()
		{
			T _t = createObjectAction();
			m_Objects.Add(_t);
			_t.OnPop();
			return _t;
		}

		private T CreateAndPush()
		{
			T _t = createObjectAction();
			m_Objects.Add(_t);
			_t.OnPush();
			return _t;
		}

		public void CreateDefaultInstances(int maxInstances)
		{
			// Also overwrites defaultInstances with the given count; objects made here start
			// pushed, that is free.
			m_DefaultInstances = maxInstances;
			for(int i=0; i<m_DefaultInstances;i++)
			{
				CreateAndPush();
			}
		}

		public T PopOrCreate()
		{
			// Hands out the first free object in list order; only when all are in use is a new one
			// created and registered.
			for (int i = 0; i < m_Objects.Count; ++i)
			{
				if (!m_Objects[i].isPoped)
				{
					m_Objects[i].OnPop();
					return (m_Objects[i]);
				}
			}
			return CreateAndPop();
		}

		public void Push(T obj)
		{
			// Only calls OnPush and leaves the list unchanged, so an object not made by this pool
			// never becomes poppable.
			obj.OnPush();
		}


		public void RemoveAllObjects()
		{
			// Calls OnRemove from last to first; the list entries themselves remain.
			for(int i=m_Objects.Count-1; i >= 0; --i)
			{
				m_Objects[i].OnRemove();
			}
		}

		public void PushAllObjects()
		{
			for(int i=0; i<m_Objects.Count;i++)
			{
				m_Objects[i].OnPush();
			}
		}
	}
}
