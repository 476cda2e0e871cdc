/*
 * Animates a 3D card between three poses: turned right (Y -20), facing forward (Y 0, z shifted by
 * -0.5) and turned left (Y +20). Each move is a coroutine that lerps the card's local position and
 * rotation. _cardState records the current pose. Each Start* method picks the coroutine that fits
 * the current pose, and that coroutine sets the new pose when it finishes. With speed 5 the lerp
 * parameter reaches 1 after about 0.2 s.
 */
using System.Collections;
using UnityEngine;
using PureMVC.Patterns;
public class FlashCard : MonoBehaviour
{
    private Layout_FlashCard _mLayout;
    /// <summary>
    /// The Layout_FlashCard component is looked up once on first use and then cached.
    /// </summary>
    private Layout_FlashCard _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FlashCard>();
            }

            return _mLayout;
        }
    }

    private int _cardId = -1;
    public int cardId
    {
        get { return _cardId; }
        set { _cardId = value; }
    }
    /// <summary>
    /// The enum values start at 1, so the default 0 matches no pose; Awake sets faceRight before
    /// any move can run.
    /// </summary>
    public enum cardState
    {
        faceRight = 1,
        faceForward = 2,
        faceLeft = 3

    }

    public GameObject flashCardFx
    {
        get { return _layout.flashCardFx; }
    }
    /// <summary>
    /// The right pose uses this rotation, forward uses _toRotation and left uses _revertRotation.
    /// </summary>
    private Vector3 _initRotation = new Vector3(0f, -20f, 0f);
    private Vector3 _toRotation = new Vector3(0f, 0f, 0f);
    private Vector3 _revertRotation = new Vector3(0f, 20f, 0f);
    private float speed = 5.0f;
    private float zOffset;


    private Vector3 _localPositionFrom;
    private Vector3 _localPositionTo;
    private cardState _cardState;

    void Awake()
    {
        _cardState = cardState.faceRight;
        zOffset = 0.5f;
        // Awake captures the card's current local position as the rest position shared by both
        // side poses. The forward position is z - 0.5; a local z of 2 gives 1.5. The card must
        // therefore be placed before Awake runs.
        _localPositionFrom = transform.localPosition;
        _localPositionTo = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - zOffset);

    }
    /// <summary>
    /// Unity cannot start coroutines on an inactive object, so the method returns early there. A
    /// card that is already facing forward does not move.
    /// </summary>
    public void StartMoveToForward()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        switch (_cardState)
        {
            case cardState.faceRight:
                // The current state is passed in so the loop can tell whether another move has
                // changed _cardState in the meantime.
                StartCoroutine(RightToForward(_cardState));
                break;
            case cardState.faceLeft:
                StartCoroutine(LeftToForward(_cardState));
                break;
        }
    }
    private IEnumerator RightToForward(cardState cardState)
    {
        float _time = 0;
        // If a left or right move changes _cardState while this runs, the loop exits without
        // setting faceForward.
        while (_cardState == cardState)
        {
            // _time grows by 5 × deltaTime; at 60 fps that is about 0.083 a frame, reaching 1
            // after about 12 frames. Vector3.Lerp clamps t, so going past 1 lands exactly on the
            // target pose.
            _time += speed * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(_localPositionFrom, _localPositionTo, _time);
            transform.localEulerAngles = Vector3.Lerp(_initRotation, _toRotation, _time);
            yield return null;
            // The check comes after the yield, so the frame that reaches t ≥ 1 shows the final
            // pose before the state switches.
            if (_time >= 1f)
            {
                _cardState = cardState.faceForward;
                yield break;
            }
        }
    }

    /// <summary>
    /// This mirrors RightToForward but starts from the left rotation of +20.
    /// </summary>
    private IEnumerator LeftToForward(cardState cardState)
    {
        float _time = 0;
        while (_cardState == cardState)
        {
            _time += speed * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(_localPositionFrom, _localPositionTo, _time);
            transform.localEulerAngles = Vector3.Lerp(_revertRotation, _toRotation, _time);
            yield return null;
            if (_time >= 1f)
            {
                _cardState = cardState.faceForward;
                yield break;
            }
        }
    }

    /// <summary>
    /// These coroutines are stopped and started by name, so a repeat call restarts the move from t
    /// = 0 rather than running two copies. From faceLeft nothing happens.
    /// </summary>
    public void StartMoveToLeft()
    {
        switch (_cardState)
        {
            case cardState.faceForward:
                StopCoroutine("ForwardToLeft");
                StartCoroutine("ForwardToLeft");
                break;
            case cardState.faceRight:
                StopCoroutine("RightToLeft");
                StartCoroutine("RightToLeft");
                break;
        }
    }

    private IEnumerator ForwardToLeft()
    {
        float _time = 0;
        for (; ; )
        {
            _time += speed * Time.deltaTime;
            // The position goes back from the forward offset to the rest position while the card
            // turns left.
            transform.localPosition = Vector3.Lerp(_localPositionTo, _localPositionFrom, _time);
            transform.localEulerAngles = Vector3.Lerp(_toRotation, _revertRotation, _time);
            yield return null;
            if (_time >= 1f)
            {
                _cardState = cardState.faceLeft;
                yield break;
            }
        }
    }
    private IEnumerator RightToLeft()
    {
        float _time = 0;
        for (; ; )
        {
            _time += speed * Time.deltaTime;
            // Only the rotation changes here, because both side poses share the rest position.
            transform.localEulerAngles = Vector3.Lerp(_initRotation, _revertRotation, _time);
            yield return null;
            if (_time >= 1f)
            {
                _cardState = cardState.faceLeft;
                yield break;
            }
        }
    }


    /// <summary>
    /// This mirrors StartMoveToLeft. It restarts the named coroutine, and does nothing from
    /// faceRight.
    /// </summary>
    public void StartMoveToRight()
    {
        switch (_cardState)
        {
            case cardState.faceForward:
                StopCoroutine("ForwardToRight");
                StartCoroutine("ForwardToRight");
                break;
            case cardState.faceLeft:
                StopCoroutine("LeftToRight");
                StartCoroutine("LeftToRight");
                break;
        }
    }

    private IEnumerator ForwardToRight()
    {
        float _time = 0;
        for (; ; )
        {
            _time += speed * Time.deltaTime;
            // The position returns from the forward offset to the rest position while the card
            // turns right.
            transform.localPosition = Vector3.Lerp(_localPositionTo, _localPositionFrom, _time);
            transform.localEulerAngles = Vector3.Lerp(_toRotation, _initRotation, _time);
            yield return null;
            if (_time >= 1f)
            {
                _cardState = cardState.faceRight;
                yield break;
            }
        }
    }
    private IEnumerator LeftToRight()
    {
        float _time = 0;
        for (; ; )
        {
            _time += speed * Time.deltaTime;
            // Only the rotation changes here, because both side poses share the rest position.
            transform.localEulerAngles = Vector3.Lerp(_revertRotation, _initRotation, _time);
            yield return null;
            if (_time >= 1f)
            {
                _cardState = cardState.faceRight;
                yield break;
            }
        }
    }

    private void _OnClickBtnCardShow(GameObject go)
    {
        // The mediator opens the detail panel with this card id only when no detail panel is
        // cached.
        Facade.Instance.SendNotification(LostQteNotes.SHOW_DETAIL_FLASH_CARD, _cardId);
    }
}
