/*
 * Holds the month, Gongxian and Shouyi values as strings. The accessors store and return them
 * unchanged, so callers must parse any numbers themselves.
 */
using UnityEngine;

public class ShouyiCode  {

    private string month;
    private string gongxian;
    private string shouyi;

	public string Month {
		get {
			return month;
		}
		set {
			month = value;
		}
	}

	public string Gongxian {
		get {
			return gongxian;
		}
		set {
			gongxian = value;
		}
	}

	public string Shouyi {
		get {
			return shouyi;
		}
		set {
			shouyi = value;
		}
	}
}
