/*
 * Runs the mode-select screen. A left click, ignored while _PGS.IsProfileOn is true, casts a ray
 * up to 200 units from the mouse; hitting a collider tagged Classic or Pattern starts that mode's
 * coroutine and shows a Loading dialog. Each coroutine tints the backing a random colour, pulses
 * the button's scale, restores white, then sets SGS.ModeNo to 0 or 1 and loads mainmenu.
 */
using UnityEngine;
using System.Collections;

public class SelectMode : MonoBehaviour
{
    RaycastHit hito;
    public GameObject classic_back, pattern_back, classic, pattern;
    public Color[] backcolor;

    void Start()
    {
        Prime31.EtceteraAndroid.hideProgressDialog();
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0) && !IxlaVel.Gaming.Engine._PGS.IsProfileOn)
        {

            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hito, 200.0f))
            {
                if (hito.collider.gameObject.tag == "Classic")
                {
                    StartCoroutine(SelectClassicMode());
                    Prime31.EtceteraAndroid.showProgressDialog("", "Loading");
                }

                if (hito.collider.gameObject.tag == "Pattern")
                {
                    StartCoroutine(SelectPatternMode());
                    Prime31.EtceteraAndroid.showProgressDialog("", "Loading");
                }
            }
        }
    }

    IEnumerator SelectClassicMode()
    {
        // The integer Random.Range excludes its upper bound, so indices 0 to 4 are picked and
        // backcolor needs at least five entries.
        classic_back.GetComponent<Renderer>().material.color = backcolor[Random.Range(0, 5)];
        iTween.ScaleTo(classic, iTween.Hash("x", 2.8f, "y", 1.05f, "time", 0.3f));
        // Waits just past the 0.3 s tween so it finishes before the shrink starts.
        yield return new WaitForSeconds(0.32f);
        iTween.ScaleTo(classic, iTween.Hash("x", 2.7f, "y", 1f, "time", 0.3f));
        classic_back.GetComponent<Renderer>().material.color = Color.white;
        yield return new WaitForSeconds(0.32f);
        SGS.ModeNo = 0; Application.LoadLevel("mainmenu");
    }

    IEnumerator SelectPatternMode()
    {
        pattern_back.GetComponent<Renderer>().material.color = backcolor[Random.Range(0, 5)];
        iTween.ScaleTo(pattern, iTween.Hash("x", 2.8f, "y", 1.05f, "time", 0.3f));
        yield return new WaitForSeconds(0.32f);
        iTween.ScaleTo(pattern, iTween.Hash("x", 2.7f, "y", 1f, "time", 0.3f));
        pattern_back.GetComponent<Renderer>().material.color = Color.white;
        yield return new WaitForSeconds(0.32f);
        SGS.ModeNo = 1; Application.LoadLevel("mainmenu");
    }
}
