/*
 * Base displayer that writes the value's string form into a FormatedText component.
 */
using UnityEngine;

public abstract class FormattedDisplayer<T> : FMod.ValueDisplayer<T> where T : System.IComparable {
    [Header ("FormattedDisplayer")]
    [SerializeField]
    private TELRANOR.FormatedText formatedText;

    public override void Reset () {
        // Unity calls Reset in the editor when the component is added or reset, which fills in the
        // reference from the same object.
        this.formatedText = this.GetComponent<TELRANOR.FormatedText> ();
    }

    protected override void Display (T currentValue) {
        this.formatedText.SetText (this.GetString (currentValue));
    }
}
