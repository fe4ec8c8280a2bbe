using UnityEngine;
using Assets.Scripts;
using BusinessLogic;
using UnityEngine.UI;

public class RecipeProductSetVM : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialize(ProductSet productSet)
    {
        // Sprite and caption are both looked up by child name, so the prefab must keep these
        // names.
        ProductSpriteMapper.SetSprite(this.transform, "ImageProduct", productSet.ProductName);
        Utils.SetDeepChildText(gameObject, "ProductSetText", productSet.ToString());
    }
}
