using UnityEngine;

public class ItemCommand : MonoBehaviour {

	private int count;
	private UndoRedoStack<int> intCalulator = new UndoRedoStack<int>();

	// Use this for initialization
	void Start () {
		// Do returns the updated value, so count must be reassigned.
		count = intCalulator.Do (new AddIntCommand (10), count);
		count = intCalulator.Do (new AddIntCommand (20), count);
	}

	// Update is called once per frame
	void Update () {
		// Runs every frame, so recorded steps are undone one per frame.
		count = intCalulator.Undo (count);	
	}
}
