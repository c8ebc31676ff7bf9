// Stand-in for the Etcetera Android plug-in, which can't be had here: each call logs what was asked;
// nothing is spoken or shown.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void initTTS() => Debug.Log("Etcetera initTTS");

	public static void showAlert(string title, string message, string positiveButton, string negativeButton) =>
		Debug.Log($"Etcetera showAlert {title}: {message} [{positiveButton}] [{negativeButton}]");
}
