/*
 * Reads input each frame: a left click hides the intro canvas, Escape quits, and R resets the
 * round.
 */
using UnityEngine;

public class quit : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if(Input.GetMouseButton(0))
        {
            GameObject.FindGameObjectWithTag("IntroUI").GetComponent<Canvas>().enabled = false;
        }
        if(Input.GetKey("escape"))
        {
            Application.Quit();
        }

        if (Input.GetKey("r"))
        {
            // While R is held this runs every frame, destroying all tagged beasts and ducks and
            // restarting each spawner's count so it refills one per frame.
            GameObject[] beasts = GameObject.FindGameObjectsWithTag("Beasts");
            GameObject[] ducks = GameObject.FindGameObjectsWithTag("Duck");
            GameObject[] Spawners = GameObject.FindGameObjectsWithTag("Spawners");
           
            foreach (GameObject beast in beasts)
            {
                Destroy(beast);
            }

            foreach (GameObject duck in ducks)
            {
                Destroy(duck);
            }

            foreach(GameObject spawner in Spawners)
            {
               spawner.GetComponent<SpawnScript>().startOver();
            }

            // Undoes the pause findDuck sets on catching a duck and hides its UI canvas.
            Time.timeScale = 1;
            GameObject.FindGameObjectWithTag("UI").GetComponent<Canvas>().enabled = false;
        }

	}
}
