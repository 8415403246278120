// Stand-in for the NGUI plug-in's UIDragPanelContents: marks an object whose dragging scrolls a draggable panel; no member is used.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
}
