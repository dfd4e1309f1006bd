/*
 * Screenshot sharer that keeps the configured height and sets the capture width to match the play
 * field's aspect ratio.
 */
using UnityEngine;

public class GameplayPhotoSharer : ShareGamePhoto
{
    protected override void SetupScene()
    {
        base.SetupScene();

        PlayField playField = Entry.Instance.playField;
        // Example: a height of 2048 and a 9 by 16 field give a width of 1152.
        resolution.x = resolution.y * playField.Width / playField.Height;
    }
}
