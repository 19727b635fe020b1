/*
 * Each frame, swaps every child SpriteRenderer's sprite for a Resources sprite found by object
 * name, blood flag and current sprite name.
 */
using UnityEngine;

public class BloodEnable : MonoBehaviour
{
    /// <summary>
    /// Picks which of the two folder segments the lookup path uses.
    /// </summary>
    public bool blood;
    void Start()
    {
        
    }
    private void Update()
    {
        SpriteRenderer[] sprites = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sprite in sprites)
        {
            sprite.sprite = Resources.Load<Sprite>("Sprites%eroes/" + this.name + (blood?"#lood/":"/") + sprite.sprite.name);
        }
    }
}
