/*
 * Holds one Inspector-editable string field and has no behaviour of its own.
 */
using UnityEngine;

public class TestString : MonoBehaviour {
	public string WazaName;
}
