/*
 * Swings its GameObject back and forth along a diagonal around a centre point, using the speed,
 * width and height settings on its Layout_NoticeMove; initPos or ResetPostion set that centre.
 */
using UnityEngine;

public class NoticeMove : MonoBehaviour
{
    #region Fields

	private Layout_NoticeMove _mLayout;
	
	private int _degree;
    private Vector3 _initPos;
    private bool _shouldReset;

    #endregion

    #region Property

    private Layout_NoticeMove _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_NoticeMove>();
			}

			return _mLayout;
		}
	}

    public int speed
    {
        get
        {
			return _layout.speed;
        }
        set
        {
            _layout.speed = value;
        }
    }

    public int height
    {
        get
        {
			return _layout.height;
		}
        set
        {
            _layout.height = value;
        }
    }

    public int width
    {
        get
        {
			return _layout.width;
		}
        set
        {
            _layout.width = value;
        }
    }

   public  Vector3 initPos
    {
        set
        {
            _initPos = value;
        }
    }

    #endregion

    #region Public
    public void ResetPostion()
    {
        _shouldReset = true;
    }
	#endregion



	#region MonoBehaviour


	void Update()
	{
        if (_shouldReset)
        {
            _initPos = transform.localPosition;
            _shouldReset = false;
        }
        _degree++;
		// The angle grows by speed degrees per frame, so speed 3 reaches 90 degrees after 30
		// frames and offsets the position by width to the right and height down; z is always set
		// to 0.
		transform.localPosition = new Vector3(_initPos.x + Mathf.Sin(_degree * speed * Mathf.Deg2Rad) * width, _initPos.y - Mathf.Sin(_degree * speed * Mathf.Deg2Rad) * height, 0);
	}

	#endregion
}
