using UnityEngine;

public class ScaleGameObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr == null)
        {
            Debug.Log("Null sr");
            return;
        }
        
        //reset the scale
        transform.localScale = new Vector3(1, 1, 1);

        //  Find the width and height of our sprite, in world space units at the default scale factor.
        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;

        //Determine how many world space units are represented on the vertical by the orthographic camera
        float worldScreenHeight = Camera.main.orthographicSize * 2;
        //Determine how many world space units are represented on the Horizontal by the orthoghaphic camera.
        //Divide the total world space width from orthographic camera by the (resolution width  / height) ratio.
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        // Calculate the x axix scale we need to fill the full screen width.
        Vector3 xScale = transform.localScale;
        xScale.x = worldScreenWidth / width;
        transform.localScale = xScale;
        Vector3 yScale = transform.localScale;

        // Each axis is scaled on its own, so a sprite of another aspect ratio is distorted to fit
        // the screen.
        yScale.y = worldScreenHeight / height; ;
     
        transform.localScale =yScale;
	}
}
