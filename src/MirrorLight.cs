/*
 * An empty component that also runs in edit mode and has no behaviour of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MirrorLight : MonoBehaviour {
}
