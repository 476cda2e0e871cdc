// Stand-in for the JPush SDK binding (JPush.JPushBinding): push is not available, the calls are only logged.
using UnityEngine;

namespace JPush
{
    public class JPushBinding : MonoBehaviour
    {
        public static void initJPush(string gameObject, string func)
        {
            Debug.Log("JPush stand-in: initJPush " + gameObject + "." + func);
        }

        public static void setAlias(string alias)
        {
            Debug.Log("JPush stand-in: setAlias " + alias);
        }
    }
}
