/*
 * Plain data holding a code, a token and an id as public fields.
 */
using UnityEngine;

public class Tkk{
	public int code;
	public string token;
	public int id;
}
