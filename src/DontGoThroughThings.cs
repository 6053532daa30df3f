using System;
using UnityEngine;



/// <summary>
/// Empty component; Start and Update do nothing.
/// </summary>
[System.Serializable]
public class DontGoThroughThings : MonoBehaviour
{
   
    public void Start()
    {

    }


    // Update is called once per frame
    public void Update()
    {
        
    }

    
}
