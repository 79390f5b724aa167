// Stand-in for the ad service the game calls between screens: it shows no ad, and says so.
using UnityEngine;

public class GoogleMobileAdsDemoScript {
	public static void onClick () {
		Engine.Log ("ad none shown");
	}
}
