// Stand-in for the outside NetworkRigidbody script, which would move a remote copy from the network's
// state: a plain behaviour that NetworkInit turns on and off.
using UnityEngine;

public class NetworkRigidbody : MonoBehaviour
{
}
