/*
 * Adds nothing to SDKParent, so login, user data and purchase all use the base behaviour.
 */
using UnityEngine;

public class LORVARA_FaceBook_WebSDKHelper : SDKParent
{

    public LORVARA_FaceBook_WebSDKHelper()
    {

    }


}
