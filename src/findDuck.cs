using UnityEngine;

public class findDuck : MonoBehaviour
{
    //How far can this beast see
    public float catchRange = 5f;

   // Update is called once per frame
	void Update () {

        //Store a local variable for the raycast hit
        RaycastHit hit;

        //Start from the center of the body, and raycast extending our catchRange
        var raycastStart = Vector3.up;

        //If our raycast hits something
        if(Physics.Raycast(transform.position + raycastStart, transform.TransformDirection(Vector3.forward), out hit, catchRange))
        {
            //check if it is a duck
            if(hit.collider.gameObject.tag == "Duck")
            {
                Debug.Log("Duck!");
                // Freezes deltaTime-based movement, but Update still runs, so while the duck stays
                // in view this re-enables the canvas every frame.
                Time.timeScale = 0f;
                // Uses the first active object tagged "UI".
                GameObject.FindGameObjectWithTag("UI").GetComponent<Canvas>().enabled = true;
            }
        }
	}
}
