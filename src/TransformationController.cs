/*
 * Places its object on the tracked marker using the location in the cloud response. OnEnable
 * copies the marker size, the content size and the content offset. Each frame, Update turns them
 * into a local position: the content centre is expressed relative to the marker centre, with both
 * axes measured in units of the longer marker side.
 */
using UnityEngine;
public class TransformationController : MonoBehaviour
{
    private float mHeight;
    private float mWidth;
    private float cHeight;
    private float cWidth;
    private float x;
    private float y;
    private float markerDiff;


    void OnEnable()
    {
        // The values are read once per enable, so later changes to jsonResponse apply only after
        // the object is re-enabled.
        mHeight = SimpleCloudHandler.jsonResponse.location.height;
        mWidth = SimpleCloudHandler.jsonResponse.location.width;
        cHeight = SimpleCloudHandler.jsonResponse.location.cheight;
        cWidth = SimpleCloudHandler.jsonResponse.location.cWidth;
        x = SimpleCloudHandler.jsonResponse.location.x;
        y = SimpleCloudHandler.jsonResponse.location.y;
    }

    // Update is called once per frame
    void Update()
    {
        // A zero content width or height skips positioning and leaves the last position in place.
        if (cWidth != 0 && cHeight != 0)
        {
            // y- axis calculation
            float halfHeight = cHeight / 2;
            // Offset of the content centre from the marker centre in marker heights, e.g. y=100,
            // cHeight=200, mHeight=800 gives 0.125+0.125-0.5=-0.25.
            float posY = (y / mHeight) + (halfHeight / mHeight) - 0.5f;
            //x-axis calculation
            float halfWidth = cWidth / 2;
            float posX = (x / mWidth) + (halfWidth / mWidth) - 0.5f;
            // The shorter side is rescaled so both offsets share the longer side as their unit;
            // for example, width 1000 and height 500 turn posY -0.25 into -0.125, while posX is
            // unchanged.
            float heightToWidth = mHeight / mWidth;
            float newPosy = posY;

            if (heightToWidth <= 1)
            {
                newPosy = heightToWidth * posY;
            }

            float widthToHeight = mWidth / mHeight;
            float newPosx = posX;
            if (widthToHeight <= 1)
            {
                newPosx = widthToHeight * posX;
            }
            if(mWidth != 0 && mHeight != 0)
            {
                // The content is raised 0.03 above the marker, and the y offset maps onto negative
                // local z.
                transform.localPosition = new Vector3(newPosx, 0.03f, -newPosy);
            }
        }
    }
}
