/*
 * A log view that any code can reach through instance.addList. Each call appends one text item
 * under Content, numbered from zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestTextPanel : MonoBehaviour {

    public static TestTextPanel instance;
    private Transform parent;

    /// <summary>
    /// Counter shown in each line, so the third call shows ___2___ ahead of the text.
    /// </summary>
    private int index;
    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        parent = transform.Find("Content");
	}

    public void addList(string str)
    {
        GameObject obj = Instantiate(Resources.Load("Test/Text") as GameObject);
        obj.transform.SetParent(parent, false);
        obj.GetComponent<Text>().text = "___"+index+"___"+str;

        index++;
    }
}
