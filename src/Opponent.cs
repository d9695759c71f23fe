/*
 * Each frame while running, the runner raycasts down for ground and starts a fall when it is below
 * y -4 off the ground. It also forces the rigidbody forward at PlayerVelocity and lerps myplayer
 * toward the x of the current lane. The turn, jump and roll overrides change the lane index or add
 * forces and set animator flags, and coroutines clear those flags after a delay. Triggers and
 * collisions collect coins, cause falls, switch camera flags and record a restore point; Restart2
 * uses that point to put the runner back after a fall in a multiplayer game.
 */
using System;
using UnityEngine;
using System.Collections;
using Prime31;

/// <summary>
/// A race peer's runner on three lanes, moved by the same turn, jump and roll calls as a player.
/// </summary>
public class Opponent : BasePlayerForMulti
{


    public GameObject Coineffect;
    int tapDistance;
    public AudioClip fallClip;
	public AudioClip coinClip;
	public AudioClip jumpClip;
	public AudioClip runClip;
	public AudioClip slideClip;
	public AudioClip loopcoinClip;
	public AudioClip magnetClip;

    public float[] myPlayerPos;
    float force = 1000;
    public float speed = 1;
    private GameObject testCoin;
    public GameObject opponentArrow;
    Vector3 axis = Vector3.up;
    public float rotationSpeed = 10;
    public static Opponent opponent;
    public Transform center;
    int turnRight;
    int turnLeft;
    public GameObject L, R;
    public bool isGround;
    private Ray ray;
    private LoopTrackCs lt;
    public float PlayerVelocity;
    private bool feltDown = false;
    public ParticleEmitter waterPartcls;
    float minimumDrag = 20;
    float dragX, dragY, absDragX, absDragY;
    bool canPlayerMove;
    Vector3 fallPos;
    float spee = 1;
    public static float inputNumber;
    public static bool runningfirst;
    bool activeInput;
    Vector2 currentPos;
    bool InAir;
    float groundHeight;
    Vector3 groundPos;
    public bool inputJump = false;
    Vector3 tempVec=new Vector3();
    bool moveIt = true;

    float maxJumpHeight = 10;
    float jumpSpeed = 7;
    float fallSpeed = 12;
	int restoreIndex;
	float tempBoosterSpeed;
	public static bool boosterEnabled;
	Vector3 playerRestore ;
	Vector3 playerRestore2 ;
	bool playlooptrack;
	public static bool magnetEnabled;
	public float playerY;
	float currentCoinsYPos;
	float currentPlayerSpeed;
	
