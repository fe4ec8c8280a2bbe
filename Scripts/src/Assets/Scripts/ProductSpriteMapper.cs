/*
 * Loads the sprite named after a product from the Resources "Sprites" folder and assigns it either
 * to a SpriteRenderer or to a named child Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public static class ProductSpriteMapper
    {
        public static void SetSprite(SpriteRenderer spriteRenderer, string productName)
        {
            // Resources.Load returns null when no asset has that name, which leaves the renderer
            // without a sprite.
            spriteRenderer.sprite = Resources.Load<Sprite>("Sprites/" + productName);
        }

        public static void SetSprite(Transform transform, string imageName, string productName)
        {
            var image = Utils.GetImage(transform, imageName);
            image.sprite = Resources.Load<Sprite>("Sprites/" + productName);
        }   
    }
}
