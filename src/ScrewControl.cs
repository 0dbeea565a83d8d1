/*
 * The screw's reaction to the screwdriver: on contact, it hides and disables the driver's dragging
 * and spawns a rotating prefab in place of the screw. Then it shrinks the screw away.
 */
using UnityEngine;

public class ScrewControl : MonoBehaviour
{
    public GameObject RotaterPrefab;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.name == "DriverCol")
        {
            GameObject.Find("ScrewDriver").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            Destroy(GameObject.Find("ScrewDriver").GetComponent<ScrewsFitDrag>());
            GameObject.Find("ScrewDriver").GetComponent<BoxCollider>().enabled = false;
            // The screw's own collider is turned off, so a second contact cannot spawn another
            // rotater.
            this.gameObject.GetComponent<BoxCollider>().enabled = false;

            GameObject asset = Instantiate(RotaterPrefab);
            // Renaming drops the "(Clone)" suffix that Instantiate adds, so the copy carries the
            // prefab's exact name.
            asset.name = RotaterPrefab.name;
            asset.transform.position = this.gameObject.transform.position;
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
}
