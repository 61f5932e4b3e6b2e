using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses instances of a prefab: Get gives one that is not in use, making a new one under the
/// parent when all are.
/// </summary>
public class PrefabPool<T> : IEnumerable<T> where T : Component
{
	private readonly GameObject _prefab;
	private readonly Transform _parent;
	private readonly Func<T, bool> _isInUse;
	private readonly List<T> _instances = new List<T>();

	public PrefabPool(GameObject inPrefab, Transform inParent, Func<T, bool> inIsInUse)
	{
		_prefab = inPrefab;
		_parent = inParent;
		_isInUse = inIsInUse;
	}

	public T Get()
	{
		foreach (T instance in _instances)
		{
			if (!_isInUse(instance))
			{
				return instance;
			}
		}

		T made = UnityEngine.Object.Instantiate(_prefab, _parent).GetComponent<T>();
		_instances.Add(made);
		return made;
	}

	public IEnumerator<T> GetEnumerator()
	{
		return _instances.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
