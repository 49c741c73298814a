/*
 * MonoBase subclass holding an item id, name and count as properties.
 */
using UnityEngine;

public class Item : MonoBase {
	public int Id { get; set; }
	public string Name { get; set; }
	public int Count { get; set; }
}
