// A plain stand-in for the third-party character asset's collectable melee weapon: an empty
// component, since the fighting is the asset's, not this code's.
using UnityEngine;

public class vCollectableMelee : MonoBehaviour
{
}
