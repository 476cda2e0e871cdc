// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost, CBLocation): no ad is ever shown, so the interstitial
// events never fire.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string _name;

        private CBLocation(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public class Chartboost : MonoBehaviour
    {
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost stand-in: interstitial " + location + " not shown");
        }
    }
}
