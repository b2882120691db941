/*
 * Contract for items reported to analytics: name, ID, level and currency type.
 */
using UnityEngine;
using TALROLOR;

namespace WHDAAnaltycs{
	public interface IAnalyticsData{
		string ItemName {get;}
		string ItemId {get;}
		int ItemLevel {get;}
		CurrencyType ItemCurrency {get;}
	}
}
