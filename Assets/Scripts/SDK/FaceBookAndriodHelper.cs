using UnityEngine;

// Added by SDKParent on platforms that use Facebook on Android: the object the Java side reports Facebook results to.
public class FaceBookAndriodHelper : MonoBehaviour
{
}
