/*
 * Drives a game session in the scene. Start hides every window, creates a GameStateManager,
 * subscribes to its stage events and starts it; Update advances it by frame time each frame.
 * GameStarted stores the player, commander, time manager, opponents and credit manager, which the
 * window openers and click handling then rely on. It also makes showing any window pause time,
 * while closing one resumes time only when no window is left open. Later stage events open a
 * forced credit window, the house-size choice, and the scrolling view with the toolbar.
 */
using System;
using System.Linq;
using UnityEngine;
using BusinessLogic;
using BusinessLogic.Credits;
using BusinessLogic.GameStates;
using BusinessLogic.Machines;
using BusinessLogic.Notifications;
using BusinessLogic.Opponents;
using Assets.Scripts;
using BusinessLogic.Commands;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.Scripts
{
    public class GameManager : MonoBehaviour
    {
        public Camera Camera;

        private Commander _commander;
        private CreditManager _creditManager;
        private GameStateManager _gameStateManager;
        private Opponent[] _opponents;
        private Player _player;
        private TimeManager _timeManager;

        /// <summary>
        /// Each opener finds the one instance of a window type in the scene, re-initializes it with
        /// the current session state, and shows it. Showing stops time through the handler added in
        /// GameStarted.
        /// </summary>
        public void OpenCreditsWindow()
        {
            var window = FindObjectOfType<CreditsWindowVM>();
            window.Initialize(_creditManager, _commander);
            window.GetComponentInChildren<ClosableWindow>().Show();
        }

        public void OpenOpponentsWindow()
        {
            var window = FindObjectOfType<OpponentsWindowVM>();
            window.Initialize(_opponents);
            window.GetComponentInChildren<ClosableWindow>().Show();
        }

        public void OpenRebuildWindow()
        {
            var window = FindObjectOfType<SelectHouseWindowVM>();
            // Passes the player's existing house for a rebuild; FirstCreditTaken uses Initialize
            // with BuildHouseCommand instead.
            window.InitializeRebuild(_commander.ReBuildHouseCommand, _player.House);
            window.GetComponentInChildren<ClosableWindow>().Show();
        }

        public void OpenRecipeMarket()
        {
            var window = FindObjectOfType<RecipeMarketWindowVM>();
            window.Initialize(_commander.GetRecipeMarketPositionsCommand, _commander.BuyRecipeCommand);
            window.GetComponentInChildren<ClosableWindow>().Show();
        }

        private static void HideAllWindows()
        {
            // Runs in Start before GameStarted subscribes its handlers, so hiding here does not
            // reach DialogWindowClosed.
            var windows = FindObjectsOfType<ClosableWindow>();
            foreach (var w in windows)
            {
                w.Hide();
            }
        }


        /// <summary>
        /// Hide deactivates the panel before raising Closed, so the closing window is already
        /// inactive here. Time resumes only when every panel is inactive. For example, closing the
        /// early-payment window while the credits window is still open keeps time stopped.
        /// </summary>
        private void DialogWindowClosed(object o, EventArgs eventArgs)
        {
            var windows = FindObjectsOfType<ClosableWindow>();
            if (!windows.Any(w => w.WindowPanel.gameObject.activeSelf))
            {
                _timeManager.Continue();
            }
        }

        /// <summary>
        /// Opens the window for choosing the size of a new house once the first credit is taken,
        /// and shows a help text about it.
        /// </summary>
        private void FirstCreditTaken(object sender, EventArgs e)
        {
            var rebuildWindow = FindObjectOfType<SelectHouseWindowVM>();
            rebuildWindow.Initialize(_commander.BuildHouseCommand);
            rebuildWindow.GetComponent<ClosableWindow>().Show();
            ShowHelp("Следует выбрать размеры здания. Нарастить этажи (не ширину) здания можно будет и в дальнейшем, но это будет стоить дороже.");
        }

        private void GameStarted(object gsm, GameInfo gameInfo)
        {
            _player = gameInfo.Player;
            _commander = gameInfo.Commander;
            _timeManager = gameInfo.TimeManager;
            _opponents = gameInfo.Opponents;
            _creditManager = gameInfo.CreditManager;

            // Handlers are added with +=, so other listeners on Shown and Closed are kept.
            var windows = FindObjectsOfType<ClosableWindow>().ToList();

            foreach (var window in windows)
            {
                window.Shown += (sender, args) => { _timeManager.Stop(); };
                window.Closed += DialogWindowClosed;
                window.Hide();
            }

            var moneyVM = FindObjectOfType<MoneyVM>();
            moneyVM.Initialize(_player);

            var dateTimeVM = FindObjectOfType<DateTimeVM>();
            dateTimeVM.Initialize(_timeManager);

            // Each notification re-initializes the single notification window with its name and
            // text and plays the Report sound.
            gameInfo.Notifier.NotificationAppend += (sender, notification) =>
            {
                FindObjectOfType<NotificationWindowVM>().Initialize(notification.Name, notification.Text);
                PlaySound("Report");
            };

            // A game opens with a credit window that cannot be closed, followed by a help text.
            ShowUnclosableNewCreditWindow();

            ShowHelp("В начале игры вам предлагается взять кредит на производственные нужды.");
        }

        private void ShowHelp(string text)
        {
            FindObjectOfType<HelpWindowVM>().ShowHelp(text);
        }

        private void PlaySound(string soundName)
        {
            var audio = Camera.GetComponent<AudioSource>();
            // Loads the clip from a Resources folder under Sounds/ and plays it on the camera's
            // AudioSource; a new sound stops whichever clip that source is playing.
            audio.clip = (AudioClip)Resources.Load("Sounds/" + soundName, typeof(AudioClip));
            audio.Play();
        }

        private Collider2D GetMouseHitCollider()
        {
            // A ray with zero direction acts as a point test at the mouse's world position; if
            // nothing is hit, the collider is null.
            var hit = Physics2D.Raycast(Camera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            return hit.collider;
        }

        private void OnHouseBuilt(object o, EventArgs eventArgs)
        {
            var storeController = FindObjectOfType<StoreVM>();
            storeController.Initialize(_player.House.Store);

            var sprite = GameObject.Find("IndustrialZoneSprite").GetComponent<SpriteRenderer>();
            // The scroll area runs from the bottom-left of the industrial zone sprite to the
            // top-right of the sky sprite. Initializing CameraScroll here is what lets the camera
            // start scrolling.
            var leftBottomCorner = sprite.bounds.min;
            sprite = GameObject.Find("SkySprite").GetComponent<SpriteRenderer>();
            var rightTopCorner = sprite.bounds.max;

            var cameraScroll = FindObjectOfType<CameraScroll>();
            cameraScroll.Initialize(leftBottomCorner, rightTopCorner);

            GameObject upperPanel = GameObject.Find("UpperPanel");
            Button[] buttons = upperPanel.GetComponentsInChildren<Button>();
            // Turns on every button in the upper panel once a house exists.
            foreach (var button in buttons)
            {
                button.interactable = true;
            }

            var audio = GameObject.Find("House").GetComponent<AudioSource>();
            audio.Play();

            ShowHelp("Добро пожаловать на Melranex!\n" +
"В каждой комнате может находится либо офис продаж, либо станок. Через офисы продаж осуществляется закупка исходных материалов и продажа готовой продукции. Станки производят продукцию. Для работы комнат необходимо купить станок/офис, нанять работника и выбрать продукцию.\n" +
"Цель игры - разорить конкурентов. Для этого необходимо создать такие условия, что производстово их товаров станет невыгодным.\n" +
"Цены на рынке меняются динамически в зависимости от спроса и предложения (формируется игроком и его оппонентами).");
        }

        private void OnLessZeroMoney(object o, EventArgs eventArgs)
        {
            // Shows the unclosable credit window again each time money drops below zero.
            ShowUnclosableNewCreditWindow();

            ShowHelp("Когда денег становится меньше 0, необходимо взять кредит, чтобы продолжить производство.");
        }

        private void ShowUnclosableNewCreditWindow()
        {
            var creditWindow = FindObjectOfType<NewCreditWindowVM>();
            // false selects the credit window that cannot be closed.
            creditWindow.Initialize(_creditManager, false);
            creditWindow.GetComponent<ClosableWindow>().Show();
        }

        private void Start()
        {
            // Windows are hidden before any state events are subscribed, so the game starts with
            // nothing shown.
            HideAllWindows();

            _gameStateManager = new GameStateManager();
            _gameStateManager.Started += GameStarted;
            _gameStateManager.CreditTaken += FirstCreditTaken;
            _gameStateManager.HouseBuilt += OnHouseBuilt;
            _gameStateManager.LessZeroMoney += OnLessZeroMoney;
            _gameStateManager.Win += OnWin;
            _gameStateManager.Start();
        }

        private void OnWin(object o, EventArgs eventArgs)
        {
            var winWindow = GameObject.Find("WinWindow").GetComponent<ClosableWindow>();
            winWindow.Show();
            PlaySound("Win");
        }

        private void Update()
        {
            // Advances the game state by the frame time. It runs before the input checks, so state
            // events for this frame fire first.
            _gameStateManager.Update(Time.deltaTime);

            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Calls _timeManager, which is only set in GameStarted.
                _timeManager.ManualShift();
            }

            // Clicks that land on UI elements are left to the UI and never reach the world objects
            // behind them.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                var hitCollider = GetMouseHitCollider();
                if (hitCollider == null)
                {
                    return;
                }

                // The three tags are checked one after another, and each opens the window for the
                // room containing the clicked collider.
                if (hitCollider.CompareTag("Workplace"))
                {
                    var roomVM = hitCollider.gameObject.GetComponentInParent<RoomVM>();
                    var workplaceWindow = FindObjectOfType<WorkplaceVM>();

                    workplaceWindow.Initialize(roomVM.Room, 
                        _commander.BuyWorkplaceCommand, 
                        _commander.GetWorkplacesPricesCommand,
                        _commander.RemoveWorkplaceCommand);
                    workplaceWindow.GetComponentInChildren<ClosableWindow>().Show();
                }

                if (hitCollider.CompareTag("Product"))
                {
                    var roomVM = hitCollider.gameObject.GetComponentInParent<RoomVM>();
                    // The window depends on the room's workplace type. A workplace that is neither
                    // a SalesOffice nor a Machine opens nothing.
                    if (roomVM.Room.WorkPlace is SalesOffice)
                    {
                        var salesWindowVM = FindObjectOfType<SalesWindowVM>();
                        salesWindowVM.Initialize((SalesOffice)roomVM.Room.WorkPlace, _commander.GetMarketPricesCommand);
                        salesWindowVM.GetComponentInChildren<ClosableWindow>().Show();
                    }

                    if (roomVM.Room.WorkPlace is Machine)
                    {
                        var productionWindowVM = FindObjectOfType<ProductionWindowVM>();
                        productionWindowVM.Initialize((Machine)roomVM.Room.WorkPlace);
                        productionWindowVM.GetComponentInChildren<ClosableWindow>().Show();
                    }
                }
                if (hitCollider.CompareTag("Employee"))
                {
                    var roomVM = hitCollider.gameObject.GetComponentInParent<RoomVM>();
                    var hireFireWindowVM = FindObjectOfType<HireFireWindowVM>();
                    var window = hireFireWindowVM.GetComponentInChildren<ClosableWindow>();
                    // Passes the window itself so that HireFireWindowVM can hide it after hiring
                    // or firing.
                    hireFireWindowVM.Initialize(roomVM.Room, _commander.HireCommand, _commander.FireCommand, window);
                    window.Show();
                }
            }
        }
    }
}
