// Stand-in for the ad service's SDK: no network and no ads. Initialize only marks the service ready,
// and showing an ad logs its placement and reports it finished. This is not the service's code.
using System;

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Ad service initialised: game id " + gameId + ", test mode " + testMode);
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            return new ShowAdPlacementContent(placementId);
        }
    }

    public class PlacementContent
    {
        public string placementId;

        public PlacementContent(string placementId)
        {
            this.placementId = placementId;
        }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public ShowAdPlacementContent(string placementId) : base(placementId)
        {
        }

        public void Show(Action<ShowResult> finished)
        {
            Debug.Log("Showing ad " + placementId);
            finished(ShowResult.Finished);
        }
    }

    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }
}

// The scripts import this namespace and call nothing in it; a namespace exists only through a type.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
