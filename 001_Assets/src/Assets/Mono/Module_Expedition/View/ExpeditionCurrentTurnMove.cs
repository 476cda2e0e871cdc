/*
 * Makes a UI element bob up and down. Awake places it 50 units up and sets a per-frame step of 0.5
 * on y. Update then moves it up by that step each frame for 0.3 seconds and down for the next 0.3
 * seconds. After that it snaps to InitPosition and the cycle starts over.
 */
using UnityEngine;

public class ExpeditionCurrentTurnMove : MonoBehaviour {

    private Layout_ExpeditionCurrentTurnMove _mLayout;
    private Layout_ExpeditionCurrentTurnMove _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = this.GetComponent<Layout_ExpeditionCurrentTurnMove>();
            }
            return _mLayout;
        }
    }

    public Vector3 m_Vec3MoveSpeed
    {
        get { return _layout.m_Vec3MoveSpeed; }
    }

    public Vector3 m_VecOffset
    {
        get { return _layout.m_VecOffset; }
    }

    private Transform m_Transform;
    private Vector3 m_Vec3InitPosition;
    private float m_fUpdateTime;

    // Use this for initialization
    private void Awake () {
        _layout.m_VecOffset = new Vector3(0, -40, 0);
        this.transform.localPosition = new Vector3(0, 50, 0);
        m_Transform = this.transform;
        m_fUpdateTime = 0;
        _layout.m_Vec3MoveSpeed = new Vector3(0, 0.5f, 0); 
	}

    private void Update()
    {
        m_fUpdateTime += Time.deltaTime;
        if(m_fUpdateTime < 0.3f)
        {
            // The step is added per frame and is not scaled by time, so travel depends on frame
            // rate: at 60 fps, about 18 frames move it roughly 9 units.
            m_Transform.localPosition = this.transform.localPosition + m_Vec3MoveSpeed;
        }
        else if(m_fUpdateTime < 0.6f)
        {
            m_Transform.localPosition = this.transform.localPosition - m_Vec3MoveSpeed;
        }
        else
        {
            m_fUpdateTime = 0;
            m_Transform.localPosition = m_Vec3InitPosition;
        }
    }
	
    public Vector3 InitPosition
    {
        set { m_Vec3InitPosition = value; }
    }
}
