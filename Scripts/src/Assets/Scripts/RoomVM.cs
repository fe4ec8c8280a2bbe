/*
 * Draws one room: its worker, workplace and product sprites plus a progress bar. Initialize
 * subscribes to the room's Changed event so that each change redraws everything. Each redraw
 * replaces the workplace's ProductChanged handler, so product changes redraw only the product and
 * arrow sprites. Update passes the workplace's current progress to the bar every frame as a 0 to 1
 * fraction. Stub sprites stand in for a missing employee, workplace or product.
 */
using BusinessLogic;
using BusinessLogic.Machines;
using BusinessLogic.Orders;
using UnityEngine;

namespace Assets.Scripts
{
    public class RoomVM : MonoBehaviour
    {
        public ProgressBar _progressBar;

        public Room Room { get; private set; }

        public void Initialize(Room room)
        {
            // The ProgressBar must be on the same object, because RefreshRoom and Update both use
            // it.
            _progressBar = GetComponent<ProgressBar>();
            Room = room;
            // The subscription comes before the first RefreshRoom, so every later room change
            // redraws the whole view.
            Room.Changed += (sender, args) => { RefreshRoom(); };
            RefreshRoom();
        }

        private void RefreshProductSprite()
        {
            var productSprite = Utils.GetSpriteRenderer(transform, "ProductSprite");
            var arrowSprite = Utils.GetSpriteRenderer(transform, "ArrowSprite");
            // The arrow is cleared first and set again only for a sales office that has an order.
            arrowSprite.sprite = null;
            if (Room.WorkPlace == null)
            {
                productSprite.sprite = null;
                Utils.SetActive(transform, "ProductStubSprite", true);
                return;
            }
            var machine = Room.WorkPlace as Machine;

            if (machine != null)
            {
                // The stub shows while the machine has no current recipe and hides once a recipe
                // is set.
                Utils.SetActive(transform, "ProductStubSprite", machine.CurrentRecipe == null);
                if (machine.CurrentRecipe == null)
                {
                    productSprite.sprite = null;
                }
                else
                {
                    ProductSpriteMapper.SetSprite(productSprite, machine.CurrentRecipe.ResultProductSet.ProductName);
                }
                return;
            }

            var salesOffice = Room.WorkPlace as SalesOffice;
            if (salesOffice != null)
            {
                Utils.SetActive(transform, "ProductStubSprite", salesOffice.CurrentOrder == null);
                if (salesOffice.CurrentOrder == null)
                {
                    productSprite.sprite = null;
                }
                else
                {
                    ProductSpriteMapper.SetSprite(productSprite, salesOffice.CurrentOrder.ProductName);
                    // Buying orders show a down arrow and selling orders an up arrow.
                    var arrowSpriteName = salesOffice.CurrentOrder.Buying ? "ArrowDown" : "ArrowUp";
                    arrowSprite.sprite = Resources.Load<Sprite>("Sprites/" + arrowSpriteName);
                }
            }
        }

        private void RefreshRoom()
        {
            var workerSprite = Utils.GetSpriteRenderer(transform, "EmployeeSprite");
            workerSprite.sprite = Room.Employee == null
                                 ? null
                                 : Resources.Load<Sprite>("Sprites/worker");
            Utils.SetActive(transform, "EmployeeStubSprite", Room.Employee == null);

            var workPlaceSprite = Utils.GetSpriteRenderer(transform, "WorkPlaceSprite");
            string workPlaceName = null;
            if (Room.WorkPlace is Machine)
            {
                // Machine sprites are looked up by machine name, so each machine name needs a
                // sprite asset with that name.
                workPlaceName = "Sprites/" + ((Machine)Room.WorkPlace).Name;
            }
            else if (Room.WorkPlace is SalesOffice)
            {
                workPlaceName = "Sprites/Office";
            }
            workPlaceSprite.sprite = workPlaceName == null ? null : Resources.Load<Sprite>(workPlaceName);
            RefreshProductSprite();
            if (Room.WorkPlace != null)
            {
                // Assigning with = instead of += replaces any earlier handler on this workplace,
                // so handlers do not pile up on repeated refreshes.
                Room.WorkPlace.ProductChanged = (sender, args) => { RefreshProductSprite(); };
            }
            // Hides the whole bar container when there is no workplace, since there is no progress
            // to show.
            _progressBar.RectTransformContainer.gameObject.SetActive(Room.WorkPlace != null);
            Utils.SetActive(transform, "WorkplaceStubSprite", Room.WorkPlace == null);
        }

        // Update is called once per frame
        void Update()
        {
            if (Room != null && Room.WorkPlace != null)
            {
                // An end value of 1 treats CurrentProgress as a fraction, so 0.25 fills a quarter
                // of the container.
                _progressBar.SetIncreaseProgress(1f, Room.WorkPlace.CurrentProgress);
            }
        }
    }
}
