/*
 * Base component for each racer in a multiplayer match, holding its Animator, flag data and the
 * StopRun flag that the match manager sets. Subclasses override the four empty movement hooks,
 * which MironoMultiManager calls when an opponent's input byte arrives. runAnimation and
 * idleAnimation write all six animator bools and differ only in Idle. finishGameNew also stops
 * physics by removing the rigidbody.
 */
using UnityEngine;

public class BasePlayerForMulti : MonoBehaviour {

	public int currentIndex;

	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public BasePlayerForMulti mee;
	//for each player objects
	public Animator anim;
	public GameObject mytt;
	public GameObject myttpic;
	public GameObject flag;
	public bool StopRun=true;
	
	public Vector3[] positionArray;


	public GameObject myplayer;
	
	public string helloWorld = string.Empty;
	
	public Texture2D myFlag;

	public string MyCCode;

	void Start(){

		mee = this;

	
		print (" base player start----------------");
		
		// myttpic must be assigned in the Inspector, or Start throws before finishing.
		myttpic.SetActive(false);

	}

	void Update(){

	}

	public virtual void RightTurn(){}

	public virtual void LeftTurn(){}

	public virtual void Jump(){}

	public virtual void Roll(){}

	public void runAnimation()
	{
		anim.SetBool("Idle",false);
		anim.SetBool("Jump",false);
		anim.SetBool("LeftTurn",false);
		anim.SetBool("RightTurn",false);
		anim.SetBool("Roll",false);
		anim.SetBool("Dead",false);
	}
	
	public void idleAnimation()
	{
		anim.SetBool("Idle",true);
		anim.SetBool("Jump",false);
		anim.SetBool("LeftTurn",false);
		anim.SetBool("RightTurn",false);
		anim.SetBool("Roll",false);
		anim.SetBool("Dead",false);
	}

	public void finishGameNew()
	{

		anim.SetBool("Idle",true);
		anim.SetBool("Jump",false);
		anim.SetBool("LeftTurn",false);
		anim.SetBool("RightTurn",false);
		anim.SetBool("Roll",false);
			anim.SetBool("Dead",false);
		
		
		if(LoopTrackCs.looptrackCs.directionLight)
			LoopTrackCs.looptrackCs.directionLight.transform.rotation = Quaternion.Euler(150,0,0);
		
		StopRun = true;
		
		// The velocity is zeroed because Destroy is deferred to the end of the frame. A second
		// call finds no rigidbody and skips this block, so finishGameNew can run repeatedly.
		if(rigidbody)
		{
			rigidbody.velocity=new Vector3(0,0,0);
			
			Destroy(rigidbody);
		}
		

	}

	public virtual void loadMyFlag(string countryCode){

		// Without the manager singleton, the flag and country code stay unchanged.
		if(MironoMultiManager.mee)
		{
			myFlag = MironoMultiManager.mee.countryDetection.LoadFlag(countryCode);

			MyCCode = countryCode;
		}

	}

}
