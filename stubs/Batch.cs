// Stand-in for the Batch SDK (push and unlock offers). No server is asked: an offer arrives only when the
// host or a test hands one in (BatchPlugin.HandIn), and it is kept until a plugin has started.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Batch
{
	public class Config
	{
		public string IOSAPIKey;
		public string AndroidAPIKey;
	}

	public class Feature
	{
		public string Reference;
		public string Value;
	}

	public class Resource
	{
		public string Reference;
		public int Quantity;
	}

	public class Offer
	{
		public List<Feature> Features = new List<Feature> ();
		public List<Resource> Resources = new List<Resource> ();
	}

	public class PushModule
	{
		public string GCMSenderID;
		public void Setup () { Debug.Log ("Batch: push set up"); }
	}

	public class UnlockModule
	{
		public event Action<Offer> RedeemAutomaticOffer;
		internal void Redeem (Offer offer) { RedeemAutomaticOffer?.Invoke (offer); }
	}

	public class BatchPlugin : MonoBehaviour
	{
		private static readonly List<Offer> waiting = new List<Offer> ();
		private static BatchPlugin running;

		public PushModule Push = new PushModule ();
		public UnlockModule Unlock = new UnlockModule ();

		public void StartPlugin (Config config)
		{
			Debug.Log ("Batch: started");
			running = this;
			foreach (Offer offer in waiting) Unlock.Redeem (offer);
			waiting.Clear ();
		}

		/// <summary>An offer arrives: a started plugin redeems it at once, else it waits for one.</summary>
		public static void HandIn (Offer offer)
		{
			if (running != null) running.Unlock.Redeem (offer);
			else waiting.Add (offer);
		}
	}
}
