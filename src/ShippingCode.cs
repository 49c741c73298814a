/*
 * Holds a shipping number and an address as strings with plain get and set.
 */
using UnityEngine;

public class ShippingCode  {
	private string number;
	private string address;

	public string Number {
		get {
			return number;
		}
		set {
			number = value;
		}
	}

	public string Address {
		get {
			return address;
		}
		set {
			address = value;
		}
	}
}
