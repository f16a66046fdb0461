/*
 * Holds a tile's horizontal width, which BurroneExpander uses as its spacing step.
 */
using UnityEngine;

public class CenterTileAttribute : MonoBehaviour
{
    public float xSize;
}
