/*
 * Moves the camera behind the local runner and shows the distance run. While Playing and running,
 * it eases toward a point 5 up and distance behind the model, holds its height while the runner is
 * airborne, and writes a rounded distance into the GUIText. When the runner stops, it saves the
 * best distance, pulls back once and plays the drops effect; after the finish it eases to
 * EndCamPos. The runner sets runOnGround and runOnballs through the static mee.
 */
using UnityEngine;

public class SmoothFollowCs : MonoBehaviour
{

    // The target we are following
    public Transform target;



    public float distance = 14.43f;
    public float height = -4.3f;
    public float damping = 7.0f;
    public bool smoothRotation = true;
    public float rotationDamping = 7.0f;

    public float smooth1 = 6.0f;

    public GUIText _distance;
    public GUIText _distance2;
    PlyerMStright player;


    static public SmoothFollowCs mee = null;
	public GameObject dropsEffect;

	public GameObject magnetIcon;

    int BestDistance;

	bool failed = false;

    public int distanceTraveled;
	public int distanceTraveled2;

	public float startPoint ;
    GameObject gm;

    /// <summary>
    /// Static, so it counts every SmoothFollowCs started in the process, across scene loads; only
    /// the first one measures distance from startPoint.
    /// </summary>
    static int firstPoint = 0;

    public bool runOnGround;
    public bool runOnballs;
    public bool onTop = false;

    public GameObject endParticle;

    Vector3 requiredPos;
    /// <summary>
    /// Latches the height captured at takeoff so the camera stays level through a jump.
    /// </summary>
    bool airHeightHeld = false;
    float airHeight;

    public GameObject EndCamPos;
    public Transform[] rankspos;

    void Start()
    {
        if (PlyerMStright.playerStraight)
        {
            PlyerMStright.playerStraight.StopRun = false;
        }

       

        mee = this;

        runOnGround = true;
        if (MenuPage.isSinglePlayer)
        {
            // Font size scales with screen width: 1080 pixels gives 56 in single player and 51 in
            // multiplayer.
            _distance.fontSize = Screen.width / 19;
        }
        else
        {
            _distance.fontSize = Screen.width / 21;
            _distance2.fontSize = Screen.width / 21;
        }
        startPoint = transform.position.z;
        firstPoint++;

        if( endParticle && endParticle.activeInHierarchy == true)
        {
            endParticle.SetActive(false);
        }

    }

    void Update()
    {
        // The target is looked up from the runner's model, so it is picked up on the first frame
        // the runner exists.
        if (!target)
        {

            if (PlyerMStright.playerStraight)
            {
                target = PlyerMStright.playerStraight.myplayer.transform;
            }

        }

        if (MironoMultiManager.MyGameState  == MironoMultiManager.GameState.Playing )
        {

            if (target != null && PlyerMStright.playerStraight)
            {

                if (PlyerMStright.playerStraight.StopRun == false)
                {

                        Vector3 wantedPosition = target.TransformPoint(0, 5, -distance);
                        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);


                        

                        // A second, faster lerp at 4 × damping sets height and depth. On the
                        // ground it sinks 0.5 below the current y; in the air it holds the takeoff
                        // height. In both cases z aims 4.5 ahead of wantedPosition. With damping 7
                        // at 60 fps, this step covers about 47% of the gap.
                        if(PlyerMStright.playerStraight.isGround == true)
                        {
                            airHeightHeld = false;
                             requiredPos =  Vector3.Lerp(transform.position, new Vector3(transform.position.x, (transform.position.y - 5*.1f), wantedPosition.z - 4.5f), Time.deltaTime * damping * 4);
                        }else{
                            if(airHeightHeld == false)
                            {
                                airHeight = transform.position.y - 5*.1f;
                                airHeightHeld = true;
                            }

                            requiredPos = Vector3.Lerp(transform.position, new Vector3(transform.position.x, airHeight , wantedPosition.z - 4.5f), Time.deltaTime * damping * 4);
                        }
                        

                        transform.position = requiredPos;


                        if (MenuPage.isSinglePlayer)
                        {
                            if (firstPoint == 1)
                            {
                                // For the first camera of the process the distance is startPoint
                                // plus a tenth of the runner's z: startPoint -50 and z 800 give
                                // 30. Later cameras use z / 10 - 40, so z 800 gives 40.
                                distanceTraveled = (Mathf.RoundToInt(startPoint + (PlyerMStright.playerStraight.transform.position.z / 10) ));
								if (!MenuPage.isSinglePlayer && Opponent.opponent) {
		                            distanceTraveled2 = (Mathf.RoundToInt(startPoint + (Opponent.opponent.transform.position.z / 10)));


		                        }
                            }
                            else
                            {
                                distanceTraveled = (Mathf.RoundToInt((PlyerMStright.playerStraight.transform.position.z / 10 - 40)));
								if (!MenuPage.isSinglePlayer && Opponent.opponent) {
		                            distanceTraveled2 = (Mathf.RoundToInt((Opponent.opponent.transform.position.z / 10 - 40)));


		                        }
                            }
                        }
                        else
                        {
                            distanceTraveled = (Mathf.RoundToInt(startPoint + (PlyerMStright.playerStraight.transform.position.z / 10)));
                        }
                        _distance.text = distanceTraveled.ToString();
						if(!MenuPage.isSinglePlayer && _distance2){
														_distance2.text = distanceTraveled2.ToString();
														}

                    dropsEffect.particleSystem.Stop();
                }
                else
                {
                    // The record is saved on any stopped frame where the distance beats it. The
                    // failed flag latches on the first stopped frame, so the pull-back to y 8 and
                    // 10 units back happens at most once, and only in ground mode.
                    distanceFun();
                    if (failed == false)
                    {

                        
                            if(runOnGround == true){
                            	transform.position = new Vector3(transform.position.x, 8, transform.position.z - 10);
                            }

                            failed = true;
                        
                        
                    }

                    if (dropsEffect.particleSystem.isPlaying == false)
                    {
                        dropsEffect.particleSystem.Play();
                    }

                    

                }

            }



        } else if (MironoMultiManager.MyGameState  == MironoMultiManager.GameState.Finished  ||  MironoMultiManager.MyGameState  == MironoMultiManager.GameState.InRankingPage ){

            // After the race, position and rotation ease toward EndCamPos at half damping.
            transform.position = Vector3.Lerp(transform.position , EndCamPos.transform.position, Time.deltaTime * damping /2 );
            transform.rotation = Quaternion.Slerp(transform.rotation , EndCamPos.transform.rotation, Time.deltaTime * damping /2 );


        }

    }


    void distanceFun()
    {

        if (distanceTraveled > PlayerPrefs.GetInt(GameEnums.Distance))
        {
            PlayerPrefs.SetInt(GameEnums.Distance, distanceTraveled);

        }


    }

    /// <summary>
    /// Turns toward the target, covering smooth1 × Time.deltaTime of the remaining rotation each
    /// call.
    /// </summary>
    void SmoothLookAt()
    {
        Vector3 relativePos = target.position - transform.position;

        Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, smooth1 * Time.deltaTime);
    }

}
