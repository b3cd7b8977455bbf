using UnityEngine;

/// <summary>
/// Base of the items that BMPool hands out and takes back.
/// </summary>
public class BMRecycler : MonoBehaviour
{
}
