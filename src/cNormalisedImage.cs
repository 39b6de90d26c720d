/*
 * Extends the UI Image so that, after the base Image builds its mesh, each vertex also carries
 * uv1, its position within the mesh bounding box scaled to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;

//This class will bring normalised UV's to an Image component
//Attach this component to a Image component and it will normalise the UV's
public class cNormalisedImage : Image
{
    //-----------------------------------------------------------------
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        base.OnPopulateMesh(toFill);

        if (toFill.currentVertCount <= 0)
            return;

        // calculate bounds
        UIVertex vert = new UIVertex();
        Vector3 v3Min = new Vector3();
        Vector3 v3Max = new Vector3();

        toFill.PopulateUIVertex(ref vert, 0);
        v3Min = vert.position;
        v3Max = vert.position;

        for (int i = 1; i < toFill.currentVertCount; ++i)
        {
            toFill.PopulateUIVertex(ref vert, i);
            v3Min = Vector3.Min(v3Min, vert.position);
            v3Max = Vector3.Max(v3Max, vert.position);
        }

        Vector3 v3Size = v3Max - v3Min;

        // A zero width or height gives a factor of 0, so every vertex gets 0 on that axis.
        // Example: x from -50 to 150 gives a size of 200, so a vertex at x 50 gets uv1.x 0.5.
        float fInvSizeX = (v3Size.x > 0.0f) ? (1.0f / v3Size.x) : 0.0f;
        float fInvSizeY = (v3Size.y > 0.0f) ? (1.0f / v3Size.y) : 0.0f;

        for (int i = 0; i < toFill.currentVertCount; ++i)
        {
            toFill.PopulateUIVertex(ref vert, i);

            vert.uv1 = new Vector2((vert.position.x - v3Min.x) * fInvSizeX, (vert.position.y - v3Min.y) * fInvSizeY);
            toFill.SetUIVertex(vert, i);
        }
    }
    //-----------------------------------------------------------------
}
