/*
 * Exercises the Unity view models over a live game. Each test builds the named children a window
 * looks up, wires the window to the game's commands, presses its buttons or spin boxes, and calls
 * Start and Update by reflection through Scene.Call. Assertions compare what the window shows, its
 * texts, button states and open panel, with what the rules now hold. The private helpers at the
 * end assemble the house, the credit, house and workplace windows and the room prefab; the last
 * test joins them under GameManager to play from the first credit to the first machine.
 */
using System.Globalization;
using System.Linq;
using Assets.Scripts;
using BusinessLogic;
using BusinessLogic.Credits;
using BusinessLogic.Machines;
using BusinessLogic.Orders;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Melranex.Tests
{
    /// <summary>
    /// The windows over the rules, on small object trees built with the Unity stand-in.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// xUnit builds this class anew for each test, so every test gets a freshly loaded scene
        /// and invariant number formatting for the $ strings.
        /// </summary>
        public WindowTests()
        {
            SceneManager.LoadScene("Test");
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void SelectHouseWindowBuildsTheFirstHouseAndAddsFloors()
        {
            var game = new Game();
            // 200 covers the 53 house and the 90 rebuild, leaving the 57 asserted at the end.
            game.TakeCredit(200);
            game.Manager.Update();
            var houseObject = House();
            var window = SelectHouseWindow(out var panel);
            var close = Scene.Get<Button>(panel, "CloseButton");
            var width = Scene.Get<SpinBox>(panel, "WidthSpinBox");
            var floors = Scene.Get<SpinBox>(panel, "FloorsSpinBox");
            var ok = Scene.Get<Button>(panel, "OkButton");

            window.Initialize(game.Commander.BuildHouseCommand);
            window.GetComponent<ClosableWindow>().Show();
            // Two width presses and one floor press choose the 3-by-2 house, whose 53 Update
            // writes to PriceText.
            width.Increase();
            width.Increase();
            floors.Increase();
            Scene.Call(window, "Update");

            // The first house cannot be skipped, so the close button is disabled.
            Assert.False(close.interactable);
            Assert.Equal("53.00$", Scene.TextOf(window, "PriceText"));
            Assert.True(ok.interactable);
            window.OkClick();

            var house = game.Player.House;
            Assert.Equal(3, house.Width);
            // Each built room gets one RoomVM under the house object, in the rules' room order.
            Assert.Equal(house.GetRooms(), houseObject.GetComponentsInChildren<RoomVM>().Select(r => r.Room));
            Assert.False(panel.activeSelf);

            window.InitializeRebuild(game.Commander.ReBuildHouseCommand, house);
            window.GetComponent<ClosableWindow>().Show();
            floors.Increase();
            Scene.Call(window, "Update");

            // In rebuild mode the window can be closed and width is hidden; one more floor press
            // gives the 90 that takes the house from 2 floors to 4.
            Assert.True(close.interactable);
            Assert.False(width.gameObject.activeSelf);
            Assert.Equal("90.00$", Scene.TextOf(window, "PriceText"));
            window.OkClick();

            Assert.Equal(4, house.Height);
            var rooms = houseObject.GetComponentsInChildren<RoomVM>();
            Assert.Equal(house.GetRooms(), rooms.Select(r => r.Room));
            // Rooms sit 3.5 apart across and 2.4 up, so the last one, third column and fourth
            // floor, is at (7, 7.2).
            Assert.Equal(new Vector3(3.5f * 2, 2.4f * 3), rooms.Last().transform.position);
            Assert.Equal(57m, game.Player.Money);
        }

        [Fact]
        public void WorkplaceWindowBuysTheClickedWorkplaceAndRemovesIt()
        {
            var game = Game.Playing();
            var room = game.Room(0);
            var window = WorkplaceWindow(out var panel);
            var closable = window.GetComponent<ClosableWindow>();

            window.Initialize(room, game.Commander.BuyWorkplaceCommand, game.Commander.GetWorkplacesPricesCommand,
                game.Commander.RemoveWorkplaceCommand);
            closable.Show();
            var rows = panel.GetComponentsInChildren<Button>();
            // The list has one button row per workplace on sale, six here.
            Assert.Equal(6, rows.Length);
            var nailMachine = Row(panel, Names.NailMachine);
            Assert.Equal("55.00$", Scene.TextOf(nailMachine, "PriceText"));
            // Clicking a row buys that workplace for the room and closes the window.
            nailMachine.onClick.Invoke();

            Assert.Equal(Names.NailMachine, Assert.IsType<Machine>(room.WorkPlace).Name);
            Assert.False(panel.activeSelf);

            closable.Show();
            // Remove clears the room's workplace and also closes the window.
            window.Remove();
            Assert.Null(room.WorkPlace);
            Assert.False(panel.activeSelf);
        }

        [Fact]
        public void SaleOrderIsPlacedFromTheSalesWindow()
        {
            var game = Game.Playing();
            game.Commander.BuyWorkplaceCommand.Execute(Names.SalesOffice, game.Room(0));
            var office = (SalesOffice)game.Room(0).WorkPlace;
            // The sales window's two lists and the order window's fields are built under the names
            // the view models look up, and the order window's Start is called by hand.
            var salesWindow = Scene.Window<SalesWindowVM>("SalesWindow", out var salesPanel);
            var marketItem = Scene.Prefab<MarketItemVM>("MarketItem", "NameText");
            Scene.Child<Image>(marketItem, "ImageItem");
            Scene.List(salesPanel, "MarketList", marketItem);
            var saleOrder = Scene.Prefab<SaleOrderVM>("SaleOrder", "NameText", "StatusText", "AmountText");
            Scene.Child<Image>(saleOrder, "ImageItem");
            Scene.List(salesPanel, "CurrentOrdersList", saleOrder);
            var orderWindow = Scene.Window<SaleOrderWindowVM>("SaleOrderWindow", out var orderPanel);
            var amount = Scene.Child<OrderProductSetVM>(orderPanel, "OrderProductSet");
            var amountInput = Scene.Child<InputField>(amount.gameObject, "AmountInputField");
            Scene.Child<Toggle>(amount.gameObject, "InfiniteToggle");
            Scene.Child<Image>(amount.gameObject, "ProductImage");
            Scene.Text(amount.gameObject, "ProductNameText");
            Scene.Child<Button>(orderPanel, "BuyButton");
            Scene.Child<Button>(orderPanel, "SellButton");
            foreach (var name in new[] { "PriceBuyText", "PriceSellText", "TotalBuyText", "TotalSellText" })
            {
                Scene.Text(orderPanel, name);
            }
            Scene.Call(orderWindow, "Start");

            salesWindow.Initialize(office, game.Commander.GetMarketPricesCommand);
            salesWindow.GetComponent<ClosableWindow>().Show();
            var items = salesPanel.GetComponentsInChildren<MarketItemVM>();
            // One market row per product, twelve in all.
            Assert.Equal(12, items.Length);
            // Clicking the iron row opens the order window for iron.
            items.Single(i => Scene.TextOf(i, "NameText") == Names.Iron).Click();
            Assert.True(orderPanel.activeSelf);
            amountInput.text = "3";
            // The amount field's Update must read the typed 3 before the order window's Update
            // computes totals from it.
            Scene.Call(amount, "Update");
            Scene.Call(orderWindow, "Update");
            // The buy total is three times the market's sell price, with two decimals and a dollar
            // sign.
            Assert.Equal((game.Info.Market.GetSellPrice(Names.Iron) * 3).ToString("F") + "$",
                Scene.TextOf(orderWindow, "TotalBuyText"));
            // Buy places one buying order for 3, closes the window and adds a row that shows
            // nothing received yet.
            orderWindow.Buy();

            var order = (SaleOrder)Assert.Single(office.OrdersKeeper.Orders);
            Assert.True(order.Buying);
            Assert.Equal(3, order.Count);
            Assert.False(orderPanel.activeSelf);
            var row = Assert.Single(salesPanel.GetComponentsInChildren<SaleOrderVM>());
            Scene.Call(row, "Update");
            Assert.Equal("Status: Buy", Scene.TextOf(row, "StatusText"));
            Assert.Equal("Amount: 0/3", Scene.TextOf(row, "AmountText"));
        }

        [Fact]
        public void StoreRowsFollowTheStock()
        {
            var game = Game.Playing();
            var store = game.Player.House.Store;
            // The 2 iron saved before Initialize and the 3 after show together as 5, and the nails
            // saved later get their own row on the next Update.
            store.Save(new ProductSet(Names.Iron, 2));
            var storeVM = new GameObject("Store").AddComponent<StoreVM>();
            var productSet = Scene.Prefab<RecipeProductSetVM>("ProductSet", "ProductSetText");
            Scene.Child<Image>(productSet, "ImageProduct");
            Scene.List(storeVM.gameObject, "ProductsList", productSet);

            storeVM.Initialize(store);
            store.Save(new ProductSet(Names.Iron, 3));
            store.Save(new ProductSet(Names.Nail, 10));
            Scene.Call(storeVM, "Update");

            var rows = storeVM.gameObject.GetComponentsInChildren<RecipeProductSetVM>();
            Assert.Equal(new[] { "Iron: 5", "Nail: 10" }, rows.Select(r => Scene.TextOf(r, "ProductSetText")));
        }

        [Fact]
        public void NewCreditWindowTakesTheCreditForTheChosenMonths()
        {
            var game = new Game();
            var window = NewCreditWindow(out var panel);
            var close = Scene.Get<Button>(panel, "CloseButton");
            var sum = Scene.Get<InputField>(panel, "SumInputField");
            var months = Scene.Get<SpinBox>(panel, "NumberOfMounthsSpinBox");
            var getIt = Scene.Get<Button>(panel, "GetItButton");

            // With false the close button stays disabled, as the first assert shows.
            window.Initialize(game.Info.CreditManager, false);
            window.GetComponent<ClosableWindow>().Show();
            Assert.False(close.interactable);
            // The month spin box starts at 12.
            Assert.Equal("12", Scene.TextOf(months, "ValueText"));
            // A sum that is not a number shows - and disables the take button.
            sum.text = "a lot";
            window.UpdateMounthPay();
            Assert.Equal("-", Scene.TextOf(window, "MounthPayText"));
            Assert.False(getIt.interactable);

            sum.text = "1000";
            // Two presses down make 10 months, and the shown payment is the one for ratio 20,
            // which the taken credit confirms.
            months.Decrease();
            months.Decrease();
            window.UpdateMounthPay();
            Assert.Equal(Credit.CalculateMounthPayment(1000, 20, 10).ToString("N"), Scene.TextOf(window, "MounthPayText"));
            Assert.True(getIt.interactable);
            // Taking the credit pays the 1000 into the empty purse and closes the window.
            window.GetIt();

            var credit = Assert.Single(game.Info.CreditManager.Credits);
            Assert.Equal(10, credit.NumberOfMounth);
            Assert.Equal(20m, credit.Ratio);
            Assert.Equal(1000m, game.Player.Money);
            Assert.False(panel.activeSelf);

            // At 1 month the spin box goes no lower.
            months.Value = 1;
            months.Decrease();
            Assert.Equal(1, months.Value);
        }

        [Fact]
        public void GameManagerStartsTheGameAndAClickOnARoomOpensItsWorkplaceWindow()
        {
            // Every object GameManager finds by name is built here; Time.deltaTime 0 keeps game
            // time still across the Update calls.
            var camera = new GameObject("Camera").AddComponent<Camera>();
            camera.gameObject.AddComponent<CameraScroll>();
            new GameObject("EventSystem").AddComponent<EventSystem>();
            new GameObject("Money").AddComponent<Text>().gameObject.AddComponent<MoneyVM>();
            new GameObject("DateTime").AddComponent<Text>().gameObject.AddComponent<DateTimeVM>();
            Scene.Text(Scene.Window<HelpWindowVM>("HelpWindow", out _).gameObject, "HelpText");
            var creditWindow = NewCreditWindow(out var creditPanel);
            var houseWindow = SelectHouseWindow(out var housePanel);
            var houseObject = House();
            houseObject.transform.position = new Vector3(10, 0);
            Scene.List(new GameObject("Store").AddComponent<StoreVM>().gameObject, "ProductsList", null);
            new GameObject("IndustrialZoneSprite").AddComponent<SpriteRenderer>();
            new GameObject("SkySprite").AddComponent<SpriteRenderer>();
            var upperButton = Scene.Child<Button>(new GameObject("UpperPanel"), "CreditsButton");
            upperButton.interactable = false;
            WorkplaceWindow(out var workplacePanel);
            var manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.Camera = camera;
            Time.deltaTime = 0;

            // Start opens the credit window first, with no way to close it until a credit is
            // taken.
            Scene.Call(manager, "Start");
            Assert.True(creditPanel.activeSelf);
            Assert.False(Scene.Get<Button>(creditPanel, "CloseButton").interactable);
            Scene.Get<InputField>(creditPanel, "SumInputField").text = "1000";
            creditWindow.GetIt();
            // The Update after taking the credit opens the house window.
            Scene.Call(manager, "Update");

            Assert.True(housePanel.activeSelf);
            var width = Scene.Get<SpinBox>(housePanel, "WidthSpinBox");
            width.Increase();
            width.Increase();
            Scene.Get<SpinBox>(housePanel, "FloorsSpinBox").Increase();
            // Once the house is built, the upper panel's credits button is enabled.
            houseWindow.OkClick();
            Scene.Call(manager, "Update");
            Assert.True(upperButton.interactable);

            // The house sits at x 10, so a click at (17, 2.4) hits the third room on the second
            // floor, rooms[5] when counted 3 to a floor.
            Input.mousePosition = new Vector3(10 + 3.5f * 2, 2.4f);
            Input.MouseButtonsDown.Add(0);
            Scene.Call(manager, "Update");
            Assert.True(workplacePanel.activeSelf);
            // Only that room gets the nail machine.
            Row(workplacePanel, Names.NailMachine).onClick.Invoke();
            var rooms = houseObject.GetComponentsInChildren<RoomVM>();
            Assert.Equal(new[] { rooms[5] }, rooms.Where(r => r.Room.WorkPlace != null));

            // With the button still down, a click far above the house closes the workplace window;
            // the buttons are cleared afterwards so nothing stays pressed.
            Input.mousePosition = new Vector3(0, 100);
            Scene.Call(manager, "Update");
            Input.MouseButtonsDown.Clear();
            Assert.False(workplacePanel.activeSelf);
        }

        /// <summary>
        /// The house's sprite container and the builder of its rooms, whose workplace sprite is
        /// clicked through a collider.
        /// </summary>
        private static GameObject House()
        {
            var room = RoomPrefab();
            // The 1-by-1 collider tagged Workplace on the workplace sprite is what the GameManager
            // test's click hits; HouseBuilder keeps the room to copy for each room.
            var collider = room.transform.Find("WorkPlaceSprite").gameObject.AddComponent<Collider2D>();
            collider.size = new Vector2(1, 1);
            collider.gameObject.tag = "Workplace";
            new GameObject("HouseBuilder").AddComponent<HouseBuilder>().RoomPrefab = room;
            var house = new GameObject("House");
            house.AddComponent<AudioSource>();
            return house;
        }

        private static NewCreditWindowVM NewCreditWindow(out GameObject panel)
        {
            // Builds the credit window's children under the names NewCreditWindowVM looks up.
            var window = Scene.Window<NewCreditWindowVM>("NewCreditWindow", out panel);
            Scene.Child<Button>(panel, "CloseButton");
            Scene.Child<InputField>(panel, "SumInputField");
            SpinBox(panel, "NumberOfMounthsSpinBox");
            Scene.Text(panel, "RateText");
            Scene.Text(panel, "MounthPayText");
            Scene.Child<Button>(panel, "GetItButton");
            return window;
        }

        private static Button Row(GameObject panel, string name)
        {
            // Single fails if no row, or more than one, has the name.
            return panel.GetComponentsInChildren<Button>().Single(r => Scene.TextOf(r, "NameText") == name);
        }

        private static SelectHouseWindowVM SelectHouseWindow(out GameObject panel)
        {
            var window = Scene.Window<SelectHouseWindowVM>("SelectHouseWindow", out panel);
            Scene.Child<Button>(panel, "CloseButton");
            SpinBox(panel, "WidthSpinBox");
            SpinBox(panel, "FloorsSpinBox");
            Scene.Child<Button>(panel, "OkButton");
            Scene.Text(panel, "PriceText");
            return window;
        }

        private static WorkplaceVM WorkplaceWindow(out GameObject panel)
        {
            var window = Scene.Window<WorkplaceVM>("WorkplaceWindow", out panel);
            // Each workplace row is a button prefab with a name and a price text.
            Scene.List(panel, "WorkplacesList", Scene.Prefab<Button>("WorkplaceRow", "NameText", "PriceText"));
            return window;
        }

        private static GameObject RoomPrefab()
        {
            // The room gets a progress bar with its container and fill, four sprites and three
            // stub objects.
            var room = Scene.Prefab<RoomVM>("Room");
            var progressBar = room.AddComponent<ProgressBar>();
            progressBar.RectTransformContainer = (RectTransform)Scene.Child(room, "ProgressContainer").transform;
            progressBar.RectTransformProgress = (RectTransform)Scene.Child(room, "Progress").transform;
            foreach (var name in new[] { "EmployeeSprite", "WorkPlaceSprite", "ProductSprite", "ArrowSprite" })
            {
                Scene.Child<SpriteRenderer>(room, name);
            }
            foreach (var name in new[] { "EmployeeStubSprite", "WorkplaceStubSprite", "ProductStubSprite" })
            {
                Scene.Child(room, name);
            }
            return room;
        }

        private static SpinBox SpinBox(GameObject parent, string name)
        {
            // The spin box shows its value in a ValueText child, which the credit window test
            // reads.
            var spinBox = Scene.Child<SpinBox>(parent, name);
            Scene.Text(spinBox.gameObject, "ValueText");
            return spinBox;
        }
    }
}
