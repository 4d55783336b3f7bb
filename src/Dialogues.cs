using UnityEngine;

/// <summary>
/// isDialogue is true while a dialogue runs; the menu does not open meanwhile.
/// </summary>
public class Dialogues : MonoBehaviour {
	public bool isDialogue;
}
