using UnityEngine;
/// <summary>
/// Places this object on the marker using the content rectangle from the cloud response, as a
/// fraction of marker size centred on zero.
/// </summary>
public class TransformationController : MonoBehaviour
{
    private float mHight;
    private float mWidth;
    private float cHight;
    private float cWidth;
    private float x;
    private float y;
    private float markerDiff;


    void OnEnable()
    {
        mHight = SimpleCloudHandler.jsonResponse.location.height;
        mWidth = SimpleCloudHandler.jsonResponse.location.width;
        cHight = SimpleCloudHandler.jsonResponse.location.cheight;
        cWidth = SimpleCloudHandler.jsonResponse.location.cWidth;
        x = SimpleCloudHandler.jsonResponse.location.x;
        y = SimpleCloudHandler.jsonResponse.location.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Zero content size means no placement data, so the position is not touched.
        if (cWidth != 0 && cHight != 0)
        {
            // y- axis calculation
            float cutOfHeight = cHight / 2;
            // Offset of the content centre from the marker centre in marker heights, e.g. y=100,
            // cHight=200, mHight=800 gives 0.125+0.125-0.5=-0.25.
            float posY = (y / mHight) + (cutOfHeight / mHight) - 0.5f;
            //x-axis calculation
            float cutOfWidth = cWidth / 2;
            float posX = (x / mWidth) + (cutOfWidth / mWidth) - 0.5f;
            float whDiff = mHight / mWidth;
            float newPosy = posY;

            // Only the shorter marker side is scaled down, by the height to width ratio, so both
            // axes share the longer side as unit length.
            if (whDiff <= 1)
            {
                newPosy = whDiff * posY;
            }

            float hwDiff = mWidth / mHight;
            float newPosx = posX;
            if (hwDiff <= 1)
            {
                newPosx = hwDiff * posX;
            }
            // Guards the divisions above; with a zero marker size the position is left as it was.
            if(mWidth != 0 && mHight != 0)
            {
                // Marker height maps to negative local z, and 0.03 lifts the content just above
                // the marker plane.
                transform.localPosition = new Vector3(newPosx, 0.03f, -newPosy);
            }
        }
    }
}
