/*
 * ScriptableObject asset that stores an array of FaceBookConfigTplItem entries.
 */
using UnityEngine;

public class FaceBookConfigTpl : ScriptableObject {
    public FaceBookConfigTplItem[] tpls;
}
