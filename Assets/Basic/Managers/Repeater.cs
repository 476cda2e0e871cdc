using UnityEngine;

namespace Basic.Managers
{
    // A component that can be shown many times (pooled effects, bars that come and go): _Init runs each time its
    // object is enabled, _Dispose each time it is disabled.
    public class Repeater : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
            _Init();
        }

        protected virtual void OnDisable()
        {
            _Dispose();
        }

        protected virtual void _Init()
        {
        }

        protected virtual void _Dispose()
        {
        }
    }
}