	void Start ()
	{
		opponent = this;
        // In multiplayer the speed comes from the track object; otherwise it is fixed at 70.
        if(!MenuPage.isSinglePlayer)
        {
		PlayerVelocity=LoopTrackCs.looptrackCs.characterSpeed;
		}
		else{
			PlayerVelocity=70;
		}
		// Starts stopped, so Update does nothing until StopRun is cleared, for example by
		// Restart2.
		StopRun = true;
		// Holds one target per lane, with x from myPlayerPos and y and z captured once here;
		// velocityCode only reads the x of each.
		positionArray = new Vector3[]{
			new Vector3(myPlayerPos[0],myplayer.transform.position.y,myplayer.transform.position.z),
			new Vector3(myPlayerPos[1],myplayer.transform.position.y,myplayer.transform.position.z),
			new Vector3(myPlayerPos[2],myplayer.transform.position.y,myplayer.transform.position.z)
		};
		
		// These thresholds scale with the screen; at 1080 px wide tapDistance is 54 px and
		// minimumDrag is 36 px.
		tapDistance = Screen.width / 20;
        minimumDrag = Screen.width/30;
        waterPartcls = LoopTrackCs.looptrackCs.waterDrops;
        feltDown = false;
        testCoin = GameObject.FindGameObjectWithTag("Coin");
        opponentArrow.SetActive(false);
        // Builds a GUITexture object near the top-right of the viewport to show a country flag.
        flag = new GameObject();
        flag.AddComponent<GUITexture>();
        flag.name = "FLAG TEX Opp";
        flag.transform.position = new Vector3(0.94f, 0.82f, 0);
        flag.transform.localScale = new Vector3(0.1f, 0.06f, 0);


    }
    public override void loadMyFlag(string countryCode)
    {
        Debug.Log("Renlatia override loading Flag" + countryCode);
        base.loadMyFlag(countryCode);
        // Creates the flag object if Start has not made it yet, so the texture can be assigned
        // whatever the call order.
        if (flag == null)
        {
            flag = new GameObject();
            flag.AddComponent<GUITexture>();
            flag.name = "FLAG TEX Player";
            flag.transform.position = new Vector3(0.94f, 0.82f, 0);
            flag.transform.localScale = new Vector3(0.1f, 0.06f, 0);

        }
        flag.guiTexture.texture = myFlag;
    }
    void Update()
    {
		if(!StopRun)
		{
        // isGround resets each frame and becomes true only when the downward ray hits something
        // tagged Ground within 4 units.
        isGround = false;

        rayGround();
        groundCode();

        velocityCode();
		}
    }
	public static bool gototry=false;
    void velocityCode()
    {
        if (rigidbody)
        {
            // Only z is forced; y keeps gravity and jump forces, and x is driven by the lane lerp
            // below.
            rigidbody.velocity = (new Vector3(0, rigidbody.velocity.y, PlayerVelocity));
        }
        if (moveIt)
        {
            // Each frame closes 5·deltaTime of the remaining x gap. At 60 fps that is about 8% per
            // frame, so about 99% of a lane change is done after one second.
            myplayer.transform.position = Vector3.Lerp(myplayer.transform.position, new Vector3(positionArray[currentIndex].x, myplayer.transform.position.y, myplayer.transform.position.z), 5 * Time.deltaTime);
        }
    }

    void rayGround()
    {
        RaycastHit hit;
        // The ray starts at myplayer's position but points along the root object's down axis.
        if (Physics.Raycast(myplayer.transform.position, -transform.up, out hit, 4f))
        {
            Debug.DrawRay(myplayer.transform.position, -transform.up, Color.red);
            if (hit.collider.tag == "Ground")
            {
                isGround = true;

            }
            else
            {
                isGround = false;

            }

        }
    }

    void groundCode()
    {
        if (!isGround)
        {
            // Below y = -4 off ground counts as a fall, once until Restart2 clears feltDown.
            if (transform.position.y < -4 && !feltDown)
            {
                StartCoroutine(FallDown());
                fallPos = myplayer.transform.position - new Vector3(0, 2, 0);
                waterPartcls.transform.position = fallPos;
                feltDown = true;
            }
        }
    }
    IEnumerator FallDown()
    {
        yield return new WaitForSeconds(0.1f);
        waterPartcls.emit = false;
        Fall();
    }

