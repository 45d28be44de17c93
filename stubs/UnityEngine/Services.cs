// Stand-in for Unity's networking (UNet) and ads SDK. The UNet host has no clients here: the start calls
// OnStartServer when scene2 starts as server, and Spawn has nobody to send the object to. An ad is not
// shown: Advertisement.Show reports the placement it would show.
namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public virtual void OnStartServer() { }
    }

    public static class NetworkServer
    {
        public static void Spawn(GameObject obj) { }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) => Debug.Log("Advertisement: " + placementId);
    }
}
