using System;
using UnityEngine;
using System.Linq;
using UnityScript.Lang;

/// <summary>
/// This is the aiming arrow script. It aims a rigidbody arrow at the mouse cursor, rotates it in the
/// direction., animates and gets physical rotation, positioning and velocity based on trajectory.
/// Oh, i also shoot it, safety shuts it off when air time is no longer necessary.
/// </summary>
[Serializable]
public class GunAiming : MonoBehaviour
{
  /// <summary>
  /// The main character
  /// </summary>
  public GameObject CurrentPlayer;
  /// <summary>
  /// unused mostly, befor trajectory calculations
  /// </summary>
  public Vector3 myDirection;
  /// <summary>
  /// unused
  /// </summary>
  public Vector3 ProjectilePosition;
  /// <summary>
  /// In 2D, the main camera. Used to get screen input and output as world position
  /// </summary>
  public Camera mainCamera;

  /// <summary>
  /// arrowhead
  /// </summary>
  public Transform myTransform;
  /// <summary>
  /// distance from player to the aim point
  /// </summary>
  public float CrossAirs_Distance_From_Player;
  /// <summary>
  /// distance threshold for the aim point
  /// </summary>
  public int maxCrossAirs_Distance;
  /// <summary>
  /// mouse position translated into space
  /// </summary>
  public Vector3 MousePosition;
  /// <summary>
  /// vector from player to mouse
  /// </summary>
  public Vector3 MouseDirection;
  /// <summary>
  /// angle of shot, used for trajectory
  /// </summary>
  public float MouseAngle;
  /// <summary>
  /// mesh line
  /// </summary>
  public LineRenderer myLineRenderer;
  /// <summary>
  /// line segments to calculate for 2D line arc.
  /// </summary>
  public int LineSegments;
  /// <summary>
  /// start of mesh line
  /// </summary>
  public Vector3 LineStart;
  /// <summary>
  /// used for velocity calculations, drag is measured through linearDrag in the rigidbody
  /// </summary>
  public float ProjectileMass;
  /// <summary>
  /// initial velocity of the thrown object
  /// </summary>
  public float InitialVelocity;
  /// <summary>
  /// cap for the initial velocity
  /// </summary>
  public float maxVelocity;
  /// <summary>
  /// gravity for drawing trajectory. Player holds personal rigidbody falling speed
  /// </summary>
  public float Gravity;
  /// <summary>
  /// sin of measured angle relative to direction of shot
  /// </summary>
  public float mySinAngle;
  /// <summary>
  /// cos of measured angle relative to direction of shot
  /// </summary>
  public float myCosAngle;
  /// <summary>
  /// array of vectors used for setting trajectory line points
  /// </summary>
  public Vector3[] LinePositions;
  /// <summary>
  /// this was a true collider, not just raycast. Didn't work on low segments very well.
  /// I used the word collider in place of hit test. It's so much better, but I'm too lazy to rename it.
  /// </summary>
  public GameObject CollisionChecker;
  /// <summary>
  /// Magnitude of raycast
  /// </summary>
  public float RayLength;
  /// <summary>
  /// direction of the current trajectory segment
  /// </summary>
  public Vector3 RayDirection;
  /// <summary>
  /// distance for each line calculation, measuring end of iteration
  /// </summary>
  public float f;
  /// <summary>
  /// for loop for iterations
  /// </summary>
  public float i;
  /// <summary>
  /// for loop for hit tests
  /// </summary>
  public int j;
  /// <summary>
  /// for loop for drawing array
  /// </summary>
  public int k;
  /// <summary>
  /// x end point
  /// </summary>
  public float newX;
  /// <summary>
  /// y end point
  /// </summary>
  public float newY;
  /// <summary>
  /// x start point
  /// </summary>
  public float oldX;
  /// <summary>
  /// y start point
  /// </summary>
  public float oldY;
  /// <summary>
  /// Am i aiming?
  /// </summary>
  public bool Aiming;

