/*
 * Moves its object upward at one unit per second and destroys it one second after Start.
 */
using UnityEngine;

public class Item伤害 : MonoBehaviour
{
    private void Start()
    {
        Destroy(this.gameObject, 1);
    }

    private void Update()
    {
        this.transform.Translate(Vector3.up * Time.deltaTime * 1f);
    }
}
