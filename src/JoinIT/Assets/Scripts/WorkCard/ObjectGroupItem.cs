/*
 * Holds an inspector-set WorkCardObjectSO reference behind a read-write property.
 */
using UnityEngine;

public class ObjectGroupItem : MonoBehaviour {
	public WorkCardObjectSO WorkCardObjectSO {
		get { return workCardObjectSO; }
		set { workCardObjectSO = value; }
	}
	[SerializeField]
	WorkCardObjectSO workCardObjectSO;
}
