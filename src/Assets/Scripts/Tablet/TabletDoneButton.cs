/// <summary>
/// Plays a click and asks TabletGameManager to check answers on the first press. Later presses are
/// ignored until the object is disabled, which re-arms _canPress.
/// </summary>
public class TabletDoneButton : VRPressButton
{
    private bool done = false;

    private void OnDisable()
    {
        _canPress = true;
    }

    public override void Press()
    {
        if (_canPress)
        {
            _canPress = false;
            Obdeto.UISoundManager.instance.PlayButtonClickSound();
            if (!done)
            {
                TabletGameManager.Instance.CheckAnswers();
            }

        }
    }
    private bool _canPress = true;
}
