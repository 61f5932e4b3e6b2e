/*
 * Maps ISO currency codes to a display symbol and a flag that the Pre doc comment describes as the
 * symbol coming first. A static table holds one entry per supported code. The one-argument
 * constructor copies the symbol and flag out of that table's entry, and for an unknown code it
 * sets the "?" marker that IsValid tests. Symbols are not unique across entries: "$" serves USD,
 * COP, ARS and CLP, and "kr" serves SEK, DKK and NOK. The symbol alone therefore cannot recover
 * the code.
 */
using UnityEngine;
using System.Collections.Generic;

namespace lib.locale {	
	/// <summary>
	/// Stores a currency's code info
	/// </summary>
	public class CurrencyClass {
		/// <summary>
		/// Store currency codes as keys and CurrencyClass instances as values
		/// </summary>
		public static Dictionary<string, CurrencyClass> SupportedCurrencies = new Dictionary<string, CurrencyClass>() {
			{ "USD", new CurrencyClass("$", true)},
			{ "SGD", new CurrencyClass("S$", true)},
			{ "RON", new CurrencyClass("LEU", false)},
			{ "EUR", new CurrencyClass("€", true)},
			{ "TRY", new CurrencyClass("₺", true)},
			{ "SEK", new CurrencyClass("kr", false)},
			{ "ZAR", new CurrencyClass("R", true)},
			{ "BHD", new CurrencyClass("BD", true)},
			{ "HKD", new CurrencyClass("HK$", true)},
			{ "CHF", new CurrencyClass("Fr.", false)},
			{ "NIO", new CurrencyClass("C$", true)},
			{ "JPY", new CurrencyClass("¥", true)},
			{ "ISK", new CurrencyClass("kr;", false)},
			{ "TWD", new CurrencyClass("NT$", true)},
			{ "NZD", new CurrencyClass("NZ$", true)},
			{ "CZK", new CurrencyClass("Kč", true)},
			{ "AUD", new CurrencyClass("A$", true)},
			{ "THB", new CurrencyClass("฿", true)},
			{ "BOB", new CurrencyClass("Bs", true)},
			{ "BRL", new CurrencyClass("B$", true)},
			{ "MXN", new CurrencyClass("Mex$", true)},
			{ "ILS", new CurrencyClass("₪", true)},
			{ "JOD", new CurrencyClass("JD", false)},
			{ "HNL", new CurrencyClass("L", true)},
			{ "MOP", new CurrencyClass("MOP$", true)},
			{ "COP", new CurrencyClass("$", true)},
			{ "UYU", new CurrencyClass("$U", true)},
			{ "CRC", new CurrencyClass("₡", true)},
			{ "DKK", new CurrencyClass("kr", false)},
			{ "QAR", new CurrencyClass("QR", false)},
			{ "PYG", new CurrencyClass("₲", true)},
			{ "EGP", new CurrencyClass("E£", true)},
			{ "CAD", new CurrencyClass("C$", true)},
			{ "LVL", new CurrencyClass("Ls", true)},
			{ "INR", new CurrencyClass("₹", true)},
			{ "LTL", new CurrencyClass("Lt;", false)},
			{ "KRW", new CurrencyClass("₩", true)},
			{ "GTQ", new CurrencyClass("Q", true)},
			{ "AED", new CurrencyClass("AED", false)},
			{ "VEF", new CurrencyClass("Bs.F.", true)},
			{ "SAR", new CurrencyClass("SR", false)},
			{ "NOK", new CurrencyClass("kr", false)},
			{ "UAH", new CurrencyClass("₴", true)},
			{ "DOP", new CurrencyClass("RD$", true)},
			{ "CNY", new CurrencyClass("¥", true)},
			{ "BGN", new CurrencyClass("lev", false)},
			{ "ARS", new CurrencyClass("$", true)},
			{ "PLN", new CurrencyClass("zŁ", false)},
			{ "GBP", new CurrencyClass("£", true)},
			{ "PEN", new CurrencyClass("S/.", false)},
			{ "PHP", new CurrencyClass("PhP", false)},
			{ "VND", new CurrencyClass("₫", false)},
			{ "RUB", new CurrencyClass("pyБ", false)},
			{ "RSD", new CurrencyClass("RSD", false)},
			{ "HUF", new CurrencyClass("Ft", false)},
			{ "MYR", new CurrencyClass("RM", true)},
			{ "CLP", new CurrencyClass("$", true)},
			{ "HRK", new CurrencyClass("kn", false)},
			{ "IDR", new CurrencyClass("Rp", true)}
		};

		/// <summary>
		/// Public and writable. A change to a table entry's field alters what every later
		/// code-lookup constructor copies for that code, while instances built earlier keep the
		/// values they copied.
		/// </summary>
		public string symbol;
		public bool pre;
		/// <summary>
		/// Builds an instance directly from its parts without touching the table; every table entry
		/// is built with this constructor.
		/// </summary>
		public CurrencyClass(string inSymbol, bool inPre) {
			symbol = inSymbol;
			pre = inPre;
		}

		/// <summary>
		/// The lookup uses the dictionary's default case-sensitive comparer, so "usd" gets the
		/// unknown result, and a null code makes TryGetValue throw ArgumentNullException.
		/// </summary>
		public CurrencyClass(string inCurrencyCode) {
			CurrencyClass newInstance = null;
			if(SupportedCurrencies.TryGetValue(inCurrencyCode, out newInstance)) {
				symbol = newInstance.symbol;
				pre = newInstance.pre;
			} else {
				// don't throw as this could be from an in-app product that is misconfigured
				symbol = "?";
				// No table entry uses "?", so IsValid is false only for unknown codes here, for
				// instances built directly with "?", or after the public field is set to "?".
				pre = true;
			}
		}

		public bool IsValid { get { return symbol != "?"; } }

		/// <summary>
		/// Gets the symbol.
		/// </summary>
		/// <value>
		/// The symbol.
		/// </value>
		public string Symbol {
			get { return symbol; }
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="lib.locale.CurrencyClass"/> is pre symbol.
		/// </summary>
		/// <value>
		/// <c>true</c> if pre; otherwise, <c>false</c>.
		/// </value>
		public bool Pre {
			get { return pre; }
		}
	}
}
