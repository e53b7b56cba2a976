// Stand-in for the ad service (not rebuilt): it shows nothing and prints what it would show or hide.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }

        public static bool IsReady() { return initialized; }

        public static void Show(string placementId) { System.Console.WriteLine("Ad shown: " + placementId); }

        public static class Banner
        {
            public static void Hide() { System.Console.WriteLine("Banner hidden"); }
        }
    }
}
