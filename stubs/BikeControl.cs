// A plain stand-in for the bike's riding controller (physics and input); GamePlay only enables it.
using UnityEngine;

public class BikeControl : MonoBehaviour { }
