using UnityEngine;

public class OnteiHandle : MonoBehaviour
{
    public GamePlay gp;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every collision counts as a caught note: it is destroyed, counted and scored.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {

        Destroy(col.gameObject);
        Notes.count++;
        gp.ScoreUP();
    }
}
