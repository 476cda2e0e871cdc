using UnityEngine;

// Scales a particle system with its hero (boss size): start size relative to the first value seen.
public class ParticleScaler : MonoBehaviour
{
    private bool _inited;
    private float _startSize;

    public void SetScale(float scale)
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();
        if (ps == null) return;
        if (!_inited)
        {
            _inited = true;
            _startSize = ps.startSize;
        }
        ps.startSize = _startSize * scale;
    }
}
