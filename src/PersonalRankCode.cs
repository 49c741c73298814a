/*
 * Holds one ranking row as four strings: rank, name, level and current-month value. The accessors
 * do no parsing, and every value starts null.
 */
using UnityEngine;

public class PersonalRankCode  {
	private string rank;
	private string name;
	private string level;
	private string currentMonthValue;

	public string Rank {
		get {
			return rank;
		}
		set {
			rank = value;
		}
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public string Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}

	public string CurrentMonthValue {
		get {
			return currentMonthValue;
		}
		set {
			currentMonthValue = value;
		}
	}
}
