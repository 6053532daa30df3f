/*
 * Moves this object each physics step to the centre of the box that bounds the player and every
 * active transform in myCloneArray. The clones come from the ObjectPool's ClonePool unless
 * manualTargets is set, in which case myCloneArray must be filled in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class CameraTarget : MonoBehaviour
{
		
	public Transform Player;
	public int i;
	public float maxX;
	public float minX;
	public float maxY;
	public float minY;
	public float myX;
	public float myY;
    public Transform[] myCloneArray;
	public Transform myTransform;
    public bool manualTargets = false;


	public void Start ()
	{
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        if (!manualTargets)
            myCloneArray = ((ObjectPoolManager)GameObject.Find("ObjectPool").transform.GetComponent(typeof(ObjectPoolManager))).ClonePool;
        myTransform = transform;
	}

	public void FixedUpdate ()
	{	
		// Centres on the bounds from the previous step and recomputes them only at the end, so the
		// position lags by one FixedUpdate. For example, minX -4 and maxX 10 give x = -4 + 7 = 3.
		float centreX = minX + ((maxX - minX)*0.5f);
		Vector3 position = myTransform.position;
		position.x = centreX;
		myTransform.position = position;
		float centreY = minY + ((maxY - minY)*0.5f);
		position = myTransform.position;
		position.y = centreY;
		myTransform.position = position;
		CalculatePosition();
			
	}
	
	public void CalculatePosition ()
	{
		// The bounds start as the player's point alone, so with no active clones the centre is the
		// player's position.
		maxX = Player.position.x;
		minX = Player.position.x;
		maxY = Player.position.y;
		minY = Player.position.y;
        for (i = 0; (i < myCloneArray.Length); i++)
        {
            // Inactive pooled clones are skipped so they do not stretch the box.
            if (myCloneArray[i].gameObject.activeInHierarchy)
            {
                myX = myCloneArray[i].position.x;
                myY = myCloneArray[i].position.y;
                if (myX > maxX)
                    maxX = myX;
                if (myY < minY)
                    minY = myY;
                if (myX < minX)
                    minX = myX;
                if (myY > maxY)
                    maxY = myY;
            }
        }
		
	}
}
