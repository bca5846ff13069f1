/*
 * Scrolls the texture on this object's material along X, Y or both each frame, at xSpeed and
 * ySpeed units per second as uvDirection selects, wrapping the offset back by one whenever it
 * passes ±1.
 */
using UnityEngine;

public class MySky : MonoBehaviour {
    public UVDirection uvDirection;
    public float xSpeed;
    public float ySpeed;

    Material material;

    private float preRealTime;

	// Use this for initialization
	void Start () {
        // Reading renderer.material gives this object its own material instance, so the offset
        // changes below don't touch other objects sharing the asset; Update relies on this field
        // being set here.
        material = renderer.material;
        material.mainTextureOffset = Vector2.zero;
	}
	
    void OnEnable()
    {
        preRealTime = Time.realtimeSinceStartup;
    }


	// Update is called once per frame
	void Update () {
        float deltaTime = Time.deltaTime;
        preRealTime = Time.realtimeSinceStartup;

        switch (uvDirection)
        {
            case UVDirection.X:
                // Only one wrap is applied per frame, which keeps the offset within ±1 while a
                // frame's step stays under 1; for example 0.98 plus 0.5 × 0.2 gives 1.08, stored
                // as 0.08.
                float tmpX = material.mainTextureOffset.x + xSpeed * deltaTime;
                if (tmpX > 1f)
                {
                    tmpX--;
                }
                else if (tmpX < -1f)
                {
                    tmpX++;
                }
                material.mainTextureOffset = new Vector2(tmpX, material.mainTextureOffset.y);
                break;
            case UVDirection.Y:
                float tmpY = material.mainTextureOffset.y + ySpeed * deltaTime;

                if (tmpY > 1f)
                {
                    tmpY--;
                }
                else if (tmpY < -1f)
                {
                    tmpY++;
                }
                material.mainTextureOffset = new Vector2(material.mainTextureOffset.x, tmpY);
                break;
            case UVDirection.XY:
                float tmpXY_x = material.mainTextureOffset.x + xSpeed * deltaTime;
                if (tmpXY_x > 1f)
                {
                    tmpXY_x--;
                }
                else if (tmpXY_x < -1f)
                {
                    tmpXY_x++;
                }
                float tmpXY_y = material.mainTextureOffset.y + ySpeed * deltaTime;

                if (tmpXY_y > 1f)
                {
                    tmpXY_y--;
                }
                else if (tmpXY_y < -1f)
                {
                    tmpXY_y++;
                }
                material.mainTextureOffset = new Vector2(tmpXY_x, tmpXY_y);
                break;

        }
	}
}
