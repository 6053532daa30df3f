/*
 * Stores two public flags, LeftWall and RightWall, both false by default.
 */
using UnityEngine;

[System.Serializable]
public class ExtraCollision : MonoBehaviour
{

    public bool LeftWall = false;
    public bool RightWall = false;
}
