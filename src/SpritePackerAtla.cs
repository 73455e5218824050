/*
 * Holds serialized sprite references for the scene in an inspector array.
 */
using UnityEngine;

public class SpritePackerAtla : MonoBehaviour {

    //本场景需要的图或图集
    public Sprite[] Packer;
}
