/*
 * Moves an orthographic camera from touch input, keeping last frame's touch positions between
 * Update calls. One finger pans; two fingers pan, rotate and zoom together. A null stored position
 * marks that the previous frame had fewer touches, so the first frame of a gesture only records
 * positions.
 */
using UnityEngine;

/// <summary>
/// Controls the camera with touches on mobile devices. Can move horizontally/vertically, and supports pinch to zoom and rotate.
/// </summary>
public class TouchCamera : MonoBehaviour
{
    // Vector from second to first touch in the previous frame
    Vector2 oldTouchVector;
    // Distance between two touches in the previous frame
    float oldTouchDistance;
    // Positions of the touches in the previous frame
    Vector2?[] oldTouchPositions = { null, null };

    void Update()
    {
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = oldTouchPositions[1] = null;
        }
        else if (Input.touchCount == 1)
        {
            // Positions are re-recorded when coming from zero or two touches, so lifting one
            // finger of a pinch does not pan by the gap.
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = null;
            }
            else
            {
                Vector2 newTouchPosition = Input.GetTouch(0).position;

                // Pixels become world units through 2·orthographicSize / pixelHeight. With size 5
                // and 1000 pixels, a 100-pixel drag moves 1 unit, against the finger so the scene
                // follows it.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * camera.orthographicSize / camera.pixelHeight*2f));

                oldTouchPositions[0] = newTouchPosition;
            }
        }
        else
        {
            if (oldTouchPositions[1] == null)
            {   
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;
                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;
            }
            else
            {
                Vector2 screen = new Vector2(camera.pixelWidth, camera.pixelHeight);

                Vector2[] newTouchPositions = { Input.GetTouch(0).position, Input.GetTouch(1).position };
                Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                float newTouchDistance = newTouchVector.magnitude;

                // The touch sum minus the screen size is twice the midpoint's offset from screen
                // centre, so it becomes world units when scaled by size/height. Adding the old
                // offset, rotating and zooming, then subtracting the new offset keeps the scene
                // point under the fingers pinned.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] + oldTouchPositions[1] - screen) * camera.orthographicSize / screen.y));
                // The cross product over both lengths is the sine of the turn; Clamp keeps Asin
                // within ±1, and dividing by Deg2Rad gives degrees.
                transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1f, 1f)) / Mathf.Deg2Rad));
                // Spreading the fingers from 100 to 200 pixels halves orthographicSize.
                camera.orthographicSize *= oldTouchDistance / newTouchDistance;
                transform.position -= transform.TransformDirection((newTouchPositions[0] + newTouchPositions[1] - screen) * camera.orthographicSize / screen.y);

                oldTouchPositions[0] = newTouchPositions[0];
                oldTouchPositions[1] = newTouchPositions[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;
            }
        }
    }
}
