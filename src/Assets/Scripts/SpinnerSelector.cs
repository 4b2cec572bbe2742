/*
 * Holds the spinner prefabs and has no behaviour of its own.
 */
using UnityEngine;

public class SpinnerSelector : MonoBehaviour
{
    public GameObject[] spinners;
}
