/*
 * Tracks the device's active network through a singleton created when the class is first touched,
 * and publishes changes through two events. The constructor registers two broadcast receivers on
 * the application context. Connectivity broadcasts go through NetworkStatusChangeReceiver to
 * CheckNetworkState, which raises NetworkStateChange either with NoConnectivity or, through
 * CheckActiveNetworkChange, with the active network type when it differs from the last one
 * recorded. Destroy unregisters both receivers.
 */
using System;
using Android.Content;
using Android.Net;
using Com.Evmetia.Ims.Utilities.LoggerUtils;

namespace Com.Evmetia.Ims.Utilities.Network
{
    public class NetworkState
    {
        /// <summary>
        /// Mobile and WiFi equal Android's TYPE_MOBILE (0) and TYPE_WIFI (1), so the active network
        /// type can be cast directly; any other type passes through the cast as an unnamed value.
        /// </summary>
        public enum State
        {
            NoConnectivity = -1,
            Mobile = 0,
            WiFi = 1,
        }

        /// <summary>
        /// The same text as ConnectivityManager.ConnectivityAction, which the receiver checks again
        /// before forwarding.
        /// </summary>
        private const string Action = "android.net.conn.CONNECTIVITY_CHANGE";
        private readonly ConnectivityManager _connectivityManager;
        private readonly NetworkStatusChangeReceiver _networkStatusChangeReceiver;
        private readonly AirplaneModeChangeReceiver _airplaneModeChangeReceiver;

        /// <summary>
        /// Empty default handlers let the class raise events that have no subscribers without a
        /// null check.
        /// </summary>
        public event Action<State> NetworkStateChange = delegate { };
        public event Action<bool> AirPlaneModeStateChange = delegate { };
        public static NetworkState Instance { get { return _instance; } }

        private static NetworkState _instance = new NetworkState();

        private EvmeTiaLogger _logger;

        private State lastNetworkType = State.NoConnectivity;
        private State lastNetworkSubType = State.NoConnectivity;
        private NetworkState()
        {
            _logger = EvmetiaLoggerFactory.CreateLogger("NetworkState");
            _logger.D("NetworkState created");
            _connectivityManager = (ConnectivityManager)EvmeTiaApplication.App.GetSystemService(Context.ConnectivityService);
            _networkStatusChangeReceiver = new NetworkStatusChangeReceiver(this);
            _airplaneModeChangeReceiver = new AirplaneModeChangeReceiver(this);
            EvmeTiaApplication.App.RegisterReceiver(_networkStatusChangeReceiver, new IntentFilter(Action));
            EvmeTiaApplication.App.RegisterReceiver(_airplaneModeChangeReceiver, new IntentFilter("android.intent.action.AIRPLANE_MODE"));
        }

        public void CheckNetworkState(Intent intent)
        {
            _logger.D("CheckNetworkState");
            // The no-connectivity extra resets both remembered values, so the next connected
            // broadcast raises an event even for the same network type.
            if (intent.GetBooleanExtra(ConnectivityManager.ExtraNoConnectivity, false))
            {
                _logger.D("CheckNetworkState: no connectivity");
                lastNetworkType = State.NoConnectivity;
                lastNetworkSubType = State.NoConnectivity;
                NetworkStateChange(lastNetworkType);
            }
            else
            {
                CheckActiveNetworkChange();
            }
        }

        private void CheckActiveNetworkChange()
        {
            _logger.D("CheckActiveNetworkChange");
            var activeNetworkInfo = _connectivityManager.ActiveNetworkInfo;
            if (activeNetworkInfo != null)
            {
                var networkType = activeNetworkInfo.Type;
                var subtype = activeNetworkInfo.Subtype;
                _logger.D("CheckActiveNetworkChange networkType:" + networkType + " lastNetworkType:" + lastNetworkType);
                // Events fire only when the type changes: Wi-Fi to Wi-Fi raises nothing, while
                // Wi-Fi to mobile raises Mobile. A change of subtype alone does not count.
                if (lastNetworkType != (State)networkType)
                {
                    _logger.D("CheckActiveNetworkChange: activeNetworkInfo = " + activeNetworkInfo);
                    _logger.D("CheckActiveNetworkChange: TypeName=" + activeNetworkInfo.TypeName + "." + activeNetworkInfo.Type + " subtype=" + activeNetworkInfo.SubtypeName + "." + activeNetworkInfo.Subtype);
                    lastNetworkType = (State)networkType;
                    lastNetworkSubType = (State)subtype;
                    NetworkStateChange(lastNetworkType);
                }
            }
            else
            {
                _logger.D("CheckActiveNetworkChange: no connectivity");
                // With no active network, the last remembered type is raised again and left
                // unchanged.
                NetworkStateChange(lastNetworkType);
            }
        }

        public void NotifyAirPlaneModeStateChange(bool airplaneEnabled)
        {
             AirPlaneModeStateChange(airplaneEnabled);
        }

        public void Destroy()
        {
            _logger.D("NetworkState destroyed");
            EvmeTiaApplication.App.UnregisterReceiver(_networkStatusChangeReceiver);
            EvmeTiaApplication.App.UnregisterReceiver(_airplaneModeChangeReceiver);
            _networkStatusChangeReceiver.Dispose();
        }
    }

    class NetworkStatusChangeReceiver : BroadcastReceiver
    {
        private readonly NetworkState _networkState;

        public NetworkStatusChangeReceiver(NetworkState networkState)
        {
            _networkState = networkState;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Any other action delivered to this receiver is ignored.
            if (intent.Action.Equals(ConnectivityManager.ConnectivityAction))
            {
                _networkState.CheckNetworkState(intent);
            }
        }
    }

}
