/*
 * Keeps each avatar model in the scroller facing a fixed point and sizes it by its distance from
 * the front slot. Models shrink with distance and grow near the front. The model entering the
 * front reports itself once to CharacterActivation and plays a sound, and when play starts that
 * model stops facing the point and turns to 180 degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterAvatar : MonoBehaviour
{
    private Vector3 _targetPoint;
    private Vector3 _lookAtVector = new Vector3(30, 0, -100);
    private float _scaleToLargeDistance = 1.5f;
    private bool _selectedAvatarSend = false;
    private bool _releaseLookAtForAnimation = false;
    private CharactersScroller _scroller;

    void OnEnable()
    {
        _scroller = GetComponentInParent<CharactersScroller>();
        // Requires a CharactersScroller parent when enabled. The front point sits at the
        // scroller's radius on negative z.
        _targetPoint = new Vector3(0, 0, -_scroller.RotatorRadius);
        CharacterActivation.OnPlayAvatar += AnimateSelected;
    }

    void OnDisable()
    {
        CharacterActivation.OnPlayAvatar -= AnimateSelected;
    }

    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, ScaleAvatar, Time.deltaTime * 20f);
        if (_releaseLookAtForAnimation)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 180, 0), Time.deltaTime * 4f);
        }
        else
        {
            transform.LookAt(_lookAtVector);
        }
    }

    private void AnimateSelected()
    {
        if (_selectedAvatarSend)
        {
            _releaseLookAtForAnimation = true;
        }
    }

    private Vector3 ScaleAvatar
    {
        get
        {
            // Scale is 1 - d/10, floored at 0.2 once d passes 8. Within 1.5 it is boosted by 1 +
            // (1.5 - d)*0.7, so d = 1 gives 0.9*1.35 ≈ 1.22 and d = 0 gives 2.05. Leaving that
            // range clears the flag so the next approach reports again.
            var tmp = Vector3.one * (1 - (Vector3.Distance(transform.position, _targetPoint) / 10f));
            if (tmp.x < 0.2f)
                return Vector3.one * 0.2f;
            else
                if (Vector3.Distance(transform.position, _targetPoint) <= _scaleToLargeDistance)
                {
                    SetCurrentAvatarAsSelected = transform;
                    return tmp * (1 + (_scaleToLargeDistance - Vector3.Distance(transform.position, _targetPoint)) * 0.7f);
                }
                else
                {
                    _selectedAvatarSend = false;
                    return tmp;
                }
        }
    }

    private Transform SetCurrentAvatarAsSelected
    {
        set
        {
            // This getter runs every Update, so the flag makes the report and the sound happen
            // once per approach.
            if (!_selectedAvatarSend)
            {
                GetComponentInParent<CharacterActivation>().CheckSelectedAvatar(value);
                _selectedAvatarSend = true;
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