  /// <summary>
  /// Always pooled
  /// </summary>
  public GameObject Projectile;
  /// <summary>
  /// ready to aim?
  /// </summary>
  public bool canShoot;
  /// <summary>
  /// plant seeds are one ammo
  /// </summary>
  public int myAmmo;
  /// <summary>
  /// custom touch screen controls script
  /// </summary>
  public VCAnalogJoystickNgui VCAnalog;
  /// <summary>
  /// needed a joystick
  /// </summary>
  public float VCAnalogX;
  /// <summary>
  /// needed a joystick
  /// </summary>
  public float VCAnalogY;
  /// <summary>
  /// Animations script for projecting the end of a shot
  /// </summary>
  public MixingCrossfade MixCrossScript;
  /// <summary>
  /// list of touch controls
  /// </summary>
  public UnityScript.Lang.Array TouchList;
  /// <summary>
  /// index for touch list
  /// </summary>
  public int myTouch;
  /// <summary>
  /// linked random touch to mouse position
  /// </summary>
  public int AimFinger;
  /// <summary>
  /// touch position stored
  /// </summary>
  public Touch TheTouch;
  /// <summary>
  /// unused
  /// </summary>
	public int screenHeight;
  /// <summary>
  /// unused
  /// </summary>
	public float percentTouchable;
  /// <summary>
  /// optimized spawn points for seeds
  /// </summary>
  public ObjectPoolManager ObjectPool;

  /// <summary>
  /// speed set for a fired seed
  /// </summary>
	public float SeedSpeed;
  /// <summary>
  /// reset each time the trajectory is drawn
  /// </summary>
	public int lineLength;
  /// <summary>
  /// powerup test
  /// </summary>
	public bool SloMoShot;
  /// <summary>
  /// Keyboard and mouse setup or touch screen setup
  /// </summary>
	public bool MouseAim;
  /// <summary>
  /// used to control layermask for hit test for line renderer
  /// </summary>
  public LayerMask layerMask;
  /// <summary>
  /// The original seed for aimed shots. Passed to the seed object pool to be assigned.
  /// </summary>
  public PlayerSeeds PlayerSeedScript;
  public bool InstantHatch;
  public NaviAI NaviScript;
  /// <summary>
  /// Menu UI script for HUD notifications
  /// </summary>
  public GUIManager myGUI;

  /// <summary>
  /// The touch list is created here so it exists before Awake or Start run.
  /// </summary>
  public GunAiming() {
    this.TouchList = new UnityScript.Lang.Array ();
  }

  /// <summary>
  /// Obsiouly, Assigning GameObject VARIABLES
  /// </summary>
  public virtual void Start ()
  {
    // Every lookup here is by tag or name: the scene needs a "Player" tagged object with a
    // "FemaleCloneRigify" child, plus objects named "ObjectPool", "Navi" and "DarkGameGUI", or the
    // GetComponent calls throw.
    this.CurrentPlayer = GameObject.FindGameObjectWithTag ("Player");
    this.PlayerSeedScript = (PlayerSeeds)this.CurrentPlayer.GetComponent (typeof(PlayerSeeds));
    this.MixCrossScript = (MixingCrossfade)this.CurrentPlayer.transform.FindChild ("FemaleCloneRigify").GetComponent (typeof(MixingCrossfade));
    this.mainCamera = Camera.main;
    this.myTransform = this.transform;
    this.myLineRenderer = (LineRenderer)this.myTransform.GetComponent (typeof(LineRenderer));
    // LineStart is taken once, at the player's start position, and does not follow the player
    // afterwards.
    this.LineStart = this.CurrentPlayer.transform.position;
    this.ObjectPool = (ObjectPoolManager)GameObject.Find ("ObjectPool").transform.GetComponent (typeof(ObjectPoolManager));
    // Starts ready to aim; canShoot goes false on release and back to true in FireProjectile.
    this.canShoot = true;
    this.NaviScript = (NaviAI) GameObject.Find ("Navi").transform.GetComponent (typeof(NaviAI));
    // iOS and Android use touch aiming; every other platform uses the mouse.
    if ((Application.platform == RuntimePlatform.IPhonePlayer)  || (Application.platform == RuntimePlatform.Android)) {
      this.MouseAim = false;
    } else {
      this.MouseAim = true;
    }
    this.myGUI = (GUIManager) GameObject.Find ("DarkGameGUI").transform.GetComponent (typeof(GUIManager));
  }

  /// <summary>
  /// Controls functions based on keyboard/mouse to touchscreen
  /// </summary>
  public virtual void Update ()
  {
    if (this.MouseAim) {
      this.KeyBoardAndMouseControls ();
    } else {
      // Finds the index of the touch whose fingerId is AimFinger, since indices shift as fingers
      // go down and up; if none matches, myTouch keeps its last value.
      this.k = 0;
      while (this.k < Input.touches.Length) {
        if (Input.touches [this.k].fingerId == this.AimFinger) {
          this.myTouch = this.k;
        }
        this.k += 1;
      }
      this.TouchControls ();
    }
  }

