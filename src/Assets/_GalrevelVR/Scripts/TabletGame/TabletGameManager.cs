/*
 * Coordinates a work-card exercise. At startup it can draw a set of work-card objects through a
 * picker component and file each into the item asset of the same work-card type. CheckAnswers
 * grades every item against the VR or 2D tablet and then marks both tablets done. The picker and
 * answer checker are taken from the same GameObject, or added if absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabletGameManager : MonoBehaviour {
    [SerializeField] bool drawObjects;
    [SerializeField] List<WorkCardItemSO> workCardItemSOs;
    [SerializeField] WorkCardObject[] workCardObjects;
    List<WorkCardObject> pickedWorkCardObjects;

    [SerializeField] Tablet tablet;
    [SerializeField] Tablet2D tablet2d;

    WorkCardObjectPicker workCardObjectPicker;
    WorkCardAnswerChecker workCardAnswerChecker;

    public WorkCardObject[] WorkCardObjects { get => workCardObjects; set => workCardObjects = value; }
    public List<WorkCardObject> PickedWorkCardObjects { get => pickedWorkCardObjects; set => pickedWorkCardObjects = value; }
    public static TabletGameManager Instance { get => instance; }

    static TabletGameManager instance;

    void Awake() {
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy(this);
        }

        workCardObjectPicker = GetComponent<WorkCardObjectPicker>();
        if (workCardObjectPicker == null) {
            workCardObjectPicker = gameObject.AddComponent<WorkCardObjectPicker>();
        }

        workCardAnswerChecker = GetComponent<WorkCardAnswerChecker>();
        if(workCardAnswerChecker == null) {
            workCardAnswerChecker = gameObject.AddComponent<WorkCardAnswerChecker>();
        }

        // Each item asset is replaced by a runtime copy, so objects added and answers written
        // later do not change the project assets.
        for (int i = 0; i < workCardItemSOs.Count; i++) {
            workCardItemSOs[i] = Instantiate(workCardItemSOs[i]);
        }
    }

    void Start() {
        if (drawObjects && workCardObjectPicker != null && workCardObjects != null && workCardObjects.Length > 0)
        {
            PickedWorkCardObjects = workCardObjectPicker.GetWorkCardObjects(workCardObjects);
            AddPickedObjectsToWorkCardItems();
        }
    }

    void AddPickedObjectsToWorkCardItems() {
        for (int i = 0; i < pickedWorkCardObjects.Count; i++) {
            // Picked objects whose type matches no item are skipped, and an object already listed
            // is not added twice.
            WorkCardItemSO workCardItem = workCardItemSOs.Find(x => x.WorkCardType == pickedWorkCardObjects[i].WorkCardType);
            if (workCardItem != null) {
                if (!workCardItem.WorkCardObjects.Contains(pickedWorkCardObjects[i])) {
                    workCardItem.WorkCardObjects.Add(pickedWorkCardObjects[i]);
                }
            }
        }
    }
    
    public void CheckAnswers() {
        for (int i = 0; i < workCardItemSOs.Count; i++) {
            TabletObject tabletObject;
            // Only one tablet is read per item, chosen by the VR flag, yet both receive
            // WorkCardDone below.
            if (GameManager.Instance.isInVR) {
                tabletObject = tablet.GetTabletObjectCheck(workCardItemSOs[i].WorkCardType);
            }
            else {
                tabletObject = tablet2d.GetTabletObjectCheck(workCardItemSOs[i].WorkCardType);
            }

            // The answer is stored on the item before the tablet object is updated with that item.
            workCardItemSOs[i].Answer = workCardAnswerChecker.CheckUserAnswer(tabletObject, workCardItemSOs[i].WorkCardObjects);
            tabletObject.UpdateTabletObject(workCardItemSOs[i]);
        }

        tablet.WorkCardDone();
        tablet2d.WorkCardDone();
    }
}
