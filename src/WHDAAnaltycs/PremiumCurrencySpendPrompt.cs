namespace WHDAAnaltycs
{
    /// <summary>
    /// A prompt to spend premium currency, and whether the player accepted it.
    /// </summary>
    public class PremiumCurrencySpendPrompt
    {
        public int price;
        public string item;
        public string location;
        public int balance;
        public bool accepted;

        public PremiumCurrencySpendPrompt(int price, string item, string location, int balance, bool accepted)
        {
            this.price = price;
            this.item = item;
            this.location = location;
            this.balance = balance;
            this.accepted = accepted;
        }
    }
}
