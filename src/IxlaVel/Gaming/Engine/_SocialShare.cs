using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Shares a text and a link through Android's share sheet.
	/// </summary>
	public abstract class _SocialShare : MonoBehaviour
	{
		/// <summary>
		/// True while a share is being handed to the share sheet; menus ignore taps meanwhile.
		/// </summary>
		public static bool isShareOn = false;

		/// <summary>
		/// The game's name, used as the share's subject.
		/// </summary>
		public string AppName = string.Empty;

		/// <summary>
		/// Opens the share sheet with text and link; subject goes to apps that take one.
		/// </summary>
		/// <param name="text">message</param>
		/// <param name="link">link added after the message</param>
		/// <param name="subject">subject, e.g. for e-mail</param>
		/// <param name="imageLink">link of a picture for the share; the share sheet gets text only</param>
		public void Share(string text, string link, string subject, string imageLink)
		{
			isShareOn = true;
			try
			{
				AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
				intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
				intent.Call<AndroidJavaObject>("setType", "text/plain");
				intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", text + " " + link);
				intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.SUBJECT", subject);
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("startActivity", intent);
			}
			finally
			{
				isShareOn = false;
			}
		}
	}
}
