/*
 * Pans the object across world x and z from a mouse drag on desktop or a first-finger drag on
 * mobile, ignoring input left of a screen fraction. Each frame, the selected axes take a raw move
 * and push it into a rolling history of up to frameCounter samples. While the button is held, the
 * raw move is applied directly. Once released, the history's average scaled by a speed figure is
 * applied, so the pan coasts out. The target is clamped to the limits and eased in with
 * SmoothDamp.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Jalvivio/Camera-Control/Smooth Mouse Pan")]
public class SmoothMousePan : MonoBehaviour
{
    /// <summary>
    /// Input is ignored left of this fraction plus TouchIgnoreZoneStart of screen width. For
    /// example, 0.25 and 0.1 on a 1000-pixel screen need x above 350.
    /// </summary>
    public float TouchIgnoreZoneWidth = 0.25f;

    public enum MovementAxes
    {
        MouseXAndY,
        MouseX,
        MouseY,
    }
    /// <summary>
    /// Selects which of three branches Update runs: MouseX moves only x, MouseY only z.
    /// </summary>
    public MovementAxes axes = MovementAxes.MouseXAndY;

    public float mouseSensitivityX = 15f;
    public float mouseSensitivityY = 15f;

    /// <summary>
    /// The X limits clamp world x. The Y limits clamp world z, since vertical input pans along z.
    /// </summary>
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    public float TouchIgnoreZoneStart;

    float moveX;
    float moveY;
    float movAverageX;
    float movAverageY;
    List<float> movArrayX = new List<float>();
    List<float> movArrayY = new List<float>();
    /// <summary>
    /// Maximum length of the rolling history. The oldest samples are dropped once it reaches this
    /// size.
    /// </summary>
    public float frameCounter = 20;
    /// <summary>
    /// Divides scaled touch deltas. Start sets 3 on Android and 15 on iPhone.
    /// </summary>
    float toneDown = 3;
    /// <summary>
    /// Set from the latest touch drag, and multiplies the coasting average by speed/10. Off mobile
    /// nothing changes it from 1, so the average is cut to a tenth.
    /// </summary>
    float speed = 1;

    /// <summary>
    /// SmoothDamp's running velocity, carried between frames so the easing continues smoothly.
    /// </summary>
    Vector3 velocity = Vector3.zero;

    /// <summary>
    /// Touch deltas are normalized to this screen height. For example, on a 1600-pixel-high screen,
    /// a 40-pixel move becomes 20 before toneDown.
    /// </summary>
    float referenceHeight = 800;
    bool mouseButtonPressed;
	private Light SceneLight;
	public bool shouldDimLight;
    void Start()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            toneDown = 3;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            toneDown = 15;
        }

        // Freezes physics rotation on an attached Rigidbody, if there is one.
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
    
    /// <summary>
    /// Clears the held flag so the following frames coast on the history instead of following raw
    /// input.
    /// </summary>
    public void Reset()
    {
        mouseButtonPressed = false;
    }
    
	void Update ()
	{
		// The held flag follows mouse button 0 and decides below between direct following and
		// coasting.
		if (Input.GetMouseButtonDown(0))
		{
			mouseButtonPressed = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			mouseButtonPressed = false;
		}


        if (axes == MovementAxes.MouseXAndY)
        {
            // Averages and raw moves restart at zero each frame; only the history lists carry
            // state across frames.
            movAverageX = 0;
            movAverageY = 0;
            moveX = 0;
            moveY = 0;
            Vector2 delta = new Vector2(0,0);

            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                if ((mouseButtonPressed))
                {									
					// Mouse movement counts only while the pointer is right of the ignore zone.
					if (Input.mousePosition.x > Screen.width*TouchIgnoreZoneWidth + Screen.width*TouchIgnoreZoneStart )  {	
                    // Negation moves the object against the drag direction.
                    moveX = -Input.GetAxis("Mouse X") * mouseSensitivityX;
                    moveY = -Input.GetAxis("Mouse Y") * mouseSensitivityY;
					}
                }
            }
            else
            {
                // Only the first touch counts, and only in frames where it moved.
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
						if (Input.GetTouch(0).position.x > Screen.width*TouchIgnoreZoneWidth + Screen.width*TouchIgnoreZoneStart)
						{
	                        delta = Input.GetTouch(0).deltaPosition;
	                        // For example, 40 pixels on a 1600-pixel screen with toneDown 3 gives
	                        // about 6.7.
	                        delta = delta * (referenceHeight / Screen.height) / toneDown;

							// A zero frame time is replaced by 0.001 s to avoid dividing by zero.
							// For example, a 6.7 delta over 0.016 s gives a speed of about 4.2.
							if(Input.GetTouch(0).deltaTime != 0)
							{
								speed = delta.magnitude / 100 / Input.GetTouch(0).deltaTime;
							}
							else
							{
								speed = delta.magnitude / 100 / 0.001f;
							}
                       
						}
                    }
                }

                // With no qualifying touch, delta stays zero, so a zero sample is still recorded
                // and the history decays.
                moveX = -delta.x;
                moveY = -delta.y;
            }

            // Dropping the oldest sample before adding keeps the history at frameCounter samples;
            // with 20, the 21st frame removes the first.
            if (movArrayX.Count >= frameCounter)
            {
                movArrayX.RemoveAt(0);
            }

            if (movArrayY.Count >= frameCounter)
            {
                movArrayY.RemoveAt(0);
            }


            movArrayX.Add(moveX);
            movArrayY.Add(moveY);

            // On release the pan coasts on the mean of recent moves. While zero samples keep
            // arriving, that mean shrinks to zero within frameCounter frames.
            if (!mouseButtonPressed)
            {
                for (int i = 0; i < movArrayX.Count; i++)
                {
                    movAverageX += movArrayX[i];
                }

                for (int i = 0; i < movArrayY.Count; i++)
                {
                    movAverageY += movArrayY[i];
                }

                // Count is at least one because a sample was just added, so this never divides by
                // zero.
                movAverageX /= movArrayX.Count;
                movAverageY /= movArrayY.Count;

                // For example, a mean of 2 with speed 4.2 gives 0.84 per frame.
                movAverageX = movAverageX * (speed / 10);
                movAverageY = movAverageY * (speed / 10);
            }
            else
            {
                movAverageX = moveX;
                movAverageY = moveY;
            }

            // The target keeps x within minimumX..maximumX and z within minimumY..maximumY; y is
            // left unchanged.
            float setX = Mathf.Clamp(transform.position.x + movAverageX, minimumX, maximumX);
            float setY = transform.position.y;
            float setZ = Mathf.Clamp(transform.position.z + movAverageY, minimumY, maximumY);

            // The 0.02 s smoothing time with no speed cap closes most of the gap within a few
            // frames.
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(setX, setY, setZ), ref velocity, 0.02f, Mathf.Infinity, Time.deltaTime);

        }
        else if (axes == MovementAxes.MouseX)
        {
            // Same flow as the two-axis branch, but only x is sampled, averaged and moved.
            movAverageX = 0;
            moveX = 0;
            Vector2 delta = new Vector2(0, 0);

            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                if (mouseButtonPressed)
                {
					if (Input.mousePosition.x > Screen.width*TouchIgnoreZoneWidth + Screen.width*TouchIgnoreZoneStart )  {	
                    moveX = -Input.GetAxis("Mouse X") * mouseSensitivityX;
					}
				}
            }
            else
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
						if (Input.GetTouch(0).position.x > Screen.width*TouchIgnoreZoneWidth + Screen.width*TouchIgnoreZoneStart)
						{
	                        delta = Input.GetTouch(0).deltaPosition;
	                        delta = delta * (referenceHeight / Screen.height) / toneDown;
	                        if(Input.GetTouch(0).deltaTime != 0)
	                        {
	                            speed = delta.magnitude / 100 / Input.GetTouch(0).deltaTime;
	                        }
	                        else
	                        {
	                            speed = delta.magnitude / 100 / 0.001f;
	                        }
						}
                    }
                }
                moveX = -delta.x;
            }

            if (movArrayX.Count >= frameCounter)
            {
                movArrayX.RemoveAt(0);
            }

            movArrayX.Add(moveX);

            if (!mouseButtonPressed)
            {
                for (int i = 0; i < movArrayX.Count; i++)
                {
                    movAverageX += movArrayX[i];
                }

                movAverageX /= movArrayX.Count;

                movAverageX = movAverageX * (speed / 10);
            }
            else
            {
                movAverageX = moveX;
            }
            // Only x is clamped here; y and z stay where they are.
            float setX = Mathf.Clamp(transform.position.x + movAverageX, minimumX, maximumX);
            float setY = transform.position.y;
            float setZ = transform.position.z;

            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(setX, setY, setZ),ref velocity, 0.02f, Mathf.Infinity, Time.deltaTime);
        }
        else
        {
            // Same flow again, with vertical input driving world z as in the two-axis branch.
            movAverageY = 0;
            moveY = 0;

            Vector2 delta = new Vector2(0, 0);
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                if (mouseButtonPressed)
                {
					if (Input.mousePosition.x > Screen.width*TouchIgnoreZoneWidth + Screen.width*TouchIgnoreZoneStart )  {	
                    moveY = -Input.GetAxis("Mouse Y") * mouseSensitivityY;
					}
                }
            }
            else
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
						if (Input.GetTouch(0).position.x > Screen.width*TouchIgnoreZoneWidth + Screen.width*TouchIgnoreZoneStart)
						{
	                        delta = Input.GetTouch(0).deltaPosition;
	                        delta = delta * (referenceHeight / Screen.height) / toneDown;
	                        if(Input.GetTouch(0).deltaTime != 0)
	                        {
	                            speed = delta.magnitude / 100 / Input.GetTouch(0).deltaTime;
	                        }
	                        else
	                        {
	                            speed = delta.magnitude / 100 / 0.001f;
	                        }
						}
                       
                    }
                }
                moveY = -delta.y;
            }

            if (movArrayY.Count >= frameCounter)
            {
                movArrayY.RemoveAt(0);
            }


            movArrayY.Add(moveY);

            if (!mouseButtonPressed)
            {
                for (int i = 0; i < movArrayY.Count; i++)
                {
                    movAverageY += movArrayY[i];
                }
                movAverageY /= movArrayY.Count;

                // The shared speed factor also scales this axis, so the last touch drag sets how
                // far the coasting carries.
                movAverageY = movAverageY * (speed / 10);
            }
            else
            {
                movAverageY = moveY;
            }


            float setX = transform.position.x;            
            float setY = transform.position.y;
            // Clamped with the Y limits, like z in the two-axis branch.
            float setZ = Mathf.Clamp(transform.position.z + movAverageY, minimumY, maximumY);
            
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(setX, setY, setZ),ref velocity, 0.02f, Mathf.Infinity,Time.deltaTime);
        }
    }
}
