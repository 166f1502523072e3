// Stand-in for a class of a third-party bloom asset's demo: empty, only so that SENBDLGlobal compiles.
using UnityEngine;

public class SENBDLMainCube : MonoBehaviour
{
}