  /// <summary>
  /// Basically the same as all other touchscreen controls, I only translate position so far.
  /// I can recreated the v-stick from js and nets up a dynamic screen square to control a v-stick, but tap the screen where you want to shoot.
  /// </summary>
  public virtual void TouchControls ()
  {
    // With no touches nothing is updated, so a release is only seen in a frame where the ended
    // touch is still reported.
    if (Input.touchCount > 0) {
      if (this.Aiming) {
        // Depth is minus the camera z, the distance to the z = 0 plane when the camera sits on
        // negative z; a camera at z = -10 gives depth 10.
        this.MousePosition = this.mainCamera.ScreenToWorldPoint (new Vector3 (Input.GetTouch (this.myTouch).position.x, Input.GetTouch (this.myTouch).position.y, this.mainCamera.transform.position.z * -1));
      } else {
        return;
      }
      
      this.CrossAirs_Distance_From_Player = Vector3.Distance (this.CurrentPlayer.transform.position, this.MousePosition);
      // Direction is reversed, so the shot goes away from the finger like pulling back a
      // slingshot.
      this.MouseDirection = (this.MousePosition - this.CurrentPlayer.transform.position) * (-1);
      // Vector3.Angle is unsigned, 0 to 180, so the quadrant tests below put the sign back.
      this.MouseAngle = Vector3.Angle (this.MouseDirection, this.CurrentPlayer.transform.forward);
      
      // Quadrant of the touch relative to the player; on an axis the first matching test wins.
      if (this.MousePosition.x <= this.CurrentPlayer.transform.position.x && this.MousePosition.y <= this.CurrentPlayer.transform.position.y) {
        this.mySinAngle = this.MouseAngle;
        this.myCosAngle = this.MouseAngle;
        this.MouseAngle *= -1;
      } else if (this.MousePosition.x <= this.CurrentPlayer.transform.position.x && this.MousePosition.y >= this.CurrentPlayer.transform.position.y) {
        this.mySinAngle = this.MouseAngle;
        this.myCosAngle = this.MouseAngle * -1;
      } else if (this.MousePosition.x >= this.CurrentPlayer.transform.position.x && this.MousePosition.y >= this.CurrentPlayer.transform.position.y) {
        this.mySinAngle = this.MouseAngle;
        this.myCosAngle = this.MouseAngle;
      } else if (this.MousePosition.x >= this.CurrentPlayer.transform.position.x && this.MousePosition.y <= this.CurrentPlayer.transform.position.y) {
        this.mySinAngle = this.MouseAngle * -1;
        this.myCosAngle = this.MouseAngle * -1;
        this.MouseAngle *= -1;
      }
      // Speed grows with drag distance: 4 units gives 12, then it is capped at maxVelocity.
      this.InitialVelocity = this.CrossAirs_Distance_From_Player * 3;
      if (this.InitialVelocity <= this.maxVelocity) {
      } else {
        this.InitialVelocity = this.maxVelocity;
      }
      if (this.canShoot) {
        if (this.Aiming) {
          // Time runs at a fifth of normal speed while the aim is held and is restored on release.
          Time.timeScale = 0.2f;
          this.DrawTrajectory ();
          // Release with ammo hands over to the shooting animation and canShoot stays false until
          // FireProjectile runs; release without ammo only hides the aim.
          if (Input.GetTouch (this.myTouch).phase == TouchPhase.Ended) {
            this.Aiming = false;
            Time.timeScale = 1f;
            if (this.myAmmo > 0) {
              this.myGUI.SendMessage("HideCancelAim",SendMessageOptions.RequireReceiver);
              this.canShoot = false;
              this.MixCrossScript.Shooting = true;
              ((MeshRenderer)this.myTransform.GetComponent (typeof(MeshRenderer))).enabled = false;
              this.Aiming = false;
              this.myLineRenderer.SetVertexCount (0);
            } else {
              ((MeshRenderer)this.myTransform.GetComponent (typeof(MeshRenderer))).enabled = false;
              this.myLineRenderer.SetVertexCount (0);
            }
            return;
          }
        }
        return;
      }
    }
  }

