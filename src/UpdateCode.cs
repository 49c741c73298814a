/*
 * Holds an update message and its URL as strings; both stay null until assigned.
 */
using UnityEngine;

public class UpdateCode {

    private string updateStr;
    private string updateUrl;

	public string UpdateStr {
		get {
			return updateStr;
		}
		set {
			updateStr = value;
		}
	}

	public string UpdateUrl {
		get {
			return updateUrl;
		}
		set {
			updateUrl = value;
		}
	}
}
