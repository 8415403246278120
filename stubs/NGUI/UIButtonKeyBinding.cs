// Stand-in for the NGUI plug-in's UIButtonKeyBinding: binds a keyboard key to a button; only its enabled flag is used.
using UnityEngine;

public class UIButtonKeyBinding : MonoBehaviour
{
}
