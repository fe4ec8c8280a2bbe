/*
 * Holds the text and composite-format templates for log output; placeholders such as {0} are
 * filled by string.Format at call sites such as Player.Money and SalesOffice.Update. The fields
 * are static and assignable, so the texts can be replaced at runtime.
 */
namespace BusinessLogic
{
    public static class LogMessages
    {
        public static string CommandBuyWorkplace = "Покупка рабочего места";
        public static string CommandExecuted = "Команда: [{0}] Статус [{1}]";
        public static string CommandFinished = "Выполнена";
        public static string CommandUnfinished = "Не выполнена: ";
        public static string MarketBuy = "Покупка: {0} На сумму: {1}";
        public static string MarketSell = "Продажа: {0} На сумму: {1}";
        /// <summary>
        /// No sign is written here because Player passes value - _money, which is already negative
        /// for a decrease.
        /// </summary>
        public static string MoneyDecrease = "Деньги {0} Итого: {1}";
        public static string MoneyIncrease = "Деньги +{0} Итого: {1}";
        public static string OrderExecuted = "Заказ [{0}] выполнен";
        public static string NotEnoughMaterials = "Не удалось получить со склада: ";
        public static string NotEnoughMoney = "Недостаточно денег";
        public static string SavedToStore = "Создано: ";
        public static string NotEnoughMoneyForMachine = "Не достаточно денег на покупку {0}. Имеется {1}, необходимо {2}";
        public static string TakenFromStore = "Со склада получены: ";
    }
}
