/*
 * Touch-driven OK / not-OK option on the tablet. Update turns touch on or off by how high the
 * tablet object sits relative to the Tablet. A trigger touch then sets TabletObject.isOk and
 * pauses tablet scrolling until the collider leaves. The static toggle lock is shared by every
 * option, so one touch blocks all options for 0.25 seconds.
 */
using System.Collections;
using UnityEngine;


public class TabletOption : MonoBehaviour
{

    [SerializeField] private ButtonType buttonType;
    [SerializeField] private TabletObject tabletObject;

    private TabletScroll tabletScroll;
    private RectTransform rectTransform;
    private AudioSource audioSource;
    private static bool canToggle = true;
    private bool canPress;


    private enum ButtonType
    {
        ok,
        notOk
    }

    private void Start()
    {
        tabletScroll = GetComponentInParent<TabletScroll>();
        tabletObject = GetComponentInParent<TabletObject>();
        rectTransform = GetComponent<RectTransform>();
        audioSource = GetComponentInParent<AudioSource>();
    }

    private void Update()
    {
        // Local y inside the Tablet, scaled by 100. For example, y = 0.05 gives 5 and can press; y
        // = 0.08 gives 8 and cannot.
        var tabletHeight = FindObjectOfType<Tablet>().gameObject.transform.InverseTransformPoint(tabletObject.transform.position).y * 100;

        if (tabletHeight > -10 && tabletHeight < 7)
        {
            canPress = true;
        }
        else
        {
            canPress = false;
        }
    }

    /// <summary>
    /// The click sound plays only when the press actually changes isOk.
    /// </summary>
    public void Press()
    {
        if ((buttonType == ButtonType.ok && !tabletObject.isOk) || (buttonType == ButtonType.notOk && tabletObject.isOk))
        {
            Obdeto.UISoundManager.instance.PlayButtonClickSound();
        }

        if (buttonType == ButtonType.ok)
        {
            tabletObject.isOk = true;
        }
        else
        {
            tabletObject.isOk = false;
        }
    }

    /// <summary>
    /// If canPress is false this returns early, so scrolling is not paused either.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!canPress)
        {
            return;
        }
        if (canToggle)
        {
            canToggle = false;
            if ((buttonType == ButtonType.ok && !tabletObject.isOk) || (buttonType == ButtonType.notOk && tabletObject.isOk))
            {
                audioSource.Play();
            }
            StartCoroutine(ResetCanToggle());


            if (buttonType == ButtonType.ok)
            {
                tabletObject.isOk = true;
            }
            else
            {
                tabletObject.isOk = false;
            }
        }

        // Scrolling pauses even during the toggle lockout, as long as the option is in range.
        tabletScroll.canScroll = false;
    }

    private void OnTriggerExit(Collider other)
    {
        tabletScroll.canScroll = true;
    }

    private IEnumerator ResetCanToggle()
    {
        yield return new WaitForSeconds(0.25f);
        canToggle = true;
    }
}
