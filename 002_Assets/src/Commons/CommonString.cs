/*
 * String constants, where LOCAL_LANGUAGE is built at compile time by prefixing LOCAL_PRE.
 */
using UnityEngine;

public class CommonString
{
    public const string LOCAL_PRE = "LORVARA_";

    public const string LOCAL_LANGUAGE = LOCAL_PRE + "local_language";
}
