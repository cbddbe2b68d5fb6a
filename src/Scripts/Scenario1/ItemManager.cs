/*
 * Singleton that picks which one of three hand items may appear. Each method sets isActive to true
 * on one item and false on the other two, skipping any item that is not assigned. Start registers
 * the instance and makes the work card the first available item.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public static ItemManager instance;

    [SerializeField] HandItem workCard;
    [SerializeField] HandItem gasDetector;
    [SerializeField] HandItem radio;

    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // The whole duplicate GameObject is destroyed at the end of the frame. Its
            // WorkCardVisible call below still runs on its own items first.
            Destroy(gameObject);
        }

        // The work card is the item available at the start.
        WorkCardVisible();
    }

    public void WorkCardVisible()
    {
        if (workCard != null)
        {
            workCard.isActive = true;

        }

        if (gasDetector != null)
        {
            gasDetector.isActive = false;
        }

        if (radio != null)
        {
            radio.isActive = false;
        }
    }

    public void GasDetectorVisible()
    {
        if (workCard != null)
        {
            workCard.isActive = false;

        }

        if (gasDetector != null)
        {
            gasDetector.isActive = true;
        }

        if (radio != null)
        {
            radio.isActive = false;
        }
    }

    public void RadioVisible()
    {
        if (workCard != null)
        {
            workCard.isActive = false;

        }

        if (gasDetector != null)
        {
            gasDetector.isActive = false;
        }
        
        if (radio != null)
        {
            radio.isActive = true;
        }
    }
}
