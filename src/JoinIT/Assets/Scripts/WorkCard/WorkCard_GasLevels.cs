/*
 * When picked, flips the isOk flag and passes it to the gas level display if one is assigned.
 */
using UnityEngine;

public class WorkCard_GasLevels : WorkCardObject {
	public bool isOk {
		get { return _isOk; }
		set { _isOk = value; }
	}
	bool _isOk = true;
	[SerializeField]
	GasLevels gasLevels;

	public override void ChangeActivity() {
		_isOk = !_isOk;
		if (gasLevels != null) {
			gasLevels.SetGasValues(_isOk);
		}
	}
}
