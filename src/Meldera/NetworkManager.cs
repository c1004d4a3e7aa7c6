/*
 * Tracks internet availability through one scene-wide instance. IsConnected runs a coroutine that
 * requests a web page within six seconds of unscaled time and caches the result in a static flag.
 * IsConnectedQuick makes no request: it combines that cached flag with Unity's reachability
 * report, so it returns false until a full check has succeeded.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
namespace Meldera{
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private float waitTime;

		public WaitForSecondsRealtime(float time)
		{
			// Stores an absolute real-time deadline, so the wait ignores Time.timeScale.
			waitTime = Time.realtimeSinceStartup + time;
		}

		public override bool keepWaiting
		{
			get { return Time.realtimeSinceStartup < waitTime; }
		}
	}
    public class NetworkManager : MonoBehaviour
    {
        private static NetworkManager Instance;
        private static bool fullConnectionCheck;

        public GameObject connectionInformer;

        private void Awake()
        {
            // Both static entry points go through this reference, so an instance must have run
            // Awake before they are called.
            Instance = this;

        }

        public static void IsConnected(Action<bool> callback)
        {
            Instance.StartCoroutine(Instance.CheckInternetConnection(callback));
        }

        public static void IsConnectedQuick(bool showPopup, Action<bool> callback)
        {
            bool result = Instance.IsInternetConnection();
            callback(result);

            if (result == false && showPopup)
            {
                Instance.ShowNoInternetConnectionPopup();
            }
        }

        IEnumerator CheckInternetConnection(Action<bool> action)
        {
            WWW www = new WWW("http://google.com");
            float timer = 0;
            float timeOut = 6f;
            bool failed = false;
            while (!www.isDone)
            {
                if(timer > timeOut)
                {
                    failed = true;
                    break;
                }
                // Unscaled time keeps the six-second timeout running even while the game is
                // paused.
                timer += Time.unscaledDeltaTime;
                yield return null;
            }

            // A timeout or any request error counts as no connection.
            fullConnectionCheck = !failed && string.IsNullOrEmpty(www.error);
            www.Dispose();
            action(fullConnectionCheck);
        }



        public bool IsInternetConnection()
        {
            bool ping = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
            return (fullConnectionCheck && ping);
        }

        void ShowNoInternetConnectionPopup()
        {
            // The informer is only activated when it is assigned and not already active.
            if(connectionInformer != null && connectionInformer.activeInHierarchy == false)
            connectionInformer.SetActive(true);
        }
    }
}
