/*
 * Shows itself with a localized, upper-cased correct or incorrect message, and offers the
 * show-answer button only after a wrong answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerPanel : MonoBehaviour {
    [SerializeField] Text answerText;
    [SerializeField] Color greenColor;
    [SerializeField] ShowAnswerButton showAnswerButton;

    public void SetPanel(Answer answer) {
        gameObject.SetActive(true);
        if (answer == Answer.Right) {
            answerText.text = LocalizationManager.Instance.GetLocalization("_correct").ToUpper();
            // Color is set only for a right answer, so after a wrong one the text keeps whatever
            // color it last had.
            answerText.color = greenColor;
            showAnswerButton.gameObject.SetActive(false);
        }
        else {
            answerText.text = LocalizationManager.Instance.GetLocalization("_incorrect").ToUpper();
            showAnswerButton.gameObject.SetActive(true);
        }
    }
}
