/// <summary>
/// Picked object with no visible change; picking it only flips a flag read through isOk.
/// </summary>
public class WorkCardObjectInvisible : WorkCardObject {
	public bool isOk {
		get { return _isOk; }
		set { _isOk = value; }
	}
	bool _isOk = true;

	public override void ChangeActivity() {
		_isOk = !_isOk;
	}
}
