/*
 * Holds examine data for an object: display text, dialog settings and a list of notes, each
 * pairing a child collider object with text. Start moves every listed note object onto the Notes
 * layer. CreateNote and DeleteNote add or remove the note child and its list entry together.
 * OnDrawGizmos draws note positions while DebugNotes is set.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NoteStracture
{
    public GameObject NoteObject;
    public string NoteText;
    public Vector3 Position;
    public bool ShowIcon;

    /// <summary>
    /// Position is not set here and keeps its default zero vector.
    /// </summary>
    public NoteStracture(GameObject noteObject, string noteText, bool showIcon)
    {
        NoteObject = noteObject;
        NoteText = noteText;
        ShowIcon = showIcon;
    }
}

public class ExamineObject : MonoBehaviour
{
    public List<GameObject> RelatedGameObjects = new List<GameObject>();
    public GameObject NoteUI;
    public float DistanceFromCamera = 1;
    public string DisplaName;
    public string Desciption;
    public List<NoteStracture> Notes = new List<NoteStracture>();
    public float NoteScale = 0.15f;
    public bool ShowDialog;
    public string DialogText;
    public bool DebugNotes;

    // Start is called before the first frame update
    void Start()
    {
        foreach (NoteStracture t in Notes)
        {
            if (t.NoteObject.layer != LayerMask.NameToLayer("Notes"))
            {
                t.NoteObject.layer = LayerMask.NameToLayer("Notes");
            }
        }
    }

    public void CreateNote()
    {
        // Creating a note turns on gizmo drawing so the new note shows at once.
        DebugNotes = true;
        // Each note is an empty child placed at this object's local origin, carrying only a
        // collider.
        GameObject newNoteParent = new GameObject();
        newNoteParent.transform.SetParent(transform);
        newNoteParent.transform.localPosition = Vector3.zero;

        // A temporary cube lends its box mesh to the collider and is then destroyed immediately,
        // so no visible cube remains.
        var primativeNote = GameObject.CreatePrimitive(PrimitiveType.Cube);
        var meshCollider = newNoteParent.AddComponent<MeshCollider>();
        meshCollider.sharedMesh = primativeNote.GetComponent<MeshFilter>().sharedMesh;
        DestroyImmediate(primativeNote);

        newNoteParent.layer = LayerMask.NameToLayer("Notes");

        newNoteParent.transform.localScale = new Vector3(NoteScale, NoteScale, NoteScale);
        // Uses the count before the add, so the first note is named Note_0.
        newNoteParent.name = "Note_" + Notes.Count.ToString();
        newNoteParent.layer = LayerMask.NameToLayer("Notes");

        Notes.Add(new NoteStracture(newNoteParent, "", false));
        newNoteParent.hideFlags = HideFlags.NotEditable;
    }

    public void DeleteNote(int index)
    {
        // Destroys the scene object before removing its entry; an index outside the list throws.
        DestroyImmediate(Notes[index].NoteObject);
        Notes.Remove(Notes[index]);
    }

    void OnDrawGizmos()
    {
        if (DebugNotes)
        {
            Gizmos.color = Color.red;
            foreach (NoteStracture t in Notes)
            {
                if (t.NoteObject != null)
                {
                    // Size follows only the x axis of this object's local scale; with NoteScale
                    // 0.15 and an x scale of 2, each cube is 0.3 wide.
                    float scale = NoteScale * transform.localScale.x;
                    Vector3 gizmosScale = new Vector3(scale, scale, scale);
                    Gizmos.DrawCube(t.NoteObject.transform.position, gizmosScale);
                }
            }
        }
    }
}
