/*
 * Holds a name and a code as plain string properties, both null until set.
 */
using UnityEngine;

public class RealNameCode {

    private string name;
    private string code;

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public string Code {
		get {
			return code;
		}
		set {
			code = value;
		}
	}
}
