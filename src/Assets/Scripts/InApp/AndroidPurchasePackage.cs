using System.Globalization;
using System.Text.RegularExpressions;

namespace Assets.Scripts.InApp
{
    /// <summary>
    /// 안드로이드의 구매 패키지입니다.
    /// </summary>
    class AndroidPurchasePackage : PurchasePackage
    {
        // For some reason, Android doesn't give us simply a localized amount key/value pair.
        // Parse out the number for now. This appears to work for English/French/German for now.
        private static readonly Regex priceParser = new Regex(@"([\d\.]+)");
        /// <summary>
        /// Takes the first run of digits in the title. For example, "60 gems" gives a GameBalance
        /// of 60.
        /// </summary>
        private static readonly Regex creditsParser = new Regex(@"(\d+)");

        public AndroidPurchasePackage(GoogleSkuInfo purchase)
        {
            Name = purchase.title;
            Price = purchase.price;
            ProductCode = purchase.productId;

            Match priceMatch = priceParser.Match(purchase.price);
            if (priceMatch.Success)
            {
                // Parses the first run of digits and dots with the invariant culture. For example,
                // "$4.99" gives 4.99, while "4,99 €" gives 4. When nothing matches, RechargeAmount
                // keeps its default.
                RechargeAmount = float.Parse(priceMatch.Groups[1].Value, CultureInfo.InvariantCulture);
            }

            Match creditsMatch = creditsParser.Match(purchase.title);
            if (creditsMatch.Success)
            {
                GameBalance = int.Parse(creditsMatch.Groups[1].Value);
            }
        }
    }
}
