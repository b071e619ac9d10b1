/*
 * Exposes a static AdManager through Instance and keeps string constants for a publisher and
 * several ad placements. A GameObject named by a fixed string is created in a static field
 * initializer, so it exists once the type is initialized. The callback method only writes the
 * message it receives to the Unity log.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Manager
{
    class AdManager : MonoBehaviour
    {

        private const string PubID = "YOUR_PUB_ID";
        private const string FullScreenGameLoader = "YOUR_FULLSCREEN_ZONE_ID";
        private const string PregameInterstitial = "YOUR_PREGAME_ZONE_ID";
        private const string Banner = "YOUR_BANNER_ZONE_ID";
        private const string Tile = "YOUR_TILE_ZONE_ID";
        private const string PostgameInterstitial = "YOUR_POSTGAME_ZONE_ID";

        private static AdManager instance = new AdManager();

        private static GameObject burstlyGameObject = new GameObject("BurstlyCallbackObject");



        public static AdManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void ShowAd(AdType adType)
        {

        }

        public void HideAd(AdType adType)
        {

        }

        private void ShowBanner(string name)
        {
        }

        private void ShowInterstitial(string name)
        {
        }

        private void HideBanner(string name)
        {
        }

        public void BurstlyCallback(String message)
        {
            // The message is logged with a fixed prefix and is not otherwise used.
            Debug.Log("burstly callback: " + message);
            
        }

        
    }
}
