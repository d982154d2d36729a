/*
 * Board object whose sprite is looked up by its item string.
 */
using UnityEngine;

public class Item : CellObject
{
    public string item;

    public Item()
    {
    }

    public override void ChangeSprite()
    {
        GetComponent<SpriteRenderer>().sprite = Sprites.GetItem(item);
    }
}
