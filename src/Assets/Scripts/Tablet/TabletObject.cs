/*
 * Shows one work-card entry on the tablet with an OK / not-OK choice. TabletOption or SetIsOk set
 * isOk, and Update moves the check mark onto the matching button every frame. Once
 * UpdateTabletObject is given a WorkCardItemSO, both buttons are locked and the answer panel shows
 * the result. The B key then opens the summary panel for that item.
 */
using UnityEngine;
using UnityEngine.UI;
using Obdeto;

public class TabletObject : MonoBehaviour
{
    public bool isOk = false;
    [SerializeField] private RectTransform checkMark;
    [SerializeField] private RectTransform doneCheckMark;

    [SerializeField] private RectTransform buttonOk;
    [SerializeField] private RectTransform buttonNotOk;

    [SerializeField] private AnswerPanel answerPanel;
    [SerializeField] private SummaryPanel summaryPanel;
    private WorkCardItemSO workCardItemSO;


    /// <summary>
    /// The check mark has no position of its own; it follows whichever button matches isOk.
    /// </summary>
    void Update()
    {
        if (isOk)
        {
            checkMark.anchoredPosition = buttonOk.anchoredPosition;
        }
        else
        {
            checkMark.anchoredPosition = buttonNotOk.anchoredPosition;
        }


        if (Input.GetKeyDown(KeyCode.B))
        {
            ShowSummaryPanel();
        }
    }

    /// <summary>
    /// This locks the answer: both button colliders and both Button components are turned off.
    /// Missing components are skipped.
    /// </summary>
    public void UpdateTabletObject(WorkCardItemSO workCardItemSO)
    {
        this.workCardItemSO = workCardItemSO;


        var okBoxCollider = buttonOk.GetComponent<BoxCollider>();
        var notOkBoxCollider = buttonNotOk.GetComponent<BoxCollider>();

        if (okBoxCollider != null)
        {
            okBoxCollider.enabled = false;
        }

        if (notOkBoxCollider != null)
        {
            notOkBoxCollider.enabled = false;
        }


        answerPanel.SetPanel(workCardItemSO.Answer);

        // On a right answer, the done mark takes the check mark's current spot and replaces it.
        // The hidden check mark is still moved by Update.
        if (workCardItemSO.Answer == Answer.Right && doneCheckMark != null)
        {
            doneCheckMark.anchoredPosition = checkMark.anchoredPosition;
            doneCheckMark.gameObject.SetActive(true);

            checkMark.gameObject.SetActive(false);
        }

        var notOkSelectable = buttonNotOk.GetComponent<Button>();

        if (notOkSelectable)
        {
            notOkSelectable.interactable = false;
        }

        Button okSelectable = buttonOk.GetComponent<Button>();

        if (okSelectable)
        {
            okSelectable.interactable = false;
        }
    }

    /// <summary>
    /// Nothing happens until UpdateTabletObject has stored an item.
    /// </summary>
    public void ShowSummaryPanel()
    {
        if (workCardItemSO != null)
        {
            summaryPanel.SetPanel(workCardItemSO);
        }
    }

    public void SetIsOk(bool value)
    {
        isOk = value;
        Obdeto.UISoundManager.instance.PlayButtonClickSound();
    }

}
