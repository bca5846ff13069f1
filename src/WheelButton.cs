using UnityEngine;

/// <summary>
/// Scales a carousel button by its distance from the nearest 720-unit slot.
/// </summary>
public class WheelButton : MonoBehaviour
{

	void Start ()
	{
        UIDragScrollView scrollView = transform.GetComponent<UIDragScrollView>();
	}
	
	void Update ()
	{
        // The modulo keeps the same sign as the position, so Abs gives 0 to 720; the distance to the
        // nearest slot is the smaller of that and what is left to 720.
        float x = Mathf.Abs(transform.localPosition.x % 720f);
        x = Mathf.Min(x, 720f - x);
        // At x=0 the scale is 1.0. At x=15 it is 0.9. At 30 or more it stays 0.8.
        float nearness = Mathf.InverseLerp(30f, 0, Mathf.Min(x, 30f));
        transform.localScale = new Vector3(0.8f + nearness * 0.2f, 0.8f + nearness * 0.2f, 1);

    }
}
