using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Guild
{
    /// <summary>
    /// Контроллер для элементов управления списком.
    /// </summary>
    public class ListController : MonoBehaviour {

        /// <summary>
        /// Панель содержащая элементы списка.
        /// </summary>
        public GameObject ContentPanel;
    
        /// <summary>
        /// Образец элемента списка.
        /// </summary>
        public GameObject ListItemPrefab;

        /// <summary>
        /// Добавляет новый элемент списка.
        /// </summary>
        /// <returns>Добавленный элемент списка.</returns>
        public GameObject AddItem()
        {
            // Unity may rescale an item reparented under a UI panel, so scale is reset to one.
            var item = Instantiate(ListItemPrefab);
            item.transform.SetParent(ContentPanel.transform);
            item.transform.localScale = Vector3.one;
            return item;
        }

        /// <summary>
        /// Очищает список, удаляя все дочерние элементы.
        /// </summary>
        public void Clear()
        {
            // Clears the "ListContent" child found by name, while AddItem uses ContentPanel; both
            // must be the same object.
            var parent = transform.Find("ListContent");
            foreach (Transform item in parent)
            {
                // Destroy is deferred to the end of the frame, so the old items still exist until
                // then.
                Destroy(item.gameObject);
            }
        }

        /// <summary>
        /// Обновляет размер списка.
        /// </summary>
        public void UpdateLayout()
        {
            var rectTransform = ContentPanel.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }

    }
}
