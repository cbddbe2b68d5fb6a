/*
 * Check box toggled by touch. The side of the box the touching collider is on decides OK or not OK
 * and where the check mark goes. The mark stays hidden until the first touch. A static lock shared
 * by all instances ignores touches for 0.25 seconds after each toggle.
 */
using System.Collections;
using UnityEngine;

public class TarkastuskorttiCheck : MonoBehaviour
{
    [SerializeField] private RectTransform _checkMark;
    private AudioSource _audioSource;
    private static bool _canToggle = true;

    [SerializeField] private WorkCardType workCardType;
    public bool _isOk;

    public WorkCardType WorkCardType { get => workCardType; set => workCardType = value; }

    private void Start()
    {
        _audioSource = GetComponentInParent<AudioSource>();
        _checkMark.gameObject.SetActive(false);
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (_canToggle)
        {
            _checkMark.gameObject.SetActive(true);
            // World x difference: other at 1.2 and this at 1.0 gives 0.2, so the result is OK with
            // the mark at -8.
            if (other.transform.position.x - transform.position.x > 0)
            {
                _isOk = true;
                _checkMark.anchoredPosition = new Vector3(-8f, 0f, 0f);
            }
            else
            {
                _isOk = false;
                _checkMark.anchoredPosition = new Vector3(10f, 0f, 0f);
            }
            _audioSource.Play();
            
            _canToggle = false;
            StartCoroutine(ResetCanToggle());
        }
    }

    private IEnumerator ResetCanToggle()
    {
        yield return new WaitForSeconds(0.25f);
        _canToggle = true;
    }
}
