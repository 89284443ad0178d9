using UnityEngine;

public class Parallaxing : MonoBehaviour {
    
    /// <summary>
    /// Each layer moves by its own fraction of the camera's horizontal movement.
    /// </summary>
    public Transform[] backgrounds;     // Array (list) of all the background and platforms we want to scroll.
    public float[] parallaxScales;      // The proportion of the camera's movement to move the backgrounds by.
    /// <summary>
    /// At 0 the Lerp factor is 0 and layers never move.
    /// </summary>
    public float smoothing = 1f;        // How smooth the parallax effect should be. Make sure to set this above 0.

    private Transform cam;              // Reference to the main camera's transform.
    private Vector3 previousCamPos;     // The position of the camera in the previous frame.

    // Is called before Start(). Great for references.
    void Awake () {
        // Set up the camera reference.
        cam = Camera.main.transform;
    }

    // Use this for initialization
    void Start () {
        // The previous frame had the current frame's camera position.
        previousCamPos = cam.position;

        // Assigning corresponding parallaxScales.
        parallaxScales = new float[backgrounds.Length];
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // Overwrites any inspector values: scale is minus the layer's z. A layer at z = 2 gets
            // -2.
            parallaxScales[i] = backgrounds[i].position.z * -1;
        }
    }

    // Update is called once per frame
    void Update () {
        // For each background...
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // The parallax is the opposite of the camera movement because the previous frame multiplied by the scale.
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];

            // Set a target x position which is the current position plus the parallax.
            float backgroundTargetPosX = backgrounds[i].position.x + parallax;
            // Create a target position which is the background's current position with it's target x position.
            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);

            // Fade between current position and the target position using lerp
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);
        }

        // Set the previousCamPos to the camera's position at the end of the frame.
        previousCamPos = cam.position;
    }
}
