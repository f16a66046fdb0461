/*
 * Lengthens a run of tiles leftwards. Expand places piecesToAdd clones of centerPiece, each one
 * xSize further left, under the expansion parent and moves baseTile past them. Retract destroys
 * the clones and returns baseTile to this object's position.
 */
using UnityEngine;

public class BurroneExpander : MonoBehaviour 
{

    public GameObject centerPiece;
    public Transform expansion;

    public Transform baseTile;

    public int piecesToAdd;

    public void Expand() 
    {
        float size = centerPiece.GetComponent<CenterTileAttribute>().xSize;
        for(int k = 0; k < piecesToAdd; k++)
        {
            GameObject go = (GameObject)Instantiate(centerPiece, transform.position, centerPiece.transform.rotation);
            // k + 1 keeps the first clone clear of the original; with xSize 2 the offsets are 2,
            // 4, 6.
            go.transform.position += -Vector3.right * size * (k + 1);
            go.transform.parent = expansion;
        }
        baseTile.position += -Vector3.right * size * piecesToAdd;
    }

    public void Retract()
    {
        for (int k = 0; k < expansion.childCount; k++)
            Destroy(expansion.GetChild(k).gameObject);

        baseTile.position = transform.position;
    }
}
