/*
 * Drives a legacy Animation through idle, sleep and wake clips. Wake schedules Idle after the wake
 * clip's length, and only Idle clears the sleeping flag.
 */
using UnityEngine;


public class Elf : MonoBehaviour 
{
	Animation anim;
	bool sleeping;

	public bool IsSleeping
	{
		get{ return sleeping; }
	}

	void Awake () 
	{
		anim = GetComponent<Animation> ();			
	}

    void OnEnable()
    {
        Idle();

    }
	
	public void Idle()
	{
		sleeping = false;
		anim.Play ("Take001");
	}

	public void Sleep()
	{
		anim.Play ("Sleep");
		sleeping = true;
	}
	
	public void Wake()
	{
		anim.Play ("Wake");
		Invoke ("Idle", anim.GetClip ("Wake").length);
	}
}
