/*
 * Runs the paper strip chromatography. At step 1, a marker touching the strip sets the line colour
 * and plays the drawing animation. At step 2, dipping the strip into a Beaker shows the colour
 * separation. MarkerTag carries the marker choice between the two steps: it names the marker
 * object to animate and picks the colour set in Colors. Each action wraps its animation in
 * BeginStep and EndStep and disables dragging meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaperStripScript : MonoBehaviour
{
    public GameObject Line;
    public GameObject ColorGradingObject;
    public GameObject FocusVirtualCam;
    /// <summary>
    /// Maps each marker tag to the four colours shown after separation. It is filled in Start, so
    /// it is empty before then.
    /// </summary>
    public Dictionary<string, Color[]> Colors = new Dictionary<string, Color[]>();
    /// <summary>
    /// Defaults to BlackMarker, so dipping without a recorded marker still finds a colour set.
    /// </summary>
    private string MarkerTag = "BlackMarker";
    public StepsSwitcher StepsSwitcher;

    public GameObject[] ColorObjects;
    public GameObject NextStepButton;
    Animation anim;
    bool once = false;

    void Start()
    {
        anim = GetComponent<Animation>();
        // Every array has four entries, copied by index into ColorObjects, so ColorObjects needs
        // at least four elements.
        Colors["BlackMarker"] = new Color[4] { Color.black, new Color(0.73f, 0.84f, 0.98f, 1), new Color(1, 0.53f, 0.53f, 1), new Color(1, 0.95f, 0.5f, 1) };
        Colors["YellowMarker"] = new Color[4] { Color.red, Color.green, Color.blue, Color.cyan };
        Colors["OrangeMarker"] = new Color[4] { Color.black, new Color(0.73f, 0.84f, 0.98f, 1), new Color(1, 0.53f, 0.53f, 1), new Color(1, 0.95f, 0.5f, 1) };
        Colors["RedMarker"] = new Color[4] { Color.black, new Color(0.73f, 0.84f, 0.98f, 1), new Color(1, 0.53f, 0.53f, 1), new Color(1, 0.95f, 0.5f, 1) };
        Colors["BlueMarker"] = new Color[4] { Color.black, new Color(0.73f, 0.84f, 0.98f, 1), new Color(1, 0.53f, 0.53f, 1), new Color(1, 0.95f, 0.5f, 1) };
        Colors["GreenMarker"] = new Color[4] { Color.black, new Color(0.73f, 0.84f, 0.98f, 1), new Color(1, 0.53f, 0.53f, 1), new Color(1, 0.95f, 0.5f, 1) };
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (ExperimentStepManager.Instance.IsCurrentStepRunning()) {
            return;
        }
        if (collision.collider.CompareTag("BlackMarker") || collision.collider.CompareTag("YellowMarker") || collision.collider.CompareTag("OrangeMarker") ||
            collision.collider.CompareTag("RedMarker") || collision.collider.CompareTag("BlueMarker") || collision.collider.CompareTag("GreenMarker")) {
            if (ExperimentStepManager.Instance.At(1)) {
                // The tag sets the line colour here and names the marker object and clip used in
                // DrawLineBehaviour.
                MarkerTag = collision.collider.tag;
                switch (MarkerTag)
                {
                    case "BlackMarker":
                        Line.GetComponent<UnityEngine.UI.Image>().color = Color.black;
                        break;
                    case "YellowMarker":
                        Line.GetComponent<UnityEngine.UI.Image>().color = Color.yellow;
                        break;
                    case "OrangeMarker":
                        Line.GetComponent<UnityEngine.UI.Image>().color = new Color(.8f, .4f, .2f);
                        break;
                    case "RedMarker":
                        Line.GetComponent<UnityEngine.UI.Image>().color = Color.red;
                        break;
                    case "BlueMarker":
                        Line.GetComponent<UnityEngine.UI.Image>().color = Color.blue;
                        break;
                    case "GreenMarker":
                        Line.GetComponent<UnityEngine.UI.Image>().color = Color.green;
                        break;
                    default:
                        break;
                }

                StartCoroutine(DrawLineBehaviour());
                GetComponent<MouseTarget2D>().enabled = true;

            }
        }
        // Checked apart from the marker branch. A Beaker contact at step 2 starts the separation.
        if (collision.collider.CompareTag("Beaker") && ExperimentStepManager.Instance.At(2))
        {
            StartCoroutine(ColorGradingBehaviour());
        }
    }
    IEnumerator DrawLineBehaviour()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<MouseTarget2D>().enabled = false;
        anim.Play("PaperStrip Anim");
        // Finds an object with the recorded tag and plays a clip named after it. For example,
        // RedMarker plays RedMarker Anim.
        GameObject.FindGameObjectWithTag(MarkerTag).GetComponent<Animation>().Play(MarkerTag + " Anim");
        // 16 seconds for the drawing before dragging returns and the step ends.
        yield return new WaitForSeconds(16f);
        GetComponent<MouseTarget2D>().enabled = true;
        ExperimentStepManager.Instance.EndStep();

    }

    IEnumerator ColorGradingBehaviour()
    {
        ExperimentStepManager.Instance.BeginStep();
        GetComponent<MouseTarget2D>().enabled = false;
        anim.Play("PaperStripWater Anim");
        yield return new WaitForSeconds(3f);

        ColorGradingObject.SetActive(true);
        // Any of the six marker tags finds an entry, because Start added them all.
        Color[] colors = Colors[MarkerTag];
        for (int i = 0; i < colors.Length; i++)
        {
            ColorObjects[i].GetComponent<UnityEngine.UI.Image>().color = colors[i];
        }
        ColorGradingObject.GetComponent<Animation>().Play("MarkerColorGrading Anim");
        FocusVirtualCam.SetActive(true);
        Line.SetActive(false);
        // The focus camera stays on for the 10 second grading animation. The Next Step prompt
        // drops 2 seconds after the step ends.
        yield return new WaitForSeconds(10);
        FocusVirtualCam.SetActive(false);
        ExperimentStepManager.Instance.EndStep();
        GetComponent<MouseTarget2D>().enabled = true;
        yield return new WaitForSeconds(2f);
        NextStepButton.GetComponent<Animator>().SetBool("DropMessage", true);
    }
}
