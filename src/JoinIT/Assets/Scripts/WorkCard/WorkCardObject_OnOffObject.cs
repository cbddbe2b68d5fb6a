/// <summary>
/// When picked, toggles the target GameObject's active state.
/// </summary>
public class WorkCardObject_OnOffObject : WorkCardObject {
	public override void ChangeActivity() {
		WorkCardGameObject.SetActive(!WorkCardGameObject.activeSelf);
	}
}
