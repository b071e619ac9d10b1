/*
 * Maps two-letter country codes to three-letter currency codes. A fixed table is built once in the
 * static constructor and read by CurrencyForCountry. Every euro-area country in the table maps to
 * EUR, and any code not found falls back to USD.
 */
using System;
using System.Collections.Generic;

public class CurrencyMapping
{
    /// <summary>
    /// Public and writable, so other code can add entries or swap the whole table, and later
    /// lookups see the change.
    /// </summary>
    public static Dictionary<string, string> CountryCodes;

    static CurrencyMapping()
    {
        // Dictionary.Add throws on a duplicate key, so listing a country twice makes the type's
        // static initialization fail.
        var dic = new Dictionary<string, string>();
        dic.Add("KR", "KRW");
        dic.Add("JP", "JPY");
        dic.Add("ID", "IDR");
        dic.Add("PL", "PLN");
        dic.Add("DK", "DKK");
        dic.Add("TW", "TWD");
        dic.Add("IN", "INR");
        dic.Add("CZ", "CZK");
        dic.Add("US", "USD");
        dic.Add("AE", "AED");
        dic.Add("SA", "SAR");
        dic.Add("ZA", "ZAR");
        dic.Add("TR", "TRY");
        dic.Add("BR", "BRL");
        dic.Add("CA", "CAD");
        dic.Add("HU", "HUF");
        dic.Add("MX", "MXN");
        dic.Add("CN", "CNY");
        dic.Add("HK", "HKD");
        dic.Add("IL", "ILS");
        dic.Add("AU", "AUD");
        dic.Add("SG", "SGD");
        dic.Add("GB", "GBP");
        dic.Add("NZ", "NZD");
        dic.Add("SE", "SEK");
        dic.Add("CH", "CHF");
        dic.Add("RU", "RUB");
        dic.Add("NO", "NOK");
        dic.Add("AT", "EUR");
        dic.Add("BE", "EUR");
        dic.Add("CY", "EUR");
        dic.Add("EE", "EUR");
        dic.Add("FI", "EUR");
        dic.Add("FR", "EUR");
        dic.Add("DE", "EUR");
        dic.Add("GR", "EUR");
        dic.Add("IE", "EUR");
        dic.Add("IT", "EUR");
        dic.Add("LV", "EUR");
        dic.Add("LU", "EUR");
        dic.Add("MT", "EUR");
        dic.Add("NL", "EUR");
        dic.Add("PT", "EUR");
        dic.Add("SK", "EUR");
        dic.Add("SI", "EUR");
        dic.Add("ES", "EUR");
        dic.Add("", "USD");

        CountryCodes = dic;
    }

    public static string CurrencyForCountry(string country)
    {
        // Keys are upper case, so input is upper-cased first: "kr" finds "KR" and gives KRW, and
        // an unknown "XX" gives USD. A null country throws here.
        string lower = country.ToUpper();

        if (CountryCodes.ContainsKey(lower))
        {
            return CountryCodes[lower];
        }
        else
        {
            return "USD";
        }
    }

}
