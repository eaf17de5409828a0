using UnityEngine;

namespace Logic
{
    /// <summary>
    /// Sits on the UI root. During an online match it shows the connection state: good, bad (the
    /// local hero has drifted further from its server position than the allowed displacement) or
    /// off.
    /// </summary>
    public class UIRootController : MonoBehaviour
    {
        public GameObject wifiGood;
        public GameObject wifibed;
        public GameObject wifioff;

        void Update()
        {
            if (!Singleton<GameValues>.Instance.OnNet || !Singleton<TempNetData>.Instance.isInGame)
            {
                return;
            }
            bool connected = Singleton<NetManager>.Instance.netState == NetState.E_Connent_Success;
            bool lagging = false;
            GameObject player = Singleton<GameValues>.Instance.player;
            Vector3 serverPos = Singleton<BattleManager>.Instance.GetLastPlayerServerPos();
            if (connected && player != null && serverPos != Vector3.zero)
            {
                lagging = Vector3.Distance(player.transform.position, serverPos) > Singleton<NetManager>.Instance.getMaxDisplacement();
            }
            show(connected && !lagging, connected && lagging, !connected);
        }

        /// <summary>
        /// Ends an online match that is not a timed room: the socket loop is left and the
        /// connection icons are hidden. Offline it only hides the icons.
        /// </summary>
        public void endCommonBattleOnline()
        {
            if (Singleton<GameValues>.Instance.OnNet)
            {
                Singleton<NetManager>.Instance.quitTaskLoop(NetConfig.SocketName);
            }
            show(false, false, false);
        }

        private void show(bool good, bool bad, bool off)
        {
            if (wifiGood != null) wifiGood.SetActive(good);
            if (wifibed != null) wifibed.SetActive(bad);
            if (wifioff != null) wifioff.SetActive(off);
        }
    }
}
