// Stand-in for the Google Analytics V3 Unity plugin (an analytics service that is not rebuilt):
// the GoogleAnalyticsV3 component and the event and item hit builders. Nothing is sent anywhere:
// every hit is logged and kept in the component's Events and Items lists.

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each hit is recorded rather than sent. The builders only hold the fields set on them, and each
/// setter returns the builder so calls can be chained. LogEvent and LogItem add the builder object
/// itself to Events or Items and log one line, so later changes to a builder also show in the
/// stored hit.
/// </summary>
public class GoogleAnalyticsV3 : MonoBehaviour {
	public string androidTrackingCode;
	public string IOSTrackingCode;
	public string otherTrackingCode;
	public string productName;
	public string bundleIdentifier;
	public string bundleVersion;

	public readonly List<EventHitBuilder> Events = new List<EventHitBuilder>();
	public readonly List<ItemHitBuilder> Items = new List<ItemHitBuilder>();

	public void StartSession() {
		Debug.Log("GoogleAnalytics StartSession: " + androidTrackingCode + " " + productName + " " + bundleIdentifier + " " + bundleVersion);
	}

	public void LogEvent(EventHitBuilder builder) {
		Events.Add(builder);
		Debug.Log("GoogleAnalytics event: " + builder.EventCategory + " | " + builder.EventAction + " | " + builder.EventLabel);
	}

	public void LogItem(ItemHitBuilder builder) {
		Items.Add(builder);
		Debug.Log("GoogleAnalytics item: " + builder.TransactionID + " | " + builder.Name + " | " + builder.Price + " " + builder.CurrencyCode + " x" + builder.Quantity);
	}
}

public class EventHitBuilder {
	public string EventCategory { get; private set; }
	public string EventAction { get; private set; }
	public string EventLabel { get; private set; }

	public EventHitBuilder SetEventCategory(string eventCategory) {
		EventCategory = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction) {
		EventAction = eventAction;
		return this;
	}

	public EventHitBuilder SetEventLabel(string eventLabel) {
		EventLabel = eventLabel;
		return this;
	}
}

public class ItemHitBuilder {
	public string TransactionID { get; private set; }
	public string Name { get; private set; }
	public double Price { get; private set; }
	public long Quantity { get; private set; }
	public string CurrencyCode { get; private set; }

	public ItemHitBuilder SetTransactionID(string transactionID) {
		TransactionID = transactionID;
		return this;
	}

	public ItemHitBuilder SetName(string name) {
		Name = name;
		return this;
	}

	public ItemHitBuilder SetPrice(double price) {
		Price = price;
		return this;
	}

	public ItemHitBuilder SetQuantity(long quantity) {
		Quantity = quantity;
		return this;
	}

	public ItemHitBuilder SetCurrencyCode(string currencyCode) {
		CurrencyCode = currencyCode;
		return this;
	}
}
