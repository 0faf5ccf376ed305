/*
 * Flip-book sprite animation: while isUpdate is set, each frame shows the sprite at
 * floor(Time.time * fps) mod array length. Example: fps 30, 8 sprites and 1.1 s give 33 mod 8 = 1.
 */
using UnityEngine;

public class TextureAnimation : MonoBehaviour {
    public float fps = 30.0f ;
    public Sprite[] PlayerTexture ;
    public float  gifNum= 0 ;
    public bool isUpdate = false ;
	
    void Update () {
	
	    if (isUpdate==true)
	    {
		    gifNum = Time.time * fps;
		    gifNum = gifNum % PlayerTexture.Length ;
		    GetComponent<SpriteRenderer>().sprite = PlayerTexture[ (int)gifNum ] ;
	    }
    }

    public void StartAnimation()
    {
        isUpdate = true ;
    }

    public void EndAnimation()
    {
        isUpdate = false;
    }

}
