/*
 * Switches a creature between two modes. Incazzati sets the cattivo material, plays
 * Mostro_spaventa, tags the first child Dead so touching it sends the player back to a checkpoint,
 * and stops the particles. Rabbuonisciti undoes each change.
 */
using UnityEngine;

public class FantasminoMind : MonoBehaviour
{
    public Material buono, cattivo;
    public Animation animator;
    public ParticleSystem ps;
    public SkinnedMeshRenderer mr;

    public void Incazzati()
    {
        mr.sharedMaterial = cattivo;
        animator.Play("Mostro_spaventa");
        transform.GetChild(0).tag = "Dead";
        ps.Stop();
    }

    public void Rabbuonisciti()
    {
        mr.sharedMaterial = buono;
        animator.Play("calm");
        transform.GetChild(0).tag = "Untagged";
        ps.Play();
    }
}
