/*
 * Copies the source sprite's color onto the target every frame. Reset, run by the editor, takes
 * this object's own renderer as the target.
 */
using UnityEngine;

public class SpriteColorSync : MonoBehaviour
{
    [SerializeField] private SpriteRenderer sourceSprite;

    [SerializeField] private SpriteRenderer targetSprite;

    private void Update()
    {
        targetSprite.color = sourceSprite.color;
    }

    public void Reset()
    {
        targetSprite = GetComponent<SpriteRenderer>();
    }
}
