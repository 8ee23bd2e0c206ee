/*
 * Tracks the car's progress along a chain of guide markers and its final parking attempt, updating
 * HUD indicators and reporting damage, corner checks, completion and failure to the
 * Gameplay_Script_Handler found in Awake. Passing a guide marker hides it and shows the next child
 * of destinationGuide_Parent. After the last marker the final parking spot appears. Corner
 * triggers set matching flags both here and on gsh. Staying in the final spot fills a bar, and a
 * full bar brakes the car and opens the completion dialog one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class Desitnation_Marker : MonoBehaviour
{

	public GameObject destinationGuide_Parent;
	public GameObject finalParkingSpot;
	public GameObject handBrakeApply;
	/// <summary>
	/// Read from the child count of destinationGuide_Parent in Awake; keeps its serialized value
	/// when Mode is 5 or no parent is set.
	/// </summary>
	public int totalMarkers;
	/// <summary>
	/// Index of the marker being driven to; it goes up by one for each marker passed.
	/// </summary>
	public int currentIndex;

	public Gameplay_Script_Handler gsh;



	public Image Parking_filler_bg;
	public Image parking_front;

	public GameObject RearCamera;
	public GameObject BackLight;


	public bool parkingCorner1Clear=false;
	public bool parkingCorner2Clear=false;
	public bool parkingCorner3Clear=false;
	public bool parkingCorner4Clear=false;


	public GameObject PanelParkingIndic;

	public Image leftUpIndic;
	public Image RightUpIndic;

	public Image leftDnIndic;
	public Image RightDnIndic;

	// Use this for initialization

	void Awake()
	{
		handBrakeApply = GameObject.Find ("HB");

		if(Menus_Script_Handler.Mode != 5)
			if (destinationGuide_Parent)
				totalMarkers = destinationGuide_Parent.transform.childCount;

		gsh = GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>();
	}

	void Start ()
	{
		int sLevel = PlayerPrefs.GetInt ("Selected_level", 1);

		if (sLevel == 5)
		{ 
			
		}
		else
		if (sLevel == 7)
		{
		}
	}
	

	void Update ()
	{
	}

	void OnCollisionEnter(Collision coll)
	{ 
		if(coll.collider.tag == "Level Fail Trigger")
		{
			// Applies damage only once per contact; OnCollisionExit clears the flag so the next
			// hit counts again.
			if (collided == true)
				return;

			collided = true;

			// Engages the handbrake around the damage update and releases it right after.
			handBrakeApply.transform.root.GetComponent<RCC_MobileButtons> ().callHB_fromOtherScirpt ();
			gsh.UpdateDemage ();

			handBrakeApply.transform.root.GetComponent<RCC_MobileButtons> ().callNoHB_fromOtherScirpt ();
		}

	}

	public bool collided = false;

	void OnCollisionExit(Collision coll)
	{ 
		if(coll.collider.tag == "Level Fail Trigger")
		{
			
			collided = false;
		}

	}

	public GameObject parkingSymbol;

	void OnTriggerEnter(Collider col)
	{
		if (col.transform.name.Contains ("Destination Guide")) 
		{
				if (RearCamera) 
				{
					// Checked before the increment, so with markers 0, 1 and 2 the rear camera and
					// parking symbol turn on when the third marker is passed.
					if (currentIndex == 2) 
					{
						RearCamera.SetActive (true);
						parkingSymbol.SetActive (true);
					}
				}

				GameObject.Find ("Ding Sound").GetComponent<AudioSource> ().Play ();

				col.transform.gameObject.SetActive (false);

				// Example with three markers: passing marker 0 shows child 1, and passing marker 1
				// shows child 2. Passing marker 2 makes currentIndex 3, which equals totalMarkers,
				// so the final spot is shown instead.
				currentIndex++;
				if (currentIndex < totalMarkers) 
				{
					destinationGuide_Parent.transform.GetChild (currentIndex).gameObject.SetActive (true);
				} else if (currentIndex == totalMarkers) 
				{
					finalParkingSpot.SetActive (true);
				}
		}
		if (col.transform.name.Equals("corner1"))
		{
			parkingCorner1Clear = true;
			gsh.parkingCorner1Clear = true;
			// OnTriggerExit subtracts one, so the counter tracks how many corners the car
			// currently overlaps.
			gsh.checkedSpotCounter++;

			leftUpIndic.color = new Color (0, 50, 0, 255);


		}
		if (col.transform.name.Equals("corner2"))
		{
			parkingCorner2Clear = true;
			gsh.parkingCorner2Clear = true;
			gsh.checkedSpotCounter++;

			RightUpIndic.color = new Color (0, 50, 0, 255);
		}
		if (col.transform.name.Equals("corner3"))
		{
			parkingCorner3Clear = true;
			gsh.parkingCorner3Clear = true;
			gsh.checkedSpotCounter++;

			leftDnIndic.color = new Color (0, 50, 0, 255);
		}
		if (col.transform.name.Equals("corner4"))
		{
			parkingCorner4Clear = true;
			gsh.parkingCorner4Clear = true;
			gsh.checkedSpotCounter++;

			RightDnIndic.color = new Color (0, 50, 0, 255);
		}
		if (col.transform.name.Contains ("Destination Final")) 
		{
			if (Menus_Script_Handler.Mode == 1) 
			{
				PanelParkingIndic.SetActive (true);
			}
		}
		if(col.transform.name.Contains("Level Fail Trigger"))
		{ 
			StartCoroutine (delayed_levelFail ());
		}

        // On entry the bar background is shown but the fill is reset and hidden; OnTriggerStay
        // turns the fill on.
        if (col.gameObject.tag == "Destination Final")
        {
            Parking_filler_bg.enabled = true;
            parking_front.fillAmount = 0;
            parking_front.enabled = false;
        }
    }

    public bool levelCompleted = false;

    void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.tag == "Destination Final" || coll.transform.name.Contains("Destination Final"))
		{
            Parking_filler_bg.enabled = true;
            parking_front.enabled = true;
            if (parking_front.fillAmount < 1)
            {
                // At 0.2 per second the bar fills from 0 in about five seconds of continuous stay.
                parking_front.fillAmount += 0.2f * Time.deltaTime;
            }

            // Image keeps fillAmount within 1, so the exact comparison is reached; levelCompleted
            // stops the completion steps from repeating on later frames.
            if (parking_front.fillAmount == 1 && !levelCompleted)
            {
                levelCompleted = true;
                gsh.hide_all_game_play_buttons();
                handBrakeApply.transform.root.GetComponent<RCC_MobileButtons>().callHB_fromOtherScirpt();
                StartCoroutine(delayed_levelComplete());

            }
        }
    }





	void OnTriggerExit(Collider col)
	{
		if (col.transform.name.Equals("corner1"))
		{
			parkingCorner1Clear = false;
			gsh.parkingCorner1Clear = false;
			gsh.checkedSpotCounter--;

			leftUpIndic.color = new Color (255, 255, 255, 255);
		}
		if (col.transform.name.Equals("corner2"))
		{
			parkingCorner2Clear = false;
			gsh.parkingCorner2Clear = false;
			gsh.checkedSpotCounter--;
			RightUpIndic.color = new Color (255, 255, 255, 255);
		}
		if (col.transform.name.Equals("corner3"))
		{
			parkingCorner3Clear = false;
			gsh.parkingCorner3Clear = false;
			gsh.checkedSpotCounter--;

			leftDnIndic.color = new Color (255, 255, 255, 255);
		}
		if (col.transform.name.Equals("corner4"))
		{
			parkingCorner4Clear = false;
			gsh.parkingCorner4Clear = false;
			gsh.checkedSpotCounter--;

			RightDnIndic.color = new Color (255, 255, 255, 255);
		}

        // Leaving the spot hides the panel and empties the bar, so each new attempt starts from
        // zero.
        if (col.gameObject.tag == "Destination Final")
        {
            PanelParkingIndic.SetActive(false);

            Parking_filler_bg.enabled = false;
            parking_front.fillAmount = 0;
            parking_front.enabled = false;
        }
	}

    IEnumerator delayed_levelComplete()
    {
        yield return new WaitForSeconds(1f);
        gsh.level_complete_dailoug();
    }


	/// <summary>
	/// Waits one second before asking gsh for the failure dialog.
	/// </summary>
	IEnumerator delayed_levelFail()
	{
		yield return new WaitForSeconds (1f);
		gsh.level_fail_dailoug();
	}

}