    public override void RightTurn ()
    {
		if (isGround)
			rigidbody.AddForce (Vector3.up * 15000);
        currentIndex++;

        // Clamps the lane index to 0..2, so a turn at the edge still animates but keeps the lane.
        if (currentIndex <= 0)
        {
            currentIndex = 0;
        }
        if (currentIndex >= 2)
        {
            currentIndex = 2;
        }
		anim.SetBool("RightTurn" , true);
		StartCoroutine(comeDown(0.2f));
    }
    public override void LeftTurn ()
    {
		if (isGround)
			rigidbody.AddForce (Vector3.up * 15000);
        currentIndex--;
        if (currentIndex <= 0)
        {
            currentIndex = 0;
        }
        if (currentIndex >= 2)
        {
            currentIndex = 2;
        }
		anim.SetBool("LeftTurn" , true);
		StartCoroutine(comeDown(0.2f));    
	}
    public override void Jump ()
    {
		// There is no jump in the air or during a booster; comeDown clears the Jump flag after 0.6
		// s.
		if (isGround && !boosterEnabled) 
		{
			audio.PlayOneShot(jumpClip);
			rigidbody.AddForce (Vector3.up * 32000);
			if(!StopRun)
			anim.SetBool ("Jump", true);
			StartCoroutine (comeDown (0.6f));
		}
    }
    public override void Roll ()
    {
		if(!boosterEnabled)
		{
			audio.PlayOneShot(slideClip);
        // In the air, a roll becomes a downward push instead of the slide animation; the slide
        // sound plays in both cases.
        if (!isGround)
        {
            rigidbody.AddForce(Vector3.down*30000);
        }
        else
        {
            anim.SetBool("Roll", true);
            StartCoroutine(SlideDown(0.8f));
        }
		}
    }
    public void Fall ()
	{
		// StopRun is set first so Update stops driving the runner and comeDown leaves the Dead
		// flag set.
		StopRun = true;
		if(rigidbody && anim){
			rigidbody.AddForce (0,0,-30000);
			anim.SetBool("Dead" , true);
			anim.SetBool ("Jump", false);
			anim.SetBool("LeftTurn" , false) ;
			anim.SetBool("RightTurn" , false) ;
			anim.SetBool ("Roll", false);
			anim.SetBool ("Idle", false);
			rigidbody.velocity = new Vector3(0,0,0);
		}
		// A fall restarts the runner at once only in a multiplayer game in the Playing state;
		// otherwise the runner stays down.
		if(!MenuPage.isSinglePlayer && MironoMultiManager.MyGameState==MironoMultiManager.GameState.Playing)
		{
			Restart2();
		}
	}
	/// <summary>
	/// Within 200 units of the hero, the runner returns to the last startPoint snapshot at y 1 with
	/// the saved lane. Farther away, it keeps its x and z but moves to y -10. Both paths resume
	/// running and clear the animation flags.
	/// </summary>
	public void Restart2 ()
	{
		// Clearing feltDown re-arms the one-shot fall check in groundCode.
		feltDown = false;
		if (  Vector3.Distance(transform.position,LoopTrackCs.MyHeroTransform.position)<  200) {
			
			StopRun= false;
			
			if (rigidbody) {
				transform.rigidbody.useGravity = true;
			}
			
			tempVec.x = playerRestore.x;
			tempVec.y = 1;
			tempVec.z = playerRestore.z;	
			transform.position = tempVec;
			currentIndex= restoreIndex;
			
			tempVec.x = playerRestore2.x;
			tempVec.y = myplayer.transform.position.y;
			tempVec.z = myplayer.transform.position.z;
			myplayer.transform.position = tempVec;
			
			anim.SetBool ("Jump", false);
			anim.SetBool ("LeftTurn", false);
			anim.SetBool ("RightTurn", false);
			anim.SetBool ("Roll", false);
			anim.SetBool ("Dead", false);
			if (rigidbody) {
				rigidbody.useGravity = true;
			}
		} else {
			StopRun= false;
			if (rigidbody) {
				transform.rigidbody.useGravity = true;
			}
			
			anim.SetBool ("Jump", false);
			anim.SetBool ("LeftTurn", false);
			anim.SetBool ("RightTurn", false);
			anim.SetBool ("Roll", false);
			anim.SetBool ("Dead", false);
			
			tempVec.x = transform.position.x;
			tempVec.y = -10;
			tempVec.z = transform.position.z;	
			transform.position = tempVec;
			
		}
	}

    IEnumerator SlideDown(float time)
    {
        yield return new WaitForSeconds(time);
        anim.SetBool("Roll", false);
    }
    IEnumerator comeDown(float delay){
        yield return new WaitForSeconds(delay);
		// Skipped after a fall, so the Dead flag set by Fall stays on.
		if (!StopRun) {
			anim.SetBool ("Jump", false);
			anim.SetBool("LeftTurn" , false) ;
			anim.SetBool("RightTurn" , false) ;
			anim.SetBool ("Roll", false);
			anim.SetBool ("Dead", false);
		}
	}
	