  /// <summary>
  /// Draw the aiming calculations, pretty much the same as in touchscreen controls
  /// </summary>
  public virtual void KeyBoardAndMouseControls ()
  {
    // Same depth rule as touch: the cursor is projected onto the z = 0 plane.
    this.MousePosition = this.mainCamera.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.mainCamera.transform.position.z * -1));
    this.CrossAirs_Distance_From_Player = Vector3.Distance (this.CurrentPlayer.transform.position, this.MousePosition);
    // Unlike touch, the direction is not reversed: the shot goes towards the cursor.
    this.MouseDirection = (this.MousePosition - this.CurrentPlayer.transform.position);
    this.MouseAngle = Vector3.Angle (this.MouseDirection, this.CurrentPlayer.transform.forward);
    if (this.CrossAirs_Distance_From_Player > this.maxCrossAirs_Distance) {
        // Sign rules differ from touch because the direction here is not reversed.
        if (this.MousePosition.x <= this.CurrentPlayer.transform.position.x && this.MousePosition.y <= this.CurrentPlayer.transform.position.y) {
          this.mySinAngle = this.MouseAngle;
          this.myCosAngle = this.MouseAngle;
        } else if (this.MousePosition.x <= this.CurrentPlayer.transform.position.x && this.MousePosition.y >= this.CurrentPlayer.transform.position.y) {
          this.mySinAngle = this.MouseAngle * -1;
          this.myCosAngle = this.MouseAngle;
          this.MouseAngle *= -1;
        } else if (this.MousePosition.x >= this.CurrentPlayer.transform.position.x && this.MousePosition.y >= this.CurrentPlayer.transform.position.y) {
          this.mySinAngle = this.MouseAngle * -1;
          this.myCosAngle = this.MouseAngle * -1;
          this.MouseAngle *= -1;
        } else if (this.MousePosition.x >= this.CurrentPlayer.transform.position.x && this.MousePosition.y <= this.CurrentPlayer.transform.position.y) {
          this.mySinAngle = this.MouseAngle;
          this.myCosAngle = this.MouseAngle * -1;
        }
    } else {
        if (this.MousePosition.x <= this.CurrentPlayer.transform.position.x && this.MousePosition.y <= this.CurrentPlayer.transform.position.y) {
          this.mySinAngle = this.MouseAngle;
          this.myCosAngle = this.MouseAngle;
        } else if (this.MousePosition.x <= this.CurrentPlayer.transform.position.x && this.MousePosition.y >= this.CurrentPlayer.transform.position.y) {
          this.mySinAngle = this.MouseAngle * -1;
          this.myCosAngle = this.MouseAngle;
          this.MouseAngle *= -1;
        } else if (this.MousePosition.x >= this.CurrentPlayer.transform.position.x && this.MousePosition.y >= this.CurrentPlayer.transform.position.y) {
          this.mySinAngle = this.MouseAngle * -1;
          this.myCosAngle = this.MouseAngle * -1;
          this.MouseAngle *= -1;
        } else if (this.MousePosition.x >= this.CurrentPlayer.transform.position.x && this.MousePosition.y <= this.CurrentPlayer.transform.position.y) {
          this.mySinAngle = this.MouseAngle;
          this.myCosAngle = this.MouseAngle * -1;
        }
    }
    // Same rule as touch: three times the cursor distance, capped at maxVelocity.
    this.InitialVelocity = this.CrossAirs_Distance_From_Player * 3;
    if (this.InitialVelocity <= this.maxVelocity) {
      } else {
        this.InitialVelocity = this.maxVelocity;
      }
      if (this.canShoot) {
        if (this.Aiming) {
          Time.timeScale = 0.2f;
          this.DrawTrajectory ();
          // On release of button 0 the time scale returns to 1 whether or not a seed can be
          // thrown.
          if (Input.GetMouseButtonUp(0)) {
            Time.timeScale = 1;
            if (this.myAmmo > 0) {
              this.myGUI.SendMessage("HideCancelAim",SendMessageOptions.RequireReceiver);
              this.canShoot = false;
              this.MixCrossScript.Shooting = true;
              ((MeshRenderer)this.myTransform.GetComponent (typeof(MeshRenderer))).enabled = false;
              this.Aiming = false;
              this.myLineRenderer.SetVertexCount (0);
            } else {
              ((MeshRenderer)this.myTransform.GetComponent (typeof(MeshRenderer))).enabled = false;
              this.Aiming = false;
              this.myLineRenderer.SetVertexCount (0);
            }
          }
        }
      }
    }

  /// <summary>
  /// turns on aiming bool, turns on line renderer
  /// </summary>
  public virtual void Aim ()
  {
    // Starts aiming; does nothing while a shot is pending (canShoot false) and raises the seed
    // alarm on the GUI when out of ammo.
    if (this.canShoot) {
      if (this.myAmmo > 0) {
        this.Aiming = true;
        ((ScaleCrossAirs)this.myTransform.GetComponent (typeof(ScaleCrossAirs))).SendMessage ("ScaleDown");
        ((MeshRenderer)this.myTransform.GetComponent (typeof(MeshRenderer))).enabled = true;
        this.myGUI.SendMessage ("ShowCancelAim");
      } else {
        this.myGUI.SendMessage ("SeedAlarm");
      }
    }
  }

  /// <summary>
  /// takes mouse position, gets points along arc relative to mouse angle and along power caluculations (mph to m/s or something like that) and iterates along segments
  /// comparing each segment to each other to produce a line strip. Also, calls a raycast hittest to clamp hit to object within similar, but smaller segments.
  /// </summary>
  public virtual void DrawTrajectory ()
  {
    // Needs Gravity above zero, LineSegments at least 1 and LinePositions holding at least
    // LineSegments entries.
    this.lineLength = 0;
    this.oldX = this.CurrentPlayer.transform.position.x;
    this.oldY = this.CurrentPlayer.transform.position.y;
    // Horizontal distance at which the arc comes back to world y = 0 from the player's height;
    // Mathf.Deg2Rad converts degrees to radians. Example: speed 10, angle 0, height 5, gravity 10
    // gives 1 * sqrt(100) = 10 units. A negative square root argument, when the arc never climbs
    // back to y = 0, gives NaN.
    float range = this.InitialVelocity * Mathf.Cos (this.MouseAngle * Mathf.Deg2Rad) / this.Gravity * (this.InitialVelocity * Mathf.Sin (this.MouseAngle * Mathf.Deg2Rad) + Mathf.Sqrt (this.InitialVelocity * Mathf.Sin (this.MouseAngle * Mathf.Deg2Rad) * this.InitialVelocity * Mathf.Sin (this.MouseAngle * Mathf.Deg2Rad) + 2 * this.Gravity * this.CurrentPlayer.transform.position.y));
    // Time of flight is range over horizontal speed: 10 / 10 = 1 second in the example; 20
    // segments then give 0.05 seconds each.
    float flightTime = range / (this.InitialVelocity * Mathf.Cos (this.MouseAngle * Mathf.Deg2Rad));
    float timeStep = flightTime * 1 / this.LineSegments;
    this.f = timeStep;
    // Constant horizontal speed and initial vertical speed; height then follows vy*t - g*t*t/2
    // from the player's position.
    float speedX = this.InitialVelocity * Mathf.Cos (this.MouseAngle * Mathf.Deg2Rad);
    float speedY = this.InitialVelocity * Mathf.Sin (this.MouseAngle * Mathf.Deg2Rad);
    // Point count is reset each frame, so a hit found last frame does not shorten this one.
    this.myLineRenderer.SetVertexCount (this.LineSegments);
    this.i = 0;
    while (this.i < this.LineSegments) {
      this.newX = speedX * this.f + this.CurrentPlayer.transform.position.x;
      this.newY = speedY * this.f - 0.5f * this.Gravity * (this.f * this.f) + this.CurrentPlayer.transform.position.y;
      // Each ray runs from the previous point to the new one; the 0.2 extra length lets it catch a
      // collider lying right at the segment end.
      this.RayLength = Vector3.Distance (new Vector3 (this.oldX, this.oldY, 0), new Vector3 (this.newX, this.newY, 0));
      this.RayDirection = (new Vector3 (this.newX, this.newY, 0) - new Vector3 (this.oldX, this.oldY, 0)).normalized;
      // The last segment is never ray tested; it is always drawn.
      if (this.i != this.LineSegments - 1) {
        RaycastHit hit = new RaycastHit();
        // 3D physics raycast in the z = 0 plane, filtered by layerMask.
        if (Physics.Raycast (new Vector3 (this.oldX, this.oldY, 0), this.RayDirection, out hit, this.RayLength + 0.2f, this.layerMask)) {
          // On a hit the line is cut to the points already placed and every remaining slot gets
          // the hit point, so the last entry marks where the arc stops; the inner loop also ends
          // the outer one.
          this.myLineRenderer.SetVertexCount ((int)this.i);
          while (this.i < this.LineSegments) {
            this.LinePositions [(int)this.i] = hit.point;
            this.i += 1;
          }
        } else {
          this.myLineRenderer.SetPosition ((int)this.i, new Vector3 (this.newX, this.newY, 0));
          this.LinePositions [(int)this.i] = new Vector3 (this.newX, this.newY, 0);
          // Time only advances on a miss; the new point becomes the start of the next segment.
          this.f += timeStep;
          this.oldX = this.newX;
          this.oldY = this.newY;
        }
      } else {
        this.myLineRenderer.SetPosition ((int)this.i, new Vector3 (this.newX, this.newY, 0));
        this.LinePositions [(int)this.i] = new Vector3 (this.newX, this.newY, 0);
      }
      this.i += 1;
    }
    // The arrowhead goes to the last entry of LinePositions: the hit point, or the arc end when
    // nothing was hit.
    this.myTransform.position = this.LinePositions [this.LinePositions.Length - 1];
  }

  /// <summary>
  /// sends object pool array a message that it needs an object. 
  /// </summary>
  public virtual System.Collections.IEnumerator FireProjectile ()
  {
    // Out of ammo only prints a message; nothing else changes.
    if (this.myAmmo > 0) {
      this.PlayerSeedScript.HideSeed ();
      this.myAmmo--;
      this.ObjectPool.SendMessage ("GetSeed");
      // The seed receives the direction of the last traced segment.
      this.ObjectPool.JumpPadDirection = this.RayDirection;
      Transform seed = this.ObjectPool.SeedPool [this.ObjectPool.CurrentSeed];
      Transform target = null;
      this.SeedSpeed = 50;
      if (this.SloMoShot) {
        Time.timeScale = 0.1f;
        // The current camera target is kept so it can be put back after the slow motion shot.
        target = ((FollowCam)this.mainCamera.transform.GetComponent (typeof(FollowCam))).target;
        ((FollowCam)this.mainCamera.transform.GetComponent (typeof(FollowCam))).target = seed.transform;
        ((FollowCam)this.mainCamera.transform.GetComponent (typeof(FollowCam))).smoothTime = 0.01f;
        ((CameraEffects)this.mainCamera.transform.GetComponent (typeof(CameraEffects))).SendMessage ("FOVTwitch");
        this.StartCoroutine (((FollowCam)this.mainCamera.transform.GetComponent (typeof(FollowCam))).ZoomTo (-10, 100));
      }
      ((SeedScript)seed.transform.GetComponent (typeof(SeedScript))).SendMessage ("MoveSeed");
      // Ready to aim again once the seed has been sent off.
      this.canShoot = true;
      // Slow motion is one shot only: once the seed has hatched and gone back to the pool, camera
      // settings and time scale are restored and the flag cleared.
      while (this.SloMoShot && seed.gameObject.activeSelf) {
        yield return null;
      }
      if (this.SloMoShot) {
        Time.timeScale = 1;
        ((FollowCam)this.mainCamera.transform.GetComponent (typeof(FollowCam))).smoothTime = 0.35f;
        ((FollowCam)this.mainCamera.transform.GetComponent (typeof(FollowCam))).target = target;
        ((CameraEffects)this.mainCamera.transform.GetComponent (typeof(CameraEffects))).SendMessage ("FOVTwitch");
        this.SloMoShot = false;
      }
      yield break;
    }
    print ("outOfAmmo");
  }

  /// <summary>
  /// draws selected points in line renderer useing draws spheres
  /// </summary>
  public virtual void OnDrawGizmosSelected ()
  {
    // Reads LineSegments entries from LinePositions, so the array must be at least that long even
    // in the editor.
    this.j = 0;
    while (this.j < this.LineSegments) {
      Gizmos.color = Color.yellow;
      Gizmos.DrawSphere (this.LinePositions [this.j], 0.5f);
      this.j++;
    }
    Gizmos.color = Color.blue;
    // The blue ray shows the last segment that was traced.
    Gizmos.DrawRay (new Vector3 (this.oldX, this.oldY, 0), this.RayDirection * this.RayLength);
  }

  /// <summary>
  /// stops aiming from GUI
  /// </summary>
  public virtual void CancelAim ()
  {
    // Cancels aiming from the GUI: restores normal time and hides the arrowhead and line.
    this.Aiming = false;
    Time.timeScale = 1f;
    ((MeshRenderer)this.myTransform.GetComponent (typeof(MeshRenderer))).enabled = false;
    this.myLineRenderer.SetVertexCount (0);
    this.myGUI.SendMessage ("HideCancelAim");
  }
}
