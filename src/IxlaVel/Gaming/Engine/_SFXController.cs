using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Sound effect player of a scene. The object carries an AudioSource and the clips; any
	/// script plays clip number n through AudioPlaySFX(n).
	/// </summary>
	public abstract class _SFXController : MonoBehaviour
	{
		/// <summary>
		/// The sound effects, by number.
		/// </summary>
		public AudioClip[] Clips;

		/// <summary>
		/// The controller of the loaded scene; the last one awoken wins.
		/// </summary>
		static _SFXController current;

		protected virtual void Awake()
		{
			current = this;
		}

		/// <summary>
		/// Plays clip number clip of the scene's controller. A negative number, a number past the
		/// clips or a scene without a controller plays nothing.
		/// </summary>
		/// <param name="clip">clip number</param>
		public static void AudioPlaySFX(int clip)
		{
			if (clip < 0 || current == null || current.Clips == null || clip >= current.Clips.Length)
			{
				return;
			}
			current.GetComponent<AudioSource>().PlayOneShot(current.Clips[clip]);
		}
	}
}