	IEnumerator stoploopsound()
	{
		yield return new WaitForSeconds(0.2f);
		playlooptrack=false;
	}
	void OnTriggerEnter(Collider other){
		// Trigger callbacks still reach a disabled script, so in single player a disabled Opponent
		// returns here and collects nothing.
		if( MenuPage.isSinglePlayer && !gameObject.GetComponent<Opponent>().enabled)
			return;
		if(other.tag == "Coin")
		{
			other.gameObject.SetActive(false);
			 
			// Integer Random.Range excludes its top, so each coin adds 0 or 1 to the opponent's
			// count.
			Gui_PlayArea.gui.OppCoins += UnityEngine.Random.Range (0, 2);
			Gui_PlayArea.gui.UpdateCoins2();
		}
		if(other.tag == "Obstacle" && !boosterEnabled)
		{
			Fall();
		}
		if(other.tag=="Magnet"){
			audio.PlayOneShot(magnetClip);
			magnetEnabled = true;
			// Each pickup starts its own 15 s timer, and the first timer to finish clears
			// magnetEnabled.
			StartCoroutine(magnetDelay());
		}
		if(other.gameObject.name=="camNormalTrigger")
		{
			StartCoroutine(getCameraDown());
		}
		if(other.tag=="Ramp"){
			SmoothFollowCs.mee.runOnGround = false;
			playerY = myplayer.transform.position.y;
		}
		// Slide obstacles knock the runner down only when the Roll flag is not set.
		if(other.tag == "SlideObstacle" && !anim.GetBool("Roll"))
		{
			Fall();
		}
        if(other.tag=="startPoint")
        {
            // Snapshots the root position, the myplayer position and the lane, which Restart2
            // restores after a fall.
            playerRestore = transform.position;
            playerRestore2 = myplayer.transform.position;
            restoreIndex = currentIndex;
        }
    }
    IEnumerator magnetDelay()
    {
        yield return new WaitForSeconds(15f);
        magnetEnabled = false;
		SmoothFollowCs.mee.magnetIcon.transform.position=Vector3.zero;
    }

	void OnCollisionEnter(Collision cols){
		if(cols.gameObject.name == "Box005" && !boosterEnabled)
		{
			Fall();
		}
		if(cols.gameObject.name=="waterroad" || cols.gameObject.name=="waterroad_small"|| cols.gameObject.name=="waterroad_wood" || cols.gameObject.name=="waterroad4")
		{
			SmoothFollowCs.mee.runOnGround=true;
			SmoothFollowCs.mee.runOnballs=false;
		}
		if(cols.gameObject.name == "ramp"){
			SmoothFollowCs.mee.runOnGround = false;
			SmoothFollowCs.mee.runOnballs = false;
			playerY = myplayer.transform.position.y;
		}
		if(cols.gameObject.name == "ramp2"){
			SmoothFollowCs.mee.runOnGround = false;
			SmoothFollowCs.mee.runOnballs = true;
			playerY = myplayer.transform.position.y;
		}
	}
	IEnumerator getCameraDown(){
		yield return new WaitForSeconds(1.5f);
		SmoothFollowCs.mee.runOnGround=true;
	}
	IEnumerator removeBooster(){
		yield return new WaitForSeconds(10);
		// The later assignment overwrites this one, so speed ends as currentPlayerSpeed;
		// changeCamAngle then sets the ground camera flag 1 s later.
		PlayerVelocity = tempBoosterSpeed;
		boosterEnabled = false;
		rigidbody.useGravity = true;
		anim.SetBool("Fly",false);
		
		PlayerVelocity = currentPlayerSpeed;
		
		StartCoroutine(changeCamAngle("cam1"));
		
	}
	IEnumerator changeCamAngle(string str){
		yield return new WaitForSeconds(1);
		if(str == "cam1"){
			SmoothFollowCs.mee.runOnGround=true;
		}else if(str == "cam2"){
			SmoothFollowCs.mee.runOnGround=false;
		}
	}

}
