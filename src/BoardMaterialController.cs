/*
 * Swaps a board's renderer material for one from a list set in the Inspector. BoardSelector uses
 * it to show each choice, and menuManager uses it to apply the saved choice.
 */
using UnityEngine;

public class BoardMaterialController : MonoBehaviour
{
    [SerializeField]
    private Material[] materials;

    /// <summary>
    /// The index i must lie within the materials array. The callers pass 0 to 2, or the saved
    /// BoardChoice value.
    /// </summary>
    public void setMaterial(int i)
    {
        GetComponent<Renderer>().material = materials[i];
    }
}
