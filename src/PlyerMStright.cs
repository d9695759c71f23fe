/*
 * Drives the local runner on a three-lane track. Each Update, while StopRun is false, it turns one
 * swipe per press into a lane change, jump or roll, sends that move to peers as a one-byte packet,
 * eases the model toward its lane and pushes the body forward at PlayerVelocity. In multiplayer a
 * ready handshake runs once, two seconds after Start, and position and lane go out as a "sync_"
 * message every two seconds. Triggers and collisions handle coins, power-ups, respawn points and
 * Fall, which loads TryAgain in single player or respawns through Restart2 in multiplayer.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlyerMStright : BasePlayerForMulti
{
    public GameObject Coineffect;
    private int tapDistance;
    private float force = 1000f;
    public float speed = 1f;
    public AudioClip fallClip;
    public AudioClip coinClip;
    public AudioClip jumpClip;
    public AudioClip runClip;
    public AudioClip slideClip;
    public AudioClip loopcoinClip;
    public AudioClip magnetClip;
    public static bool gototry = false;

    /// <summary>
    /// Holds the x of each of the three lanes, read at indexes 0 to 2 in Start, so it needs at
    /// least three entries.
    /// </summary>
    public float[] myPlayerPos;

    GameObject testCoin;
    public GameObject playerArrow;

    // Set in inspector
    public Transform center;

    // Public state
    public static PlyerMStright playerStraight = null;
    private int turnRight, turnLeft;

    public GameObject L;
    public GameObject R;

    /// <summary>
    /// Recomputed every running frame by a downward ray; turns, jumps, rolls and the camera's
    /// height hold all read it.
    /// </summary>
    public bool isGround = false;
    Ray ray;
    LoopTrackCs lt;

    [HideInInspector]
    public float PlayerVelocity;

    bool feltDown = false;
    public ParticleEmitter waterPartcls;

    float dragX = 0;
    float dragY = 0;
    float absDragX;
    float absDragY;

    /// <summary>
    /// Allows one gesture per press: it is set on press and on release, and cleared as soon as a
    /// swipe has produced a move, so a long drag fires only once.
    /// </summary>
    private bool canPlayerMove = false;

    private Vector3 axis = Vector3.up;
    public float rotationSpeed = 10f;
    private float minimumDrag = 20f;

    private float currentTime = 0;
    /// <summary>
    /// Time of the last "sync_" broadcast; the next one goes out once two seconds have passed.
    /// </summary>
    private float syncTime = 0;

    private bool addedEvent = false;

    private byte[] readyPacket = new byte[1];

    private bool once = false;

    float settledowntime = 0;
    public bool iwonmatch = false;
    private bool flagSent = false;
    Vector3 tempPoss;

    Vector3 fallPos;

    /// <summary>
    /// Last gesture code: 1 left, 2 right, 3 jump, 4 roll, matching the character sent in
    /// movePacket.
    /// </summary>
    public static float inputNumber = 0;

    byte[] movePacket = new byte[1];

    public static bool runningfirst;

    private bool activeInput = false;
    private Vector2 currentPos;

    private bool InAir = false;

    private float tempBoosterSpeed;

    public static bool boosterEnabled = false;

    /// <summary>
    /// Captured in OnTriggerEnter from a "startPoint" trigger: playerRestore from the body,
    /// playerRestore2 from the model, and restoreIndex from the trigger's x.
    /// </summary>
    Vector3 playerRestore;
    Vector3 playerRestore2;
    int restoreIndex;

    /// <summary>
    /// While true, coin pickups stay silent; stoploopsound clears it after 0.2 seconds.
    /// </summary>
    private bool playlooptrack = false;

    float spee = 1f;

    private int winCheckOnce = 0;

    public static bool magnetEnabled = false;


    public float playerY;

    private float currentCoinsYPos = 0;

    private float currentPlayerSpeed = 0;
    public bool shieldOn = false;
    public bool coinDoubleEnabled = false;

    /// <summary>
    /// When false, Update leaves the model's x where it is instead of easing it toward its lane.
    /// </summary>
    bool moveIt = true;

    /// <summary>
    /// Empty means no flag is announced; otherwise the code is sent to peers as "flag_" plus the
    /// code.
    /// </summary>
    public static string countryCODE = string.Empty;

    void Start()
    {
        // Lane 1 is the middle entry of the three-entry positionArray built below.
        currentIndex = 1;
        if (!MenuPage.isSinglePlayer) {
            PlayerVelocity = LoopTrackCs.looptrackCs.characterSpeed;
        }
        else {
            PlayerVelocity = 70f;
        }
        // Multiplayer starts stopped so nothing moves before the ready handshake;
        // SmoothFollowCs.Start clears StopRun when playerStraight is already set.
        if (!MenuPage.isSinglePlayer) {
            StopRun = true;
        }
        // Each lane keeps the model's current y and z and takes only its x from myPlayerPos, so
        // lane moves are purely sideways.
        positionArray = new Vector3[] { new Vector3(myPlayerPos[0], myplayer.transform.position.y, myplayer.transform.position.z), new Vector3(myPlayerPos[1], myplayer.transform.position.y, myplayer.transform.position.z), new Vector3(myPlayerPos[2], myplayer.transform.position.y, myplayer.transform.position.z) };
        playerStraight = this;
        tapDistance = Screen.width / 20;

        // Integer division: on a 1080-pixel-wide screen a drag must exceed 36 pixels before it
        // counts as a swipe.
        minimumDrag = Screen.width/30;

        waterPartcls = LoopTrackCs.looptrackCs.waterDrops;

        feltDown = false;

        testCoin = GameObject.FindGameObjectWithTag("Coin");
        if (MenuPage.isSinglePlayer){
            playerArrow.SetActive(false);
        }
        print("balamu my game mode is " + MenuPage.isSinglePlayer);
        // Setting Playing here lets the sync messages, the respawn in Fall and the camera's follow
        // branch run.
        MironoMultiManager.MyGameState = MironoMultiManager.GameState.Playing;
        settledowntime = Time.time;
        mee = this;
        myttpic.SetActive(false);
        magnetEnabled = false;


        // The flag overlay is a GUITexture placed in viewport units near the top-left corner;
        // loadMyFlag rebuilds it the same way when it is missing.
        flag = new GameObject();
        flag.AddComponent<GUITexture>();
        flag.name = "FLAG TEX Player";
        flag.transform.position = new Vector3(0.083f, 0.82f, 0);
        flag.transform.localScale = new Vector3(0.1f, 0.06f, 0);
        flag.guiTexture.texture = myFlag;

    }

    /// <summary>
    /// Runs the base load first, then shows myFlag on the overlay, recreating the overlay object
    /// when it is null.
    /// </summary>
    public override void loadMyFlag(string countryCode)
    {
        Debug.Log("Balutm override loading Flag" + countryCode);

        base.loadMyFlag(countryCode);
        if (flag == null)
        {
            flag = new GameObject();
            flag.AddComponent<GUITexture>();
            flag.name = "FLAG TEX Player";
            flag.transform.position = new Vector3(0.083f, 0.82f, 0);
            flag.transform.localScale = new Vector3(0.1f, 0.06f, 0);
        }

        flag.guiTexture.texture = myFlag;
    }

    void Update()
    {


        // Runs on the first frame only; in multiplayer it starts the idle animation while the
        // runner waits.
        if (!once)
        {
            if (!MenuPage.isSinglePlayer)
            {
                idleAnimation();
            }
            once = true;
        }

        // Runs once, two seconds after Start, in multiplayer only: it marks this participant
        // ready, announces its flag, starts the countdown if everyone is ready, and sends the 'Z'
        // packet to peers.
        if (!addedEvent && Time.time > (settledowntime + 2) && !MenuPage.isSinglePlayer)
        {

            addedEvent = true;

            readyPacket[0] = Convert.ToByte('Z');
            MironoMultiManager.mee.readyStatusDict[GPGMultiplayer.getCurrentPlayerParticipantId()] = true;
            if (countryCODE != string.Empty)
            {
                MironoMultiManager.mee.tellToAll("flag_" + countryCODE);
                loadMyFlag(countryCODE);
            }



            // The local check runs before the 'Z' packet goes out, so if every peer is already
            // marked ready, this player starts its countdown without waiting for a reply.
            if (MironoMultiManager.mee.checkIsAllReady())
            {
                MironoMultiManager.mee.gameReady = true;
                Debug.Log("balatm wow all are ready..");
                PopupManager.mee.run123AnimNowFun();
                PopupManager.mee.synicingplayerPop.SetActive(false);
                PopupManager.mee.blurBoard.SetActive(false);
                if (countryCODE != string.Empty)
                {
                    MironoMultiManager.mee.tellToAll("flag_" + countryCODE);
                    loadMyFlag(countryCODE);
                }

            }

            GPGMultiplayer.sendReliableRealtimeMessageToAll(readyPacket);

            Debug.Log("balatm itold to all iam readyingame");




        }

        if (StopRun == false)
		{
            // Sends the flag once per object, on the first running frame that has a code set.
            if (countryCODE != string.Empty && flagSent == false)
            {
                flagSent = true;
                MironoMultiManager.mee.tellToAll("flag_" + countryCODE);

            }

            // Every two seconds while Playing, peers get the body's position and lane as "sync_" +
            // "(x, y, z)" + "_" + lane.
            if (!MenuPage.isSinglePlayer && Time.time > (syncTime + 2) && MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing )
            {

                syncTime = Time.time;


                MironoMultiManager.mee.tellToAll("sync_" + transform.position.ToString() + "_" + currentIndex);



            }

            // Eases only the model's x toward the lane's x at 5 × Time.deltaTime, so at 60 fps a
            // 3-unit gap shrinks by 0.25 in the first frame.
            if(moveIt)
            myplayer.transform.position = Vector3.Lerp(myplayer.transform.position, new Vector3(positionArray[currentIndex].x, myplayer.transform.position.y, myplayer.transform.position.z), 5 * Time.deltaTime);
            if(Input.GetMouseButtonDown(0))
            {
                canPlayerMove = true;                

                currentPos = Input.mousePosition;

            }

            if(Input.GetMouseButton(0))
            {
                 
                // Drag is measured from the press point and not from the last frame, so a slow
                // swipe still counts once it passes minimumDrag.
                dragX = Input.mousePosition.x - currentPos.x;
                dragY = Input.mousePosition.y - currentPos.y;

                if(dragX<0)
                {
                    absDragX = -1 * dragX;
                }else{
                    absDragX = dragX;
                }

                if(dragY<0)
                {
                    absDragY = -1 * dragY;
                }else{
                    absDragY = dragY;
                }

                if(canPlayerMove)
                {
                    // The larger axis wins, so a drag of (-50, 30) with minimumDrag 36 is a left
                    // turn; a tie goes to the vertical test.
                    if(absDragX > absDragY)
                    {
                        if(absDragX > minimumDrag)
                        {
                            if(dragX < 0)
                            {
                                inputNumber = 1;
                                movePacket[0] = Convert.ToByte('1');
                                // Each move is sent before it is applied locally, as one reliable
                                // byte from '1' to '4' that matches inputNumber.
                                GPGMultiplayer.sendReliableRealtimeMessageToAll(movePacket);
                                LeftTurn();
                                canPlayerMove = false;
                            }else{
                                canPlayerMove = false;
                                inputNumber = 2;
                                movePacket[0] = Convert.ToByte('2');
                                GPGMultiplayer.sendReliableRealtimeMessageToAll(movePacket);
                                RightTurn();
                            }
                        }
                    }else if(absDragY > minimumDrag){
                    
                        // Screen y grows upward, so a downward drag is negative and triggers a
                        // roll.
                        if(dragY < 0)
                        {
                            inputNumber = 4;
                            movePacket[0] = Convert.ToByte('4');
                            GPGMultiplayer.sendReliableRealtimeMessageToAll(movePacket);
                            Roll();
                            canPlayerMove = false;
                        }else{
                            inputNumber = 3;
                            movePacket[0] = Convert.ToByte('3');
                            GPGMultiplayer.sendReliableRealtimeMessageToAll(movePacket);
                            Jump();
                            canPlayerMove = false;
                        }
                    }
                    
                }


            }

            if(Input.GetMouseButtonUp(0))
            {
                canPlayerMove = true;
            }

            // Cleared each frame, so isGround is true only while the 4-unit ray below the model
            // hits a collider tagged Ground.
            isGround = false;

            RaycastHit hit;

            if (Physics.Raycast(myplayer.transform.position, -transform.up, out hit, 4))
            {
                Debug.DrawRay(myplayer.transform.position, -transform.up, Color.red);

                if(hit.collider.tag == "Ground" )
                {
                    
                    isGround = true;

                }

            }

            if (isGround == false)
            {
                // Falling below y = -4 while not grounded counts as a fall, once until Restart2
                // clears feltDown.
                if (transform.position.y < -4f && !feltDown)
                {
                    StartCoroutine(FallDown());
                    // The splash is placed 2 below the runner's model.
                    fallPos = myplayer.transform.position + new Vector3(0, -2, 0);
                    waterPartcls.transform.position = fallPos;
                    waterPartcls.emit = true;
                    feltDown = true;

                }

               

            }

            // Forward speed is set, not added, every running frame. The x component is zeroed
            // because lane moves shift the model instead, and y is kept so gravity, jumps and
            // falls still act.
            GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, PlayerVelocity);

        }

    }

    /// <summary>
    /// Lets the splash started in Update emit for 0.1 seconds, then stops it, plays the fall sound
    /// and runs Fall.
    /// </summary>
    IEnumerator FallDown()
    {
        yield return new WaitForSeconds(0.1f);
        audio.clip = fallClip;
        audio.Play();
        waterPartcls.emit = false;
        Fall();

    }

    /// <summary>
    /// Moves one lane right and clamps the index to 0..2, so from lane 2 the index goes to 3, back
    /// to 2, and the runner stays put. A grounded runner without a shield also gets a small hop,
    /// and comeDown clears the animation after 0.2 seconds.
    /// </summary>
    public override void RightTurn()
    {
        print(isGround + "isGround");
        if (isGround == true  && shieldOn == false)
        {
            rigidbody.AddForce(Vector3.up * 15000);

        }

        currentIndex++;
        if (currentIndex <= 0) {
            currentIndex = 0;
        }

        if(currentIndex >= 2)
        {
            currentIndex = 2;
        }

        anim.SetBool("RightTurn", true);
        StartCoroutine(comeDown(0.2f));
    }

    /// <summary>
    /// Mirror of RightTurn: from lane 0 the index drops to -1 and is reset to 0.
    /// </summary>
    public override void LeftTurn()
    {
        if (isGround == true  && shieldOn == false)
        {
            rigidbody.AddForce(Vector3.up * 15000);

        }

        currentIndex--;
        if (currentIndex <= 0) {
            currentIndex = 0;
        }

        if(currentIndex >= 2)
        {
            currentIndex = 2;
        }


        anim.SetBool("LeftTurn", true);
        StartCoroutine(comeDown(0.2f));
    }

    /// <summary>
    /// Works only from the ground with neither booster nor shield; the Jump animation is skipped
    /// while stopped, and comeDown clears it after 0.6 seconds.
    /// </summary>
    public override void Jump()
    {
        if (isGround == true  && boosterEnabled == false  && shieldOn == false)
        {
            audio.PlayOneShot(jumpClip);
            rigidbody.AddForce(Vector3.up * 32000);
            
            if (StopRun == false)
            {
                anim.SetBool("Jump", true);
            }
           
            StartCoroutine(comeDown(.6f));

        }
    }

    /// <summary>
    /// Disabled while the booster is on. In the air without a shield it forces the body down
    /// instead of rolling. On the ground, or in the air with a shield, it plays Roll for 0.8
    /// seconds, and during that time SlideObstacle triggers do not call Fall.
    /// </summary>
    public override void Roll()
    {
        if (boosterEnabled == false)
        {
            audio.PlayOneShot(slideClip);

            if (isGround == false  && shieldOn == false)
            {
                rigidbody.AddForce(Vector3.down * 30000);

            }
            else
            {
                anim.SetBool("Roll", true);
                StartCoroutine(SlideDown(.8f));

            }

        }
    }

    /// <summary>
    /// Stopping the run ends the movement and sync in Update and switches the camera to its failed
    /// view. The dead pose stays because comeDown leaves the flags alone while StopRun is true.
    /// </summary>
    public void Fall()
    {
        StopRun = true;

        if (GetComponent<Rigidbody>() && anim) {
            GetComponent<Rigidbody>().AddForce(0, 0, -30000);
            anim.SetBool("Dead", true);
            anim.SetBool("Jump", false);
            anim.SetBool("LeftTurn", false);
            anim.SetBool("RightTurn", false);
            anim.SetBool("Roll", false);
            anim.SetBool("Idle", false);
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        }

        if (MenuPage.isSinglePlayer) {
            StartCoroutine(delayforTryAgain());
        }
        else
        {
            // A respawn happens only while the race is Playing; a fall after the finish just
            // leaves the runner stopped.
            if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing)
            {
                Restart2();
            }


        }


    }


    /// <summary>
    /// Gives the dead animation two seconds before loading the TryAgain scene.
    /// </summary>
    IEnumerator delayforTryAgain()
    {

        yield return new WaitForSeconds(2f);
        Application.LoadLevel("TryAgain");

    }


    /// <summary>
    /// Respawn goes to the last "startPoint" trigger touched, with the body at height 1, and the
    /// new position is sent to peers under "sync_" so they can place this runner too.
    /// </summary>
    public void Restart2()
    {
        // Clearing feltDown and StopRun re-arms fall detection and movement, and gravity, which
        // ActivateShield turns off, is switched back on.
        feltDown = false;
        StopRun = false;
        transform.rigidbody.useGravity = true;
        StartCoroutine(comeDown(.1f));
        // The body goes to height 1 whatever its saved y, while the model takes only the saved x
        // so it lands in the saved lane.
        transform.position = new Vector3(playerRestore.x, 1f, playerRestore.z);
        currentIndex = restoreIndex;
        myplayer.transform.position = new Vector3(playerRestore2.x, myplayer.transform.position.y, myplayer.transform.position.z);
        anim.SetBool("Jump", false);
        anim.SetBool("LeftTurn", false);
        anim.SetBool("RightTurn", false);
        anim.SetBool("Roll", false);
        anim.SetBool("Idle", false);
        anim.SetBool("Dead", false);
        MironoMultiManager.mee.tellToAll("sync_" + transform.position.ToString() + "_" + currentIndex);
    }

    IEnumerator SlideDown(float time)
    {
        yield return new WaitForSeconds(time);
        anim.SetBool("Roll", false);

    }

    /// <summary>
    /// After the delay it clears every move flag, Dead included, but only while running, so a Fall
    /// during the wait keeps its pose.
    /// </summary>
    IEnumerator comeDown(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (StopRun == false)
        {
            anim.SetBool("Jump", false);
            anim.SetBool("LeftTurn", false);
            anim.SetBool("RightTurn", false);
            anim.SetBool("Roll", false);
            anim.SetBool("Dead", false);

        }
    }

    IEnumerator stoploopsound()
    {
        yield return new WaitForSeconds(0.2f);
        playlooptrack = false;
    }

    /// <summary>
    /// The checks are separate ifs, not else-ifs, so one collider can match several tag and name
    /// tests in the same call.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Coin")
        {
            if(!MenuPage.isSinglePlayer)
            {
                // Unity still sends trigger messages to a disabled component, so this check keeps
                // a disabled controller from collecting coins in multiplayer; the coin stays
                // active.
                if(gameObject.GetComponent<PlyerMStright>().enabled == false)
                {
                    return;
                }
            }

             
             
            other.gameObject.SetActive(false);

            if (!playlooptrack)
            {
                audio.PlayOneShot(coinClip);
            }

            // A doubled pickup adds 2 and plays the doubler effect; UpdateCoins1 refreshes the
            // display in both cases.
            if (coinDoubleEnabled == false)
            {
                Gui_PlayArea.gui.Coins += 1;
            }
            else
            {
                Gui_PlayArea.gui.Coins += 2;
                Gui_PlayArea.gui.SendMessage("coinDoublerEffect");
            }
            Gui_PlayArea.gui.UpdateCoins1();


        }

        if (other.tag == "Obstacle" && boosterEnabled == false)
        {


            Fall();


        }



        if (other.tag == "TheEnd" && MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing)
        {
            finishGameNew();
            MironoMultiManager.mee.FinishRace();
            

            print("mirono Hits with end tag" + transform.name);
        }



        // The magnet lasts 10 seconds through magnetDelay. A second pickup starts another timer,
        // and the first timer to finish turns the magnet off.
        if (other.tag == "Magnet")
        {
            audio.PlayOneShot(magnetClip);

            magnetEnabled = true;
            StartCoroutine(magnetDelay());
        }

        if (other.name == "Shield")
        {
            ActivateShield();

        }

        if (other.name == "CoinDoubler")
        {
            audio.PlayOneShot(magnetClip);
            ActivateCoinDouble();

        }

        if (other.gameObject.name == "camNormalTrigger")
        {
            StartCoroutine(getCameraDown());
        }

        // Keys are written straight to PlayerPrefs, so they persist beyond the race.
        if (other.tag == "Key")
        {

            PlayerPrefs.SetInt(GameEnums.Keys, PlayerPrefs.GetInt(GameEnums.Keys) + 1);
        }

        if (other.tag == "Ramp")
        {
            SmoothFollowCs.mee.runOnGround = false;
            playerY = myplayer.transform.position.y;
        }

        // Sliding under passes safely: Fall happens only when neither the booster nor the Roll
        // animation is active.
        if (other.tag == "SlideObstacle" && boosterEnabled == false && anim.GetBool("Roll") == false)
        {

            Fall();
             
        }

        // The lane comes from the trigger's x: above 5 is lane 2, between -5 and 5 is lane 1, and
        // below -5 is lane 0. For example, x = 8 gives lane 2, while exactly 5 or -5 keeps the
        // previous lane.
        if(other.tag == "startPoint")
        {
            playerRestore = transform.position;
            playerRestore2 = myplayer.transform.position;
            if(other.transform.position.x > 5)
            {
                restoreIndex = 2;
            }else if(other.transform.position.x < 5 && other.transform.position.x > -5)
            {
                restoreIndex = 1;

            }else if(other.transform.position.x < -5)
            {
                restoreIndex = 0;
            }

        }

    }


    void StoreWins()
    {
    }

    IEnumerator magnetDelay()
    {

        yield return new WaitForSeconds(10f);
        magnetEnabled = false;
        SmoothFollowCs.mee.magnetIcon.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Sets the camera mode by the name of the surface touched: water roads give ground mode,
    /// "ramp" gives neither mode and "ramp2" gives balls mode. A "Box005" hit is fatal unless the
    /// booster is on.
    /// </summary>
    void OnCollisionEnter(Collision cols)
    {

        if (cols.gameObject.name == "Box005" && boosterEnabled == false)
        {

            audio.clip = fallClip;
            audio.Play();
            Fall();


        }

        if (cols.gameObject.name == "waterroad" || cols.gameObject.name == "waterroad_small" || cols.gameObject.name == "waterroad_wood" || cols.gameObject.name == "waterroad4")
        {
            SmoothFollowCs.mee.runOnGround = true;
            SmoothFollowCs.mee.runOnballs = false;
        }

        if (cols.gameObject.name == "ramp")
        {
            SmoothFollowCs.mee.runOnGround = false;
            SmoothFollowCs.mee.runOnballs = false;
            playerY = myplayer.transform.position.y;
        }

        if (cols.gameObject.name == "ramp2")
        {
            SmoothFollowCs.mee.runOnGround = false;
            SmoothFollowCs.mee.runOnballs = true;
            playerY = myplayer.transform.position.y;
        }
    }


    IEnumerator getCameraDown()
    {
        yield return new WaitForSeconds(1.5f);
        SmoothFollowCs.mee.runOnGround = true;
    }

    /// <summary>
    /// After 10 seconds it turns gravity back on and ends the Fly animation, and a second later,
    /// through changeCamAngle, restores the camera's ground mode. PlayerVelocity ends as
    /// currentPlayerSpeed because that is assigned last.
    /// </summary>
    IEnumerator removeBooster()
    {

        yield return new WaitForSeconds(10f);
        PlayerVelocity = tempBoosterSpeed;
        boosterEnabled = false;
        transform.rigidbody.useGravity = true;
        anim.SetBool("Fly", false);
        PlayerVelocity = currentPlayerSpeed;
        StartCoroutine(changeCamAngle("cam1"));


    }

    /// <summary>
    /// Any string other than "cam1" or "cam2" changes nothing.
    /// </summary>
    IEnumerator changeCamAngle(string str)
    {
        yield return new WaitForSeconds(1f);
        if (str == "cam1")
        {
            SmoothFollowCs.mee.runOnGround = true;
        }
        else if (str == "cam2")
        {
            SmoothFollowCs.mee.runOnGround = false;
        }
    }

    /// <summary>
    /// Disables the model's collider and the body's gravity for Gui_PlayArea.ShieldTimeNeed
    /// seconds. While shieldOn is set, turns do not hop, jumps are ignored and airborne rolls do
    /// not force the body down.
    /// </summary>
    void ActivateShield()
    {
        myplayer.collider.enabled = false;
        shieldOn = true;

        GetComponent<Rigidbody>().useGravity = false;

        Gui_PlayArea.gui.shieldEffect.SetActive(true);

        Invoke("DeActivateShield", Gui_PlayArea.ShieldTimeNeed);
    }

    void DeActivateShield()
    {
        myplayer.collider.enabled = true;
        shieldOn = false;

        GetComponent<Rigidbody>().useGravity = true;

        Gui_PlayArea.gui.shieldEffect.SetActive(false);

    }

    /// <summary>
    /// Uses the shield's effect object and duration; DeActivateCoinDouble hides that object when it
    /// runs.
    /// </summary>
    void ActivateCoinDouble()
    {
        Gui_PlayArea.gui.SendMessage("CoinDoublerTimer");
        coinDoubleEnabled = true;
        if(Gui_PlayArea.gui.shieldEffect)
        {
        Gui_PlayArea.gui.shieldEffect.SetActive(true);
        }

        Invoke("DeActivateCoinDouble", Gui_PlayArea.ShieldTimeNeed);


    }

    void DeActivateCoinDouble()
    {
        coinDoubleEnabled = false;
        Gui_PlayArea.gui.shieldEffect.SetActive(false);

    }

  


}
