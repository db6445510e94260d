/*
 * Fills a public list with this object and every GameObject under it when Start runs, including in
 * edit mode because of ExecuteInEditMode.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class TestTransform : MonoBehaviour
{
	public List<GameObject> all_obj = new List<GameObject>();

	void Start()
	{
		all_obj.Add(gameObject);

		// GetComponentsInChildren also returns this object's own Transform, so this object ends up
		// in the list twice.
		var all_tr = GetComponentsInChildren<Transform>();
		foreach (var tr in all_tr)
		{
			all_obj.Add(tr.gameObject);
		}
	}
}
