/*
 * Declares an empty MonoBehaviour component that has no fields and no behaviour.
 */
using UnityEngine;
using KBEngine;
using UnityEngine.UI;

public class ShortcutModule : MonoBehaviour {
}
