/*
 * Keeps a strip of floor pieces, taken from a fixed pool, extended under the player as they move
 * along x. FixedUpdate turns touch buttons or the horizontal axis into a latched Left or Right
 * direction. When the player comes near the outermost piece on that side, FixedUpdate calls
 * GrabHexi. GrabHexi refreshes the outermost pieces through CalcMinMax, then starts MoveOut on the
 * opposite edge piece and MoveIn on a free pool piece one Increments step past the near edge.
 * Start runs CalcMinMax once so that minHexi and maxHexi are set before FixedUpdate reads them.
 */
using UnityEngine;

[System.Serializable]
public class FloatingCubeManager : MonoBehaviour
{
	public Transform Player;
	public Transform[] HexisPool;
	
	public float PlayerPosX;
	public float LastPos;
	public float Increments;
	
	public VCButtonNgui VCRightButton;
	public VCButtonNgui VCLeftButton;
	
		public int i;
		public int j;
		public int k;
	
	public bool Left;
	public bool Right;
	
	public float max;
	public float min;
	
	public Transform UseMe;
	
	public bool grabbing;
	
	public float MoveSpeed;
	
	public Transform minHexi;
	public Transform maxHexi;
	
	public bool[] InUse; 
	
	public float MoveInPosition;
	
	public virtual new void Start()
	{
		Player = GameObject.FindGameObjectWithTag("Player").transform;
		
		// Touch buttons are looked up only on Android and iOS. Elsewhere VCLeftButton stays null
		// unless it is set in the Inspector, and that null sends FixedUpdate to the horizontal
		// axis.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			VCRightButton = (VCButtonNgui)GameObject.Find("btn_right").transform.GetComponent(typeof(VCButtonNgui));
			VCLeftButton = (VCButtonNgui)GameObject.Find("btn_left").transform.GetComponent(typeof(VCButtonNgui));
		}
		
		CalcMinMax();
	}
	
	public virtual new void FixedUpdate()
	{
		if (VCLeftButton != null)
		{
			// The direction latches: when no button is pressed or the axis is zero, Left and Right
			// keep their last values.
			if(VCLeftButton.Pressed)
			{
				Left = true;
				Right = false;
			}else if (VCRightButton.Pressed)
			{
				Right = true;
				Left = false;
			}
		} else
		{
			if(Input.GetAxis("Horizontal") > 0)
			{
				Right = true;
				Left = false;
			}
			
			if(Input.GetAxis("Horizontal") < 0)
			{
				Right = false;
				Left = true;
			}
		}
		  
		
		// For example, with maxHexi at x = 10, any player x above 8.25 triggers a grab. The left
		// side mirrors this with a margin of 1.75 inside minHexi.
		if(Right)		
		if (Player.position.x > maxHexi.position.x - 1.75f)   //If there is an empty space, bring in a new cube. 
		{
				GrabHexi();
		}
		
		if(Left)
		if (Player.position.x < minHexi.position.x + 1.75f)
		{
			GrabHexi();
		} 
	}
	
	public virtual new void CalcMinMax()
	{
		// Both bounds start at the player's x, so a piece is taken only if it lies beyond the
		// player on that side. Otherwise minHexi or maxHexi keeps its previous reference. Pieces
		// that are still Moving are skipped.
		min = Player.position.x;
		max = Player.position.x;
		
				j = 0;
				for (; j < HexisPool.Length; j++)
				{
					if(((MovingHexiFloor)HexisPool[j].GetComponent(typeof(MovingHexiFloor))).InUse && 
					!((MovingHexiFloor)HexisPool[j].GetComponent(typeof(MovingHexiFloor))).Moving
					)
					{
						if(HexisPool[j].position.x > max)
						{
							max = HexisPool[j].position.x;
							maxHexi = HexisPool[j];
						}
						
						if(HexisPool[j].position.x < min)
						{
							min = HexisPool[j].position.x;
							minHexi =  HexisPool[j];
						}
					} 
				}
	}
	
	public virtual new void GrabHexi()
	{
		// Grabs happen only while the player's x is below 69, and each grab recomputes the edges
		// first.
		if(Player.position.x < 69) 
		{
		 CalcMinMax();
			
			i = 0;
			while (i < HexisPool.Length)
			{
				MovingHexiFloor hityCity = (MovingHexiFloor)HexisPool[i].GetComponent(typeof(MovingHexiFloor));
				
				if (!hityCity.InUse)
				{
					if(Right)
					{
						// A free piece is used only if its Single flag differs from the edge
						// piece's flag. For example, with maxHexi at 10 and Increments of 3.5, the
						// piece moves in at 13.5. The break stops the search after the first
						// match; if no free piece qualifies, nothing moves.
						if(hityCity.Single != ((MovingHexiFloor)maxHexi.GetComponent(typeof(MovingHexiFloor))).Single)
						{
							MoveInPosition = maxHexi.position.x + Increments;
							StartCoroutine(((MovingHexiFloor)minHexi.GetComponent(typeof(MovingHexiFloor))).MoveOut());
							StartCoroutine(hityCity.MoveIn(MoveInPosition));
							break;
						}	
					}else if(Left)
					{
						if(hityCity.Single != ((MovingHexiFloor)minHexi.GetComponent(typeof(MovingHexiFloor))).Single)
						{	
							MoveInPosition = minHexi.position.x - Increments;
							
							StartCoroutine(((MovingHexiFloor)maxHexi.GetComponent(typeof(MovingHexiFloor))).MoveOut());
							StartCoroutine(hityCity.MoveIn(MoveInPosition));
							break;
						}	
					}
		
				}
				i++;
			}
		}
				
	}
	
	public virtual void Main()
	{
	}
}
