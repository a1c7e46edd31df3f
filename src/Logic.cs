/*
 * Moves one grid object through a push-and-return cycle while checker and time_a are set. It lerps
 * toward a point 2 units lower in z. Within 0.1 of that point bck is set, and from then on it
 * turns toward Tiller's pallanRotation and plays its sound. waithis, invoked 0.1 s later, moves it
 * partway home and clears time_a. Once it is back within 0.1 of the start, z snaps to 0 and the
 * rotation snaps to the target.
 */
using UnityEngine;

[AddComponentMenu("ColorContagious/Logic")]
public class Logic : MonoBehaviour {
	public bool endchecker,
	front,
	checker,
	gameoverchecker,
	bck,
	time_a,
	rot_bool
	;
	public int Box_num, //koontha number no cube che teno number
		colornumber;	// tiller par kyo color klvu che teno number 
	Vector3 initial, dest;
	Quaternion targetRotation;
	Tiller tiller;

	void Awake()
	{
		tiller = GameObject.Find ("Z_camera").GetComponent<Tiller> ();
		// Both endpoints are fixed from the position at Awake, so later moves do not shift them.
		dest = new Vector3(transform.position.x,transform.position.y,transform.position.z-2f);
		initial = new Vector3(transform.position.x,transform.position.y,transform.position.z);
	}

	void Update()
	{
		if(gameObject.name =="PatternCube")
		{
			gameoverchecker=false;
		}

		if(checker)
		{
			colornumber = tiller.colorvalue;
			if(Vector3.Distance(transform.position, dest)<0.1f)
			{
				bck=true; // go back to initial position
			}

			if(Vector3.Distance(transform.position, initial)<0.1f)
			{
				endchecker=true;
			}

			else
			{
				endchecker=false;
			}
			if(!bck&&time_a)
			{
				targetRotation = tiller.pallanRotation;
				transform.position = Vector3.Lerp(transform.position, dest, 40*Time.deltaTime);
			}

			if(bck&&time_a)
			{
				// Worked example with levelshifter 4: Box_num 0 to 3 get 1/(Box_num+1), so 2 gives
				// 1/3. Box_num 4 to 5 get 1/(6-(Box_num-1)), so 5 gives 1/2.
				if(1f<=(Box_num+1f)&&(tiller.levelshifter-1)*2/2f+1f>=(Box_num+1f))
				{
					gameObject.GetComponent<AudioSource>().volume=(1f/(Box_num+1f));
				}
				else if((tiller.levelshifter-1)*2/2f+1f<=(Box_num+1f)&&(tiller.levelshifter-1)*2>=(Box_num+1f))
				{
					gameObject.GetComponent<AudioSource>().volume=((1f/((tiller.levelshifter-1)*2-(Box_num-1f))));
				}
				// The sound starts on the first frame of the return only; later frames find waithis
				// already queued.
				if (!IsInvoking("waithis"))
					gameObject.GetComponent<AudioSource>().Play();
				transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 0.5f);
				Invoke("waithis",0.1f);
			}

		}

		if(endchecker&&!time_a&&checker&&bck)
		{
			transform.position = new Vector3(transform.position.x,transform.position.y,0);
			transform.rotation = targetRotation;
		}
	}

	void waithis()
	{
		transform.position = Vector3.Lerp(transform.position, initial, 50*Time.deltaTime);
		time_a = false;
	}
}
